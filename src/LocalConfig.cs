using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Switches for this build, read from the optional resource "LocalConfig" (a JSON object, e.g.
/// {"enableMusic": false}). Keys it does not hold give the caller's default.
/// </summary>
public class LocalConfig
{
	static LocalConfig _instance;
	public static LocalConfig instance {
		get {
			if (_instance == null) {
				_instance = new LocalConfig();
			}
			return _instance;
		}
	}

	Dictionary<string, object> values = new Dictionary<string, object>();

	LocalConfig()
	{
		TextAsset asset = Resources.Load<TextAsset>("LocalConfig");
		if (asset != null) {
			values = JsonHelper.Deserialize<Dictionary<string, object>>(asset.text);
		}
	}

	public bool GetBool(string key, bool defaultValue)
	{
		return values.GetDictonaryBool(key, defaultValue);
	}
}
