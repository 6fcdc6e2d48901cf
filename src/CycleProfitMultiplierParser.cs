using System.Collections.Generic;
using System.Globalization;

public class CycleProfitMultiplierParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "cycleProfitMultipliers"; }
	}

	public override bool Parse()
	{
		var list = dataObject as List<object>;
		if (list == null) {
			return false;
		}

		var multipliers = new List<double>();
		foreach (var entry in list) {
			double value;
			if (!double.TryParse(System.Convert.ToString(entry, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out value)) {
				return false;
			}

			multipliers.Add(value);
		}

		var holder = CycleConfigDataPrefab.Instance;
		holder.CycleProfitMultipliers = multipliers;
		SetPrefabDirty(holder);

		return true;
	}
}
