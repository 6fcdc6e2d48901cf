// Stand-in for the Unity engine (UnityEngine.SceneManagement.SceneManager): a scene is built by the builder the start registered for its name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

		public static void RegisterScene(string name, Action build) { builders[name] = build; }

		/// <summary>
		/// Unity always loads a scene in the next frame; outside a frame, this stub loads it at
		/// once.
		/// </summary>
		public static void LoadScene(string sceneName) {
			if (Engine.inFrame)
				Engine.pendingScene = sceneName;
			else
				Load(sceneName);
		}

		public static void LoadSceneAsync(string sceneName) { LoadScene(sceneName); }

		internal static void Load(string sceneName) {
			Action build;
			if (!builders.TryGetValue(sceneName, out build)) {
				Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been registered.");
				return;
			}
			foreach (var go in Engine.objects.ToArray())
				if (go.InScene && go.transform.parent == null && !go.keepOnLoad)
					Engine.DestroyNow(go);
			Time.levelLoadedAt = Time.now;
			build();
		}
	}
}
