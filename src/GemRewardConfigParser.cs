/*
 * Builds the gem reward list from "gemRewards" with GemRewardFactory.FromDictionary and stores it
 * on GemRewardsConfigPrefab, marked dirty. A null result fails with the holder unchanged.
 */
using Core.IAP;

public class GemRewardConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "gemRewards"; }
	}

	public override bool Parse()
	{
		var rewards = DataFactoryHelper.ParseList(dataObject, GemRewardFactory.FromDictionary);
		if (rewards == null) {
			return false;
		}

		var holder = GemRewardsConfigPrefab.Instance;
		holder.Rewards = rewards;
		SetPrefabDirty(holder);

		return true;
	}
}
