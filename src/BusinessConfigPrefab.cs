/*
 * Holds the business config list on a prefab, loaded from "Data/BusinessConfig" and cached in a
 * static field.
 */
using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class BusinessConfigPrefab : MonoBehaviour {

	public List<BusinessConfig> Businesses;

	protected static BusinessConfigPrefab _instance = null;

	public static BusinessConfigPrefab Instance {
		get {
			// Only a non-null lookup is kept, so a failed lookup is tried again on the next read.
			if (_instance == null) {
				_instance = PrefabReference.GetReference<BusinessConfigPrefab>("Data/BusinessConfig");
			}

			return _instance;
		}
	}

}
