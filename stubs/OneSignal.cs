// Stand-in for the OneSignal push SDK: no push service; GetIdsAvailable answers at once with a player id and a push token made up once and kept on this machine.
using System;
using System.Collections.Generic;
using UnityEngine;

public class OneSignal
{
	public delegate void NotificationReceived(string message, Dictionary<string, object> additionalData, bool isActive);
	public delegate void IdsAvailable(string playerID, string pushToken);

	public static bool Verbose = true;

	/// <summary>
	/// No notification ever arrives, so the delegate is not kept.
	/// </summary>
	public static void Init(string appId, string googleProjectNumber, NotificationReceived inNotificationDelegate, bool autoRegister) {
		if (Verbose) Debug.Log("OneSignal.Init " + appId);
	}

	public static void EnableInAppAlertNotification(bool enable) {
		if (Verbose) Debug.Log("OneSignal.EnableInAppAlertNotification " + enable);
	}

	public static void GetIdsAvailable(IdsAvailable inIdsAvailableDelegate) {
		inIdsAvailableDelegate(madeUpId("OneSignal.playerId"), madeUpId("OneSignal.pushToken"));
	}

	public static void SendPurchase(double amount) {
		if (Verbose) Debug.Log("OneSignal.SendPurchase " + amount);
	}

	private static string madeUpId(string key) {
		string id = PlayerPrefs.GetString(key, string.Empty);
		if (id == string.Empty) {
			id = Guid.NewGuid().ToString();
			PlayerPrefs.SetString(key, id);
			PlayerPrefs.Save();
		}
		return id;
	}
}
