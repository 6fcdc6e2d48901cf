using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class BossConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "bosses"; }
	}

	public override bool Parse()
	{
		var list = dataObject as List<object>;
		if (list == null) {
			return false;
		}

		var bosses = new List<BossConfig>();
		foreach (var entry in list) {
			var dict = entry as Dictionary<string, object>;
			if (dict == null || !dict.ContainsKey("id") || !dict.ContainsKey("bossNumber")) {
				Debug.LogWarning("Skipping invalid boss config: " + JsonHelper.Serialize(entry));
				continue;
			}

			bosses.Add(new BossConfig {
				id = dict.GetDictionaryValue("id"),
				name = dict.GetDictionaryValue("name"),
				bossNumber = dict.GetDictionaryInt("bossNumber"),
				baseHealth = dict.GetDictionaryDouble("baseHealth"),
				cashDropPerAttack = dict.GetDictionaryDouble("cashDropPerAttack"),
				imageName = dict.GetDictionaryValue("imageName"),
				itemDeckId = dict.GetDictionaryValue("itemDeckId")
			});
		}

		var holder = BossConfigPrefab.Instance;
		holder.Bosses = bosses;
		SetPrefabDirty(holder);

		return true;
	}
}
