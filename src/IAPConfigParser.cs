/*
 * Builds the in-app purchase items from "iap" with IAPItemFactory.FromDictionary and stores them
 * on IAPConfigPrefab, marked dirty. A null list returns false.
 */
using Core.IAP;

public class IAPConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "iap"; }
	}

	public override bool Parse()
	{
		var items = DataFactoryHelper.ParseList(dataObject, IAPItemFactory.FromDictionary);
		if (items == null) {
			return false;
		}

		var holder = IAPConfigPrefab.Instance;
		holder.Items = items;
		SetPrefabDirty(holder);

		return true;
	}
}
