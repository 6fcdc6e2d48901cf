/*
 * Gives a UI element a short hit reaction. Hit stamps the time, and while the time since is within
 * the Y curve's length, Update offsets the rect vertically by that curve and takes overlay alpha
 * from the flash curve. Otherwise the rect rests at its start position with near-zero overlay
 * alpha.
 */
using UnityEngine;
using ExtensionMethods;
using UnityEngine.UI;

public class HittableUI : MonoBehaviour {
	public RectTransform hitRectT;
	public AnimationCurve hitYPosCurve;

	public AnimationCurve hitFlashCurve;
	public Image hitOverlay;
	public CanvasGroup hitCanvasGroupOverlay;

	private double timeHit;
	private float hitAnimLen;

	private Vector2 hitRectTBasePos;

	private Color overlayColor;

	void Start() {
		hitRectTBasePos = hitRectT.anchoredPosition;

		hitAnimLen = hitYPosCurve.TimeAtLastFrame();
		overlayColor = Color.white;
		overlayColor.a = 0.01f;
	}

	void Update() {
		if (isHitAnimating) {
			hitRectT.anchoredPosition = new Vector2(hitRectTBasePos.x, hitRectTBasePos.y + hitYPosCurve.Evaluate(timeSinceHit));

			setOverlayAlpha(hitFlashCurve.Evaluate(timeSinceHit));

		} else {
			hitRectT.anchoredPosition = hitRectTBasePos;

			setOverlayAlpha(0.01f);
		}
	}

	private float timeSinceHit { get { return (float)(TimeHelper.Now - timeHit); } }
	private bool isHitAnimating { get { return timeSinceHit <= hitAnimLen; } }

	public void Hit() {
		// A hit during a running reaction is ignored rather than restarting it, so rapid hits give
		// one bounce.
		if (!isHitAnimating) {
			timeHit = TimeHelper.Now;
		}
	}

	private void setOverlayAlpha(float a) {
		overlayColor.a = a;
		if (hitOverlay != null) {
			hitOverlay.color = overlayColor;
		}
		if (hitCanvasGroupOverlay != null) {
			hitCanvasGroupOverlay.alpha = a;
		}
	}
}
