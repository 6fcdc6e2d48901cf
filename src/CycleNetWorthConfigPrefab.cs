/*
 * Keeps the list of cycle net-worth requirements on a prefab, loaded from
 * "Data/CycleNetWorthConfig" and cached statically after the first lookup that succeeds.
 */
using System.Collections.Generic;
using UnityEngine;

public class CycleNetWorthConfigPrefab : MonoBehaviour {
	
	public List<double> CycleNetWorthRequirements;
	
	protected static CycleNetWorthConfigPrefab _instance = null;
	
	public static CycleNetWorthConfigPrefab Instance {
		get {
			if (_instance == null) {
				_instance = PrefabReference.GetReference<CycleNetWorthConfigPrefab>("Data/CycleNetWorthConfig");
			}
			
			return _instance;
		}
	}
}
