using System.Collections.Generic;
using System.Globalization;
using Core.Model;
using UnityEngine;

public class AchievementConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "achievements"; }
	}

	public override bool Parse()
	{
		var list = dataObject as List<object>;
		if (list == null) {
			return false;
		}

		var achievements = new List<AchievementConfig>();
		foreach (var entry in list) {
			var dict = entry as Dictionary<string, object>;
			if (dict == null || !dict.ContainsKey("id")) {
				Debug.LogWarning("Skipping invalid achievement config: " + JsonHelper.Serialize(entry));
				continue;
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
				manualValues = dict.GetDictionaryList<object>("manualValues").ConvertAll(v => System.Convert.ToDouble(v, CultureInfo.InvariantCulture)),
				limit = dict.GetDictionaryInt("limit")
			};
			achievement.BuildCache();

			achievements.Add(achievement);
		}

		var holder = AchievementConfigPrefab.Instance;
		holder.Achievements = achievements;
		SetPrefabDirty(holder);

		return true;
	}
}
