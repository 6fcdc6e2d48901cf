/*
 * Starts OneSignal push notifications with an open handler that only logs, and turns off in-app
 * alerts. When the player and token ids arrive, it stores them in Persistence and marks push
 * notifications enabled in game options.
 */
using UnityEngine;
using System.Collections.Generic;

public class RallafenOneSignalManager : MonoBehaviour {

	void Start () {
		OneSignal.Init ("YOUR_ONESIGNAL_APP_ID", "YOUR_GCM_SENDER_ID", HandleNotification, false);

		OneSignal.EnableInAppAlertNotification(false);

		OneSignal.GetIdsAvailable(HandlePushNotifIdsAvailable);
	}

	static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
		print("RallafenOneSignalController::HandleNotification:message" + message);

		string showMsg = "Notification opened with text: " + message;

		Debug.Log (showMsg);
	}

	private void HandlePushNotifIdsAvailable(string playerId, string token) {
		Persistence.SetString ("OneSignalPlayerId", playerId);
		Persistence.SetString ("OneSignalPnToken", token);
		GameDataManager.Instance.Data.GameOptions.PushNotificationsEnabled = true;
	}

	/// <summary>
	/// Both getters return an empty string until the ids callback has stored a value.
	/// </summary>
	static public string OneSignalPlayerId {
		get {
			return Persistence.GetString ("OneSignalPlayerId", string.Empty);
		}
	}

	static public string PushNotifToken {
		get {
			return Persistence.GetString ("OneSignalPnToken", string.Empty);
		}
	}
}
