/*
 * Reads the config's "achievements" section from dataObject into AchievementConfig entries, puts
 * the list on the AchievementConfigPrefab holder and marks that holder dirty. A null result from
 * ParseList makes Parse return false and leaves the holder's old list in place.
 */
using System.Collections.Generic;
using Core.Model;

public class AchievementConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "achievements"; }
	}

	public override bool Parse()
	{
		var achievements = DataFactoryHelper.ParseList(dataObject, dict => {
			// An entry with no "id" key gives null from the converter instead of an
			// AchievementConfig.
			if (!dict.ContainsKey("id")) {
				return null;
			}

			var achievement = new AchievementConfig {
				id = dict.GetDictionaryValue("id"),
				title = dict.GetDictionaryValue("title"),
				description = dict.GetDictionaryValue("description"),
				gemReward = dict.GetDictionaryInt("gemReward"),
				iconPath = dict.GetDictionaryValue("iconPath"),
				baseValue = dict.GetDictionaryDouble("baseValue"),
				linearIncrease = dict.GetDictionaryDouble("linearIncrease"),
				increaseMultiplier = dict.GetDictionaryDouble("increaseMultiplier"),
				manualValues = DataFactoryHelper.ParseNumbers(dict.GetValueOrDefault("manualValues"))
			};
			// BuildCache is called only after every field, manualValues included, has been
			// assigned.
			achievement.BuildCache();
			return achievement;
		});
		if (achievements == null) {
			return false;
		}

		var holder = AchievementConfigPrefab.Instance;
		holder.Achievements = achievements;
		SetPrefabDirty(holder);

		return true;
	}
}
