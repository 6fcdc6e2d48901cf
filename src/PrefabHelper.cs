using UnityEngine;

/// <summary>
/// Makes a copy of a prefab under a parent, keeping the prefab's local position, rotation and
/// scale.
/// </summary>
public static class PrefabHelper {
	public static T AddChild<T>(this T prefab, Transform parent) where T : Component {
		return Object.Instantiate(prefab, parent, false);
	}

	public static GameObject AddChildGameObject(this GameObject prefab, Transform parent) {
		return Object.Instantiate(prefab, parent, false);
	}
}
