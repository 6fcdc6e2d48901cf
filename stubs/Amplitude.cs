// Stand-in for the Amplitude analytics SDK: nothing is sent; each event and revenue is logged.
using System.Collections.Generic;
using UnityEngine;

public class Amplitude
{
	public static bool Verbose = true;

	private static Amplitude instance;

	public static Amplitude Instance {
		get {
			if (instance == null) {
				instance = new Amplitude();
			}
			return instance;
		}
	}

	public void logEvent(string evt, IDictionary<string, object> properties) {
		if (Verbose) Debug.Log("Amplitude.logEvent " + evt + " (" + properties.Count + " properties)");
	}

	public void logRevenue(string productId, int quantity, double price, string receipt, string receiptSignature) {
		if (Verbose) Debug.Log("Amplitude.logRevenue " + productId + " " + quantity + " x " + price);
	}
}
