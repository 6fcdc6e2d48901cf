// Stand-in for the Unity engine (UnityEngine.SystemInfo): a device id made up once and kept in the save folder.
using System;
using System.IO;

namespace UnityEngine {
	public static class SystemInfo {
		public static string deviceUniqueIdentifier {
			get {
				var file = Path.Combine(Application.persistentDataPath, "device_id");
				if (!File.Exists(file))
					File.WriteAllText(file, Guid.NewGuid().ToString("N"));
				return File.ReadAllText(file).Trim();
			}
		}

		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}
}
