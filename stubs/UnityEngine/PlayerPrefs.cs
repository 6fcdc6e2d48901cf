// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): keys and values kept in playerprefs.json in the save folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine {
	public static class PlayerPrefs {
		class Store {
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string loadedFrom;

		static Store Current {
			get {
				var file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
				if (store == null || file != loadedFrom) {
					loadedFrom = file;
					store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
				}
				return store;
			}
		}

		public static int GetInt(string key, int defaultValue) {
			int value;
			return Current.ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			string value;
			return Current.strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			DeleteKey(key);
			Current.ints[key] = value;
		}

		public static void SetString(string key, string value) {
			DeleteKey(key);
			Current.strings[key] = value;
		}

		public static bool HasKey(string key) {
			var s = Current;
			return s.ints.ContainsKey(key) || s.strings.ContainsKey(key);
		}

		/// <summary>
		/// Private here, though Unity's PlayerPrefs.DeleteKey is public.
		/// </summary>
		static void DeleteKey(string key) {
			var s = Current;
			s.ints.Remove(key);
			s.strings.Remove(key);
		}

		public static void DeleteAll() {
			var s = Current;
			s.ints.Clear();
			s.strings.Clear();
		}

		public static void Save() {
			// Only this call writes the file, while Unity also writes its preferences when the
			// application quits.
			if (store != null)
				File.WriteAllText(loadedFrom, JsonSerializer.Serialize(store));
		}

		internal static void Clear() {
			store = null;
			loadedFrom = null;
		}
	}
}
