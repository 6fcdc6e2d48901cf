using System.Collections.Generic;
using Core.IAP;
using UnityEngine;

public class IAPConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "iap"; }
	}

	public override bool Parse()
	{
		var list = dataObject as List<object>;
		if (list == null) {
			return false;
		}

		var items = new List<IAPItem>();
		foreach (var entry in list) {
			var item = IAPItemFactory.FromDictionary(entry as Dictionary<string, object>);
			if (item == null) {
				Debug.LogWarning("Skipping invalid IAP item: " + JsonHelper.Serialize(entry));
				continue;
			}

			items.Add(item);
		}

		var holder = IAPConfigPrefab.Instance;
		holder.Items = items;
		SetPrefabDirty(holder);

		return true;
	}
}
