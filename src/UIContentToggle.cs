using UnityEngine;

/// <summary>
/// Shows one child by name and hides its siblings.
/// </summary>
public class UIContentToggle : MonoBehaviour {
	public string activeContentName { get; private set; }

	public void Show(string contentName) {
		activeContentName = contentName;
		foreach (Transform child in transform) {
			child.gameObject.SetActive(child.name == contentName);
		}
	}
}
