// Stand-in for the AppsFlyer attribution SDK: nothing is sent; each event is logged.
using System.Collections.Generic;
using UnityEngine;

public class AppsFlyer
{
	public static bool Verbose = true;

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) {
		if (Verbose) Debug.Log("AppsFlyer.trackRichEvent " + eventName + " (" + eventValues.Count + " values)");
	}
}
