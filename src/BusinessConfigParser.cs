using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class BusinessConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "businesses"; }
	}

	public override bool Parse()
	{
		var list = dataObject as List<object>;
		if (list == null) {
			return false;
		}

		var businesses = new List<BusinessConfig>();
		foreach (var entry in list) {
			var dict = entry as Dictionary<string, object>;
			if (dict == null || !dict.ContainsKey("id")) {
				Debug.LogWarning("Skipping invalid business config: " + JsonHelper.Serialize(entry));
				continue;
			}

			businesses.Add(new BusinessConfig {
				id = dict.GetDictionaryValue("id"),
				name = dict.GetDictionaryValue("name"),
				baseCost = dict.GetDictionaryDouble("baseCost"),
				coefficient = dict.GetDictionaryDouble("coefficient"),
				baseTime = dict.GetDictionaryDouble("baseTime"),
				baseRevenue = dict.GetDictionaryDouble("baseRevenue"),
				imageName = dict.GetDictionaryValue("imageName")
			});
		}

		var holder = BusinessConfigPrefab.Instance;
		holder.Businesses = businesses;
		SetPrefabDirty(holder);
		BusinessFactory.InvalidateCache();

		return true;
	}
}
