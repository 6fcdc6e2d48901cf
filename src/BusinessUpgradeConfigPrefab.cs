/*
 * Holds the business upgrade config list on a prefab, loaded from "Data/BusinessUpgradeConfig" and
 * cached statically after the first lookup.
 */
using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class BusinessUpgradeConfigPrefab : MonoBehaviour {

	public List<BusinessUpgradeConfig> Upgrades;
	
	protected static BusinessUpgradeConfigPrefab _instance = null;
	
	public static BusinessUpgradeConfigPrefab Instance {
		get {
			// A null result is not cached, so the lookup repeats until it succeeds.
			if (_instance == null) {
				_instance = PrefabReference.GetReference<BusinessUpgradeConfigPrefab>("Data/BusinessUpgradeConfig");
			}
			
			return _instance;
		}
	}
	
}
