using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class ItemConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "items"; }
	}

	public override bool Parse()
	{
		var list = dataObject as List<object>;
		if (list == null) {
			return false;
		}

		var items = new List<ItemConfig>();
		foreach (var entry in list) {
			var item = ItemConfigFactory.FromDictionary(entry as Dictionary<string, object>);
			if (item == null) {
				Debug.LogWarning("Skipping invalid item config: " + JsonHelper.Serialize(entry));
				continue;
			}

			items.Add(item);
		}

		var holder = ItemConfigPrefab.Instance;
		holder.Items = items;
		SetPrefabDirty(holder);
		ItemConfigFactory.InvalidateCache();

		return true;
	}
}
