using UnityEngine;

/// <summary>
/// Prefabs loaded by their path under Resources.
/// </summary>
public static class PrefabReference {
	public static T GetReference<T>(string path) where T : Component {
		return Resources.Load<T>(path);
	}

	public static GameObject GetReferenceGameObject(string path) {
		return Resources.Load<GameObject>(path);
	}

	public static T GetInstance<T>(string path, Transform parent) where T : Component {
		return GetReference<T>(path).AddChild(parent);
	}
}
