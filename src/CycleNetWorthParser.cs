using System.Collections.Generic;
using System.Globalization;

public class CycleNetWorthParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "cycleNetWorth"; }
	}

	public override bool Parse()
	{
		var list = dataObject as List<object>;
		// GameCycleManager always reads the first requirement.
		if (list == null || list.Count == 0) {
			return false;
		}

		var requirements = new List<double>();
		foreach (var entry in list) {
			double value;
			if (!double.TryParse(System.Convert.ToString(entry, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out value)) {
				return false;
			}

			requirements.Add(value);
		}

		var holder = CycleConfigDataPrefab.Instance;
		holder.CycleNetWorthRequirements = requirements;
		SetPrefabDirty(holder);

		return true;
	}
}
