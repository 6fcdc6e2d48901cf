/*
 * Gives the ItemConfig list of the object loaded by PrefabReference.GetReference from
 * "Data/ItemConfig". It is loaded on the first Instance read and cached after that.
 */
using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class ItemConfigPrefab : MonoBehaviour {

	public List<ItemConfig> Items;

	protected static ItemConfigPrefab _instance = null;

	public static ItemConfigPrefab Instance {
		get {
			if (_instance == null) {
				_instance = PrefabReference.GetReference<ItemConfigPrefab>("Data/ItemConfig");
			}

			return _instance;
		}
	}

}
