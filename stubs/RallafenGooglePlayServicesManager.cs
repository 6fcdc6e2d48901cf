// Stand-in for the game's Google Play Games wrapper (sign-in and achievements UI can't be had): logs that the UI would open.
using UnityEngine;

public class RallafenGooglePlayServicesManager
{
	public static bool Verbose = true;

	public static void ShowAchievementsUI() {
		if (Verbose) Debug.Log("RallafenGooglePlayServicesManager: would open the Google Play achievements UI");
	}
}
