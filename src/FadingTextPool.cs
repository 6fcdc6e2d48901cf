using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps released FadingTexts inactive under itself and hands them out again.
/// </summary>
public class FadingTextPool : MonoBehaviour {
	public static FadingTextPool Instance { get; protected set; }

	List<FadingText> idleTexts = new List<FadingText>();
	int totalInstanceCount;

	void Awake() {
		Instance = this;
	}

	public FadingText GetText() {
		while (idleTexts.Count > 0) {
			var text = idleTexts[idleTexts.Count - 1];
			idleTexts.RemoveAt(idleTexts.Count - 1);
			// A text that a caller parented elsewhere may have been destroyed with its parent.
			if (text != null) {
				text.gameObject.SetActive(true);
				return text;
			}
		}
		var newText = PrefabReference.GetInstance<FadingText>("UI/FadingText", transform);
		newText.name = "FadingText #" + (++totalInstanceCount);
		return newText;
	}

	/// <summary>
	/// Also takes texts back that callers parented to their own objects.
	/// </summary>
	public void Release(FadingText text) {
		var outline = text.label.GetComponent<Outline>();
		if (outline != null) {
			DestroyImmediate(outline);
		}
		text.transform.SetParent(transform, false);
		text.gameObject.SetActive(false);
		idleTexts.Add(text);
	}
}
