using System.Globalization;
using UnityEngine;

/// <summary>
/// Facts about the installed app and the device it runs on.
/// </summary>
public class App
{
	static App instance;
	public static App Instance {
		get {
			if (instance == null) {
				instance = new App();
			}
			return instance;
		}
	}

	/// <summary>
	/// Reported with every player snapshot.
	/// </summary>
	public static bool IsCheater = false;

	public string DeviceId {
		get { return SystemInfo.deviceUniqueIdentifier; }
	}

	public string Platform {
		get { return "Android"; }
	}

	public string PlayerId {
		get { return GameDataManager.Instance.Data.PlayerId; }
	}

	public string Version {
		get { return Application.version; }
	}

	/// <summary>
	/// Major.minor of Version as a number: "1.4.2" gives 1.4.
	/// </summary>
	public float VersionNumber {
		get {
			string[] parts = Version.Split('.');
			return float.Parse(parts.Length > 1 ? parts[0] + "." + parts[1] : parts[0], CultureInfo.InvariantCulture);
		}
	}
}
