/*
 * Show gets an instance from PrefabReference under FadingTextRoot, sets its text, start point and
 * direction, and draws its first position and colour at once. Update then advances elapsed each
 * frame until duration is reached, and after that the object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Damage number that flies in an arc, sideways (the other way when flipped) and up then down,
/// fading out, then destroys itself.
/// </summary>
public class DamageText : MonoBehaviour {
	public Text label;
	public Color color = Color.white;
	public float duration = 0.8f;
	public Vector2 arc = new Vector2(120, 100);

	Vector3 startPosition;
	float direction = 1;
	float elapsed;

	public static DamageText Show(string text, Vector3 worldPos, bool flip) {
		var damageText = PrefabReference.GetInstance<DamageText>("UI/DamageText", TaggedObjects.FadingTextRoot);
		damageText.label.text = text;
		damageText.startPosition = worldPos;
		damageText.direction = flip ? -1 : 1;
		// Draws the starting state right away so the text does not appear at the prefab's own
		// position for a frame.
		damageText.updatePosition();
		damageText.UpdateColor();
		return damageText;
	}

	/// <summary>
	/// Scales arc in place, so two calls compound. The change shows from the next position update.
	/// </summary>
	public void MultiplyArc(float xMult, float yMult) {
		arc.x *= xMult;
		arc.y *= yMult;
	}

	public void AddOutline(Color c, float distance) {
		var outline = label.GetComponent<Outline>();
		if (outline == null) {
			outline = label.gameObject.AddComponent<Outline>();
		}
		outline.effectColor = c;
		outline.effectDistance = new Vector2(distance, -distance);
	}

	public void UpdateColor() {
		// Alpha falls linearly with elapsed. With duration 0.8 and elapsed 0.4, alpha is half of
		// color.a.
		label.color = new Color(color.r, color.g, color.b, color.a * (1 - elapsed / duration));
	}

	void Update() {
		elapsed += Time.deltaTime;
		if (elapsed >= duration) {
			Destroy(gameObject);
			return;
		}
		updatePosition();
		UpdateColor();
	}

	void updatePosition() {
		float t = elapsed / duration;
		// t runs from 0 to 1. The vertical term arc.y*4*t*(1-t) is 0 at both ends and peaks at
		// arc.y when t is 0.5. With arc (120,100) and t 0.5, the offset is (60, 100), or (-60,
		// 100) when flipped. At t 1 it is (120, 0).
		transform.position = startPosition + new Vector3(direction * arc.x * t, arc.y * 4 * t * (1 - t), 0);
	}
}
