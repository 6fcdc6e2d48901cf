using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows, hides and clears parts of the hierarchy. Works in edit mode too, without coroutines.
/// </summary>
public static class Rendering {
	/// <summary>
	/// Turns the drawing of every Graphic and Renderer under t on or off, inactive ones included.
	/// The objects stay active, so their scripts keep running.
	/// </summary>
	public static void SetActiveWidgets(Transform t, bool on) {
		setWidgets(t, on, true);
	}

	public static bool IsShowing(Transform t) {
		var graphic = t.GetComponentInChildren<Graphic>(true);
		if (graphic != null) {
			return graphic.enabled;
		}
		var renderer = t.GetComponentInChildren<Renderer>(true);
		return renderer == null || renderer.enabled;
	}

	public static void Show(Transform t, bool includeInactive) {
		setWidgets(t, true, includeInactive);
	}

	public static void Hide(Transform t) {
		setWidgets(t, false, true);
	}

	static void setWidgets(Transform t, bool on, bool includeInactive) {
		foreach (var graphic in t.GetComponentsInChildren<Graphic>(includeInactive)) {
			graphic.enabled = on;
		}
		foreach (var renderer in t.GetComponentsInChildren<Renderer>(includeInactive)) {
			renderer.enabled = on;
		}
	}

	/// <summary>
	/// Destroys every object under parent, inactive ones included, that has a T. With a deferred
	/// destroy they leave parent at once, so a layout pass in the same frame no longer sees them.
	/// </summary>
	public static void DestroyChildren<T>(Transform parent, bool destroyImmediately = false) where T : Component {
		foreach (var child in parent.GetComponentsInChildren<T>(true)) {
			if (child == null || child.transform == parent) {
				continue;
			}
			if (destroyImmediately) {
				Object.DestroyImmediate(child.gameObject);
			} else {
				child.transform.SetParent(null, false);
				Object.Destroy(child.gameObject);
			}
		}
	}

	public static void DestroyChildrenImmediate(Transform parent) {
		for (int i = parent.childCount - 1; i >= 0; i--) {
			Object.DestroyImmediate(parent.GetChild(i).gameObject);
		}
	}

	public static void SetChildrenActive(Transform parent, bool active) {
		foreach (Transform child in parent) {
			child.gameObject.SetActive(active);
		}
	}
}
