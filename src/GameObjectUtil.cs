using UnityEngine;

public static class GameObjectUtil
{
	/// <summary>
	/// The last active T under root in hierarchy order, or null.
	/// </summary>
	public static T GetLastComponentInChildren<T>(GameObject root) where T : Component
	{
		T[] found = root.GetComponentsInChildren<T>();
		return found.Length > 0 ? found[found.Length - 1] : null;
	}
}
