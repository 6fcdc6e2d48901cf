/*
 * Keeps the boss config list on a prefab, looked up from "Data/BossConfig" on every Instance read.
 */
using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class BossConfigPrefab : MonoBehaviour {

	public List<BossConfig> Bosses;
	
	public static BossConfigPrefab Instance
	{
		get {
			return PrefabReference.GetReference<BossConfigPrefab>("Data/BossConfig");
		}
	}
}
