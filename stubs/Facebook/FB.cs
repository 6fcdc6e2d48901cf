// Stand-in for the Facebook SDK (Facebook.Unity.FB), app events only: nothing is sent; each call is logged. Nothing initializes it, so IsInitialized stays false.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool Verbose = true;

		public static bool IsInitialized { get; private set; }

		public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters) {
			if (Verbose) Debug.Log("FB.LogAppEvent " + logEvent + " " + valueToSum + " (" + parameters.Count + " parameters)");
		}

		public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters) {
			if (Verbose) Debug.Log("FB.LogPurchase " + logPurchase + " " + currency + " (" + parameters.Count + " parameters)");
		}
	}
}
