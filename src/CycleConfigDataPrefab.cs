/*
 * Keeps two double lists on a prefab, for cycle net-worth requirements and cycle profit
 * multipliers, loaded from "Data/CycleConfigData" and cached statically.
 */
using System.Collections.Generic;
using UnityEngine;

public class CycleConfigDataPrefab : MonoBehaviour {
	
	public List<double> CycleNetWorthRequirements;
	
	public List<double> CycleProfitMultipliers;

	protected static CycleConfigDataPrefab _instance = null;

	public static CycleConfigDataPrefab Instance {
		get {
			// Only a non-null lookup is cached, so a missing prefab is looked up again on every
			// read.
			if (_instance == null) {
				_instance = PrefabReference.GetReference<CycleConfigDataPrefab>("Data/CycleConfigData");
			}
			
			return _instance;
		}
	}
}
