/*
 * On each remote config load, compares the running app's version number with a required minimum
 * from GameConstants and shows the ForceUpgrade dialog when the app is older.
 */
using UnityEngine;
using System;

public class ForceUpgradeManager : MonoBehaviour {

	public bool Verbose = true;

	// Use this for initialization
	void Start () {
		RemoteGameConfigManager.Instance.RemoteConfigLoaded += OnRemoteConfigLoaded;
	}

	void OnDestroy() {
		RemoteGameConfigManager.Instance.RemoteConfigLoaded -= OnRemoteConfigLoaded;
	}
	
	void OnRemoteConfigLoaded() {
		if (Verbose) Debug.Log ("Checking App.Version " + App.Instance.Version + " (" + App.Instance.VersionNumber + "), required: " + RequiredVersionNumber);
		// Only a strictly lower number triggers the dialog; an equal version passes.
		if (App.Instance.VersionNumber < RequiredVersionNumber) {
			Debug.LogWarning ("Forcing upgrade to: " + RequiredVersionNumber + ", Current: " + App.Instance.Version);

			DialogManager.Instance.Show (DialogManager.Dialogs.ForceUpgrade);
		}
	}

	/// <summary>
	/// Read on each access, so it reflects the constants in effect when the config-loaded event
	/// fires.
	/// </summary>
	public static float RequiredVersionNumber {
		get {
			return GameConstants.Instance.minAppVersionNumberAndroid;
		}
	}
}
