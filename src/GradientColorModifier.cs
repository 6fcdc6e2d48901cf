using UnityEngine;

/// <summary>
/// A vertical colour gradient, top to bottom, that can fade to new colours over time.
/// </summary>
public class GradientColorModifier : MonoBehaviour {

	public Color topColor = Color.white;
	public Color bottomColor = Color.white;

	Color fromTop;
	Color fromBottom;
	Color toTop;
	Color toBottom;
	float animTime;
	float animLength;
	bool isAnimating;

	/// <summary>
	/// Zero or fewer seconds set the colours at once.
	/// </summary>
	public void AnimateToColor(Color top, Color bottom, float seconds) {
		fromTop = topColor;
		fromBottom = bottomColor;
		toTop = top;
		toBottom = bottom;
		animTime = 0;
		animLength = seconds;
		isAnimating = seconds > 0;
		if (!isAnimating) {
			topColor = top;
			bottomColor = bottom;
		}
	}

	void Update() {
		if (!isAnimating) {
			return;
		}
		animTime += Time.deltaTime;
		float t = Mathf.Clamp01(animTime / animLength);
		topColor = Color.Lerp(fromTop, toTop, t);
		bottomColor = Color.Lerp(fromBottom, toBottom, t);
		isAnimating = t < 1;
	}
}
