/*
 * Show takes a text from FadingTextPool, parents it under FadingTextRoot while keeping its local
 * values, and resets its font size, colour, start point and elapsed before drawing it. Update
 * moves the text until fadeTime is reached, then hands it back to the pool instead of destroying
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pooled floating label. It rises by riseOffset and fades out over fadeTime, then goes back to
/// FadingTextPool.
/// </summary>
public class FadingText : MonoBehaviour {
	public Text label;
	public Color color = Color.white;
	public int defaultFontSize = 35;
	public float fadeTime = 1.5f;
	public Vector3 riseOffset = new Vector3(0, 150, 0);

	Vector3 startPosition;
	float elapsed;

	public static FadingText Show(string msg, Vector3 worldPos) {
		return Show(msg, worldPos, Color.white);
	}

	public static FadingText Show(string msg, Vector3 worldPos, Color color) {
		FadingText text = FadingTextPool.Instance.GetText();
		text.transform.SetParent(TaggedObjects.FadingTextRoot, false);
		text.label.text = msg;
		text.label.fontSize = text.defaultFontSize;
		text.color = color;
		text.startPosition = worldPos;
		// A pooled text comes back with the elapsed value it had when released, so it must be
		// reset here or it would be returned again at once.
		text.elapsed = 0;
		text.Refresh();
		return text;
	}

	/// <summary>
	/// Show never removes an Outline, so one added here stays on the label when the pooled text is
	/// reused.
	/// </summary>
	public void AddOutline(Color c, float distance) {
		var outline = label.GetComponent<Outline>();
		if (outline == null) {
			outline = label.gameObject.AddComponent<Outline>();
		}
		outline.effectColor = c;
		outline.effectDistance = new Vector2(distance, -distance);
	}

	public void Refresh() {
		float t = elapsed / fadeTime;
		// With fadeTime 1.5 and elapsed 0.75, t is 0.5. The text then sits at startPosition plus
		// (0, 75, 0) with half its alpha.
		transform.position = startPosition + riseOffset * t;
		label.color = new Color(color.r, color.g, color.b, color.a * (1 - t));
	}

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed >= fadeTime) {
			FadingTextPool.Instance.Release(this);
			return;
		}
		Refresh();
	}
}
