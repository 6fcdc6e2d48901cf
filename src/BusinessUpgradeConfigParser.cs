/*
 * Converts "businessUpgrades" into BusinessUpgradeConfig entries, each tied to a business by
 * businessId, and stores them on BusinessUpgradeConfigPrefab, marked dirty.
 * BusinessUpgradeFactory's cache is invalidated afterwards. A null list returns false.
 */
using Core.Model;

public class BusinessUpgradeConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "businessUpgrades"; }
	}

	public override bool Parse()
	{
		// Entries without "id" give null from the converter.
		var upgrades = DataFactoryHelper.ParseList(dataObject, dict => !dict.ContainsKey("id") ? null : new BusinessUpgradeConfig {
			id = dict.GetDictionaryValue("id"),
			title = dict.GetDictionaryValue("title"),
			description = dict.GetDictionaryValue("description"),
			imageName = dict.GetDictionaryValue("imageName"),
			businessId = dict.GetDictionaryValue("businessId"),
			cost = dict.GetDictionaryDouble("cost"),
			profitMultiplier = dict.GetDictionaryDouble("profitMultiplier"),
			speedMultiplier = dict.GetDictionaryDouble("speedMultiplier"),
			valueIncrease = dict.GetDictionaryDouble("valueIncrease"),
			visibleInList = dict.GetDictonaryBool("visibleInList", true)
		});
		if (upgrades == null) {
			return false;
		}

		var holder = BusinessUpgradeConfigPrefab.Instance;
		holder.Upgrades = upgrades;
		SetPrefabDirty(holder);
		BusinessUpgradeFactory.InvalidateCache();

		return true;
	}
}
