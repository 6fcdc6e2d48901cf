/*
 * Keeps the gem reward list on a prefab, looked up from "Data/GemRewardsConfig" on every Instance
 * read without caching.
 */
using UnityEngine;
using System.Collections.Generic;

using Core.IAP;

public class GemRewardsConfigPrefab : MonoBehaviour 
{
	public List<GemReward> Rewards;
	

	/**
	 * Easy accessor.
	 */
	public static GemRewardsConfigPrefab Instance
	{
		get {
			return PrefabReference.GetReference<GemRewardsConfigPrefab>("Data/GemRewardsConfig");
		}
	}
	
}
