/*
 * Gives the SkillConfig list of the object loaded by PrefabReference.GetReference from
 * "Data/SkillConfig". It is fetched on the first Instance read and kept in _instance.
 */
using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class SkillConfigPrefab : MonoBehaviour {

	public List<SkillConfig> Skills;

	protected static SkillConfigPrefab _instance = null;

	public static SkillConfigPrefab Instance {
		get {
			if (_instance == null) {
				_instance = PrefabReference.GetReference<SkillConfigPrefab>("Data/SkillConfig");
			}

			return _instance;
		}
	}

}
