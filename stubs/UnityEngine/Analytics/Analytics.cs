// Stand-in for the Unity engine (UnityEngine.Analytics): accepts the events and logs them; nothing is sent.
using System.Collections.Generic;

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Debug.Log("Analytics.CustomEvent " + customEventName + " (" + eventData.Count + " fields)");
		}

		public static void Transaction(string productId, decimal amount, string currency, string receiptPurchaseData, string signature) {
			Debug.Log("Analytics.Transaction " + productId + " " + amount + " " + currency);
		}
	}
}
