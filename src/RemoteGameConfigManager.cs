using UnityEngine;

/**
 * Asks the game's server for a newer game config when first used. A config received is loaded,
 * kept for ResourceDataManager.GetLatestConfigJson, and announced through RemoteConfigLoaded.
 */
public class RemoteGameConfigManager {

	public static bool Verbose = false;

	protected static RemoteGameConfigManager _instance = null;

	public static RemoteGameConfigManager Instance {
		get {
			if (_instance == null) {
				_instance = new RemoteGameConfigManager();
				_instance.RequestConfig();
			}

			return _instance;
		}
	}

	System.Action remoteConfigLoaded;

	/// <summary>
	/// A handler added while the config in force is one kept from the server is also called at once,
	/// as the server may have answered before it was added.
	/// </summary>
	public event System.Action RemoteConfigLoaded {
		add {
			remoteConfigLoaded += value;
			if (Persistence.HasKey(ResourceDataManager.RemoteConfigKey)) {
				value();
			}
		}
		remove {
			remoteConfigLoaded -= value;
		}
	}

	void RequestConfig()
	{
		var request = new ApiRequest("get_game_config");
		request.AddField("platform", App.Instance.Platform);
		request.AddField("config_version", GameConfigFactory.VersionLoaded);
		request.callback = OnConfigResponse;
		request.Send();
	}

	void OnConfigResponse(ApiResponse response)
	{
		if (response == null || !response.success || string.IsNullOrEmpty(response.text)) {
			if (Verbose) Debug.Log("No newer game config from the server");
			return;
		}

		ApplyRemoteConfig(response.text);
	}

	public bool ApplyRemoteConfig(string json)
	{
		if (!GameConfigFactory.LoadConfigJson(json)) {
			Debug.LogError("Remote game config refused, keeping the current one");
			// Sections parsed before the refusal stay applied: the current config is loaded again.
			GameConfigFactory.LoadConfigJson(ResourceDataManager.GetLatestConfigJson());
			return false;
		}

		Persistence.SetString(ResourceDataManager.RemoteConfigKey, json);
		Persistence.Save();

		if (Verbose) Debug.Log("Remote game config loaded: " + GameConfigFactory.VersionLoaded);

		if (remoteConfigLoaded != null) {
			remoteConfigLoaded();
		}

		return true;
	}
}
