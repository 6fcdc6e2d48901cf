/// <summary>
/// Push registration state, kept by RallafenOneSignalManager from OneSignal's ids callback.
/// </summary>
public static class PushNotifHelper
{
	public static string PushNotifToken {
		get { return RallafenOneSignalManager.PushNotifToken; }
	}

	public static bool HasPnToken {
		get { return !string.IsNullOrEmpty(PushNotifToken); }
	}

	/// <summary>
	/// Asks OneSignal for the ids; the answer is stored as RallafenOneSignalManager stores it and
	/// turns push notifications on.
	/// </summary>
	public static void RegisterForPushNotif()
	{
		OneSignal.GetIdsAvailable((playerId, token) => {
			Persistence.SetString("OneSignalPlayerId", playerId);
			Persistence.SetString("OneSignalPnToken", token);
			GameDataManager.Instance.Data.GameOptions.PushNotificationsEnabled = true;
		});
	}
}
