/*
 * Keeps the achievement config list on a prefab, looked up from "Data/AchievementConfig" through
 * PrefabReference on every Instance read.
 */
using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class AchievementConfigPrefab : MonoBehaviour {

	public List<AchievementConfig> Achievements;

	public static AchievementConfigPrefab Instance
	{
		get {
			return PrefabReference.GetReference<AchievementConfigPrefab>("Data/AchievementConfig");
		}
	}
}
