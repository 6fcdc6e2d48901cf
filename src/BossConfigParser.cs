/*
 * Converts the "bosses" section into BossConfig entries and stores them on BossConfigPrefab,
 * marked dirty. A null list from ParseList makes Parse return false with the holder untouched.
 */
using Core.Model;

public class BossConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "bosses"; }
	}

	public override bool Parse()
	{
		// The converter gives null for an entry unless both "id" and "bossNumber" are present.
		var bosses = DataFactoryHelper.ParseList(dataObject, dict => !dict.ContainsKey("id") || !dict.ContainsKey("bossNumber") ? null : new BossConfig {
			id = dict.GetDictionaryValue("id"),
			name = dict.GetDictionaryValue("name"),
			bossNumber = dict.GetDictionaryInt("bossNumber"),
			baseHealth = dict.GetDictionaryDouble("baseHealth"),
			cashDropPerAttack = dict.GetDictionaryDouble("cashDropPerAttack"),
			imageName = dict.GetDictionaryValue("imageName"),
			itemDeckId = dict.GetDictionaryValue("itemDeckId")
		});
		if (bosses == null) {
			return false;
		}

		var holder = BossConfigPrefab.Instance;
		holder.Bosses = bosses;
		SetPrefabDirty(holder);

		return true;
	}
}
