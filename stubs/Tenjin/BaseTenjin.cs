// Stand-in for the Tenjin attribution SDK: nothing is sent; each call is logged.
using UnityEngine;

public class BaseTenjin
{
	public static bool Verbose = true;

	public void Connect() {
		if (Verbose) Debug.Log("Tenjin.Connect");
	}

	public void SendEvent(string eventName) {
		if (Verbose) Debug.Log("Tenjin.SendEvent " + eventName);
	}

	public void SendEvent(string eventName, string eventValue) {
		if (Verbose) Debug.Log("Tenjin.SendEvent " + eventName + " " + eventValue);
	}

	/// <summary>
	/// Ignores transactionId, receipt and signature, which the Tenjin SDK sends on.
	/// </summary>
	public void Transaction(string productId, string currencyCode, int quantity, double unitPrice, string transactionId, string receipt, string signature) {
		if (Verbose) Debug.Log("Tenjin.Transaction " + productId + " " + quantity + " x " + unitPrice + " " + currencyCode);
	}
}
