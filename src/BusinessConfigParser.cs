/*
 * Converts the "businesses" section into BusinessConfig entries and stores them on
 * BusinessConfigPrefab, marked dirty. A null list returns false and changes nothing.
 */
using Core.Model;

public class BusinessConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "businesses"; }
	}

	public override bool Parse()
	{
		var businesses = DataFactoryHelper.ParseList(dataObject, dict => !dict.ContainsKey("id") ? null : new BusinessConfig {
			id = dict.GetDictionaryValue("id"),
			name = dict.GetDictionaryValue("name"),
			baseCost = dict.GetDictionaryDouble("baseCost"),
			coefficient = dict.GetDictionaryDouble("coefficient"),
			baseTime = dict.GetDictionaryDouble("baseTime"),
			baseRevenue = dict.GetDictionaryDouble("baseRevenue"),
			imageName = dict.GetDictionaryValue("imageName")
		});
		if (businesses == null) {
			return false;
		}

		var holder = BusinessConfigPrefab.Instance;
		holder.Businesses = businesses;
		SetPrefabDirty(holder);
		// Runs only on success and only after the holder has the new list, so a failed parse
		// leaves BusinessFactory as it was.
		BusinessFactory.InvalidateCache();

		return true;
	}
}
