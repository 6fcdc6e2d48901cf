/// <summary>
/// Stores the "cycleProfitMultipliers" number list on CycleConfigDataPrefab. Unlike the net worth
/// parser, only a null list fails, and an empty one is accepted.
/// </summary>
public class CycleProfitMultiplierParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "cycleProfitMultipliers"; }
	}

	public override bool Parse()
	{
		var multipliers = DataFactoryHelper.ParseNumbers(dataObject);
		if (multipliers == null) {
			return false;
		}

		var holder = CycleConfigDataPrefab.Instance;
		holder.CycleProfitMultipliers = multipliers;
		SetPrefabDirty(holder);

		return true;
	}
}
