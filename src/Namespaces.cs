// Namespaces of the game's own that files name only in using lines; nothing declared here belongs in them.
namespace AssemblyCSharp.Core.Unity.UI {
}

namespace Core.Data.Event {
}

namespace Core.Integration.GooglePlayServices {
}

namespace Core.Fight.Events {
}

namespace Core.Status {
}

namespace Core.Manager.Item {
}

namespace Core.Manager.Pm {
}

namespace ConfigModule.Model {
}

namespace UpgradeModule.Model {
}
