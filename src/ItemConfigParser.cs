/*
 * Builds ItemConfig entries from "items" with ItemConfigFactory.FromDictionary and stores them on
 * ItemConfigPrefab, marked dirty. The factory's cache is invalidated only after that succeeds.
 */
using Core.Model;

public class ItemConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "items"; }
	}

	public override bool Parse()
	{
		var items = DataFactoryHelper.ParseList(dataObject, ItemConfigFactory.FromDictionary);
		if (items == null) {
			return false;
		}

		var holder = ItemConfigPrefab.Instance;
		holder.Items = items;
		SetPrefabDirty(holder);
		ItemConfigFactory.InvalidateCache();

		return true;
	}
}
