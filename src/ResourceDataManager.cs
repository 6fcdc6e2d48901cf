using UnityEngine;

public static class ResourceDataManager {

	/**
	 * Persistence key of the last game config received from the server.
	 */
	public const string RemoteConfigKey = "remoteGameConfig";

	public static string GetLatestConfigJson()
	{
		string remoteConfig = Persistence.GetString(RemoteConfigKey, null);
		if (remoteConfig != null) {
			return remoteConfig;
		}

		return Resources.Load<TextAsset>("Data/GameConfig").text;
	}

	/**
	 * Resources keeps each loaded sprite, so the same name gives the same sprite.
	 */
	public static Sprite LoadSprite(string name)
	{
		return Resources.Load<Sprite>(name);
	}
}
