using System.Collections.Generic;
using System.Globalization;

public class CycleNetWorthParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "cycleNetWorth"; }
	}

	public override bool Parse()
	{
		var requirements = Numbers(dataObject);
		// GameCycleManager always reads the first requirement.
		if (requirements == null || requirements.Count == 0) {
			return false;
		}

		var holder = CycleConfigDataPrefab.Instance;
		holder.CycleNetWorthRequirements = requirements;
		SetPrefabDirty(holder);

		return true;
	}

	/// <summary>
	/// The section as a list of numbers; null when it isn't a list or holds something else.
	/// </summary>
	public static List<double> Numbers(object section)
	{
		var list = section as List<object>;
		if (list == null) {
			return null;
		}

		var numbers = new List<double>();
		foreach (var entry in list) {
			double value;
			if (!double.TryParse(System.Convert.ToString(entry, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out value)) {
				return null;
			}

			numbers.Add(value);
		}
		return numbers;
	}
}
