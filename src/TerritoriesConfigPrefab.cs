/*
 * Gives the TerritoryConfig list of the object loaded by PrefabReference.GetReference from
 * "Data/TerritoriesConfig". It is fetched on the first Instance read and kept in _instance.
 */
using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class TerritoriesConfigPrefab : MonoBehaviour {

	public List<TerritoryConfig> Territories;

	protected static TerritoriesConfigPrefab _instance = null;

	public static TerritoriesConfigPrefab Instance {
		get {
			if (_instance == null) {
				_instance = PrefabReference.GetReference<TerritoriesConfigPrefab>("Data/TerritoriesConfig");
			}

			return _instance;
		}
	}

}
