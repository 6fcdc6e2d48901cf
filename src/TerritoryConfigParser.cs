using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class TerritoryConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "territories"; }
	}

	public override bool Parse()
	{
		var list = dataObject as List<object>;
		if (list == null) {
			return false;
		}

		var territories = new List<TerritoryConfig>();
		foreach (var entry in list) {
			var dict = entry as Dictionary<string, object>;
			if (dict == null) {
				Debug.LogWarning("Skipping invalid territory config: " + JsonHelper.Serialize(entry));
				continue;
			}

			territories.Add(TerritoryConfigFactory.FromDictionary(dict));
		}

		// TerritoryConfigFactory.FromBossNumber picks by index modulo the count.
		if (territories.Count == 0) {
			return false;
		}

		var holder = TerritoriesConfigPrefab.Instance;
		holder.Territories = territories;
		SetPrefabDirty(holder);

		return true;
	}
}
