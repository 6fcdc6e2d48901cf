/*
 * Animate reuses or adds the writer on the label's object, resets its state, clears any earlier
 * OnTypewriteFinished and blanks the label. A caller must therefore set the callback on the
 * returned writer afterwards. Update then reveals the text over time and disables itself when it
 * is done.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Types a text into a label one character at a time, then calls OnTypewriteFinished.
/// </summary>
public class UITextTypeWriter : MonoBehaviour {
	public System.Action OnTypewriteFinished;

	Text label;
	string fullText;
	float secondsPerChar;
	float elapsed;

	public static UITextTypeWriter Animate(Text label, string text, float secondsPerChar) {
		var writer = label.GetComponent<UITextTypeWriter>();
		if (writer == null) {
			writer = label.gameObject.AddComponent<UITextTypeWriter>();
		}
		writer.label = label;
		writer.fullText = text;
		writer.secondsPerChar = secondsPerChar;
		writer.elapsed = 0;
		writer.OnTypewriteFinished = null;
		writer.enabled = true;
		label.text = "";
		return writer;
	}

	void Update() {
		elapsed += Time.deltaTime;
		// Shows floor(elapsed / secondsPerChar) characters, capped at the length. With 0.05
		// seconds per character and elapsed 0.12, two characters show.
		int count = Mathf.Min(fullText.Length, Mathf.FloorToInt(elapsed / secondsPerChar));
		label.text = fullText.Substring(0, count);
		// An empty text matches at once, so it finishes and calls back on the first Update.
		if (count == fullText.Length) {
			enabled = false;
			if (OnTypewriteFinished != null) {
				OnTypewriteFinished();
			}
		}
	}
}
