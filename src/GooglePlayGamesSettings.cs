/*
 * Settings button that opens the achievements UI through RallafenGooglePlayServicesManager.
 */
using UnityEngine;

public class GooglePlayGamesSettings : MonoBehaviour {

	public void OnButtonClicked() {
		RallafenGooglePlayServicesManager.ShowAchievementsUI();
	}
}
