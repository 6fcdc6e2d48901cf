// Stand-in for libraries the scripts only name in `using` lines (DOTween, Master Audio, UI Extensions): empty namespaces, nothing in them is used.
namespace DG.Tweening { }
namespace DarkTonic.MasterAudio { }
namespace UnityEngine.UI.Extensions { }
