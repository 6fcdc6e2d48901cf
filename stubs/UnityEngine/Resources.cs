// Stand-in for the Unity engine (UnityEngine.Resources): text files from Resources/ in the output folder; a blank prefab asset or sprite for art and prefabs that are not written.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public static class Resources {
		static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		static Object Load(string path, Type type) {
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(TextAsset))
				return Cached("text:" + path, () => {
					foreach (var ext in new[] { ".json", ".txt" }) {
						var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
						if (File.Exists(file))
							return new TextAsset(name, File.ReadAllText(file));
					}
					return null;
				});
			if (type == typeof(Sprite))
				return Cached("sprite:" + path, () => new Sprite(name));
			if (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type))
				return null;
			// Any path yields a cached empty prefab, so a missing prefab never gives null here as
			// it does in Unity.
			var go = (GameObject)Cached("prefab:" + path, () => {
				Engine.assetDepth++;
				try {
					return new GameObject(name);
				} finally {
					Engine.assetDepth--;
				}
			});
			if (type == typeof(GameObject))
				return go;
			return go.components.Find(type.IsInstanceOfType) ?? (type.IsAbstract ? null : go.AddComponent(type));
		}

		static Object Cached(string key, Func<Object> load) {
			Object found;
			if (!cache.TryGetValue(key, out found))
				cache[key] = found = load();
			return found;
		}

		internal static void Clear() { cache.Clear(); }
	}
}
