/*
 * Builds TerritoryConfig entries from "territories" with TerritoryConfigFactory.FromDictionary and
 * stores them on TerritoriesConfigPrefab, marked dirty. A null or empty list fails and leaves the
 * previous list in place.
 */
using Core.Model;

public class TerritoryConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "territories"; }
	}

	public override bool Parse()
	{
		var territories = DataFactoryHelper.ParseList(dataObject, TerritoryConfigFactory.FromDictionary);

		// TerritoryConfigFactory.FromBossNumber picks by index modulo the count.
		if (territories == null || territories.Count == 0) {
			return false;
		}

		var holder = TerritoriesConfigPrefab.Instance;
		holder.Territories = territories;
		SetPrefabDirty(holder);

		return true;
	}
}
