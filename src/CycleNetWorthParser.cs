/// <summary>
/// Reads "cycleNetWorth" as a list of numbers into CycleConfigDataPrefab.CycleNetWorthRequirements.
/// A null or empty list is refused, so this parse never stores an empty requirement list.
/// </summary>
public class CycleNetWorthParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "cycleNetWorth"; }
	}

	public override bool Parse()
	{
		var requirements = DataFactoryHelper.ParseNumbers(dataObject);
		// GameCycleManager always reads the first requirement.
		if (requirements == null || requirements.Count == 0) {
			return false;
		}

		var holder = CycleConfigDataPrefab.Instance;
		holder.CycleNetWorthRequirements = requirements;
		SetPrefabDirty(holder);

		return true;
	}
}
