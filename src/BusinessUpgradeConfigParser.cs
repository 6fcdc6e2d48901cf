using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class BusinessUpgradeConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "businessUpgrades"; }
	}

	public override bool Parse()
	{
		var list = dataObject as List<object>;
		if (list == null) {
			return false;
		}

		var upgrades = new List<BusinessUpgradeConfig>();
		foreach (var entry in list) {
			var dict = entry as Dictionary<string, object>;
			if (dict == null || !dict.ContainsKey("id")) {
				Debug.LogWarning("Skipping invalid business upgrade config: " + JsonHelper.Serialize(entry));
				continue;
			}

			upgrades.Add(new BusinessUpgradeConfig {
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
		}

		var holder = BusinessUpgradeConfigPrefab.Instance;
		holder.Upgrades = upgrades;
		SetPrefabDirty(holder);
		BusinessUpgradeFactory.InvalidateCache();

		return true;
	}
}
