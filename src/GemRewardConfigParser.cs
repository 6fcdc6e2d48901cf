using System.Collections.Generic;
using Core.IAP;
using UnityEngine;

public class GemRewardConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "gemRewards"; }
	}

	public override bool Parse()
	{
		var list = dataObject as List<object>;
		if (list == null) {
			return false;
		}

		var rewards = new List<GemReward>();
		foreach (var entry in list) {
			var reward = GemRewardFactory.FromDictionary(entry as Dictionary<string, object>);
			if (reward == null) {
				Debug.LogWarning("Skipping invalid gem reward: " + JsonHelper.Serialize(entry));
				continue;
			}

			rewards.Add(reward);
		}

		var holder = GemRewardsConfigPrefab.Instance;
		holder.Rewards = rewards;
		SetPrefabDirty(holder);

		return true;
	}
}
