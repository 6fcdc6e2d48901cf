/*
 * Loops a shine overlay across a button by sampling a shared animation curve with time since level
 * load. The overlay is the second child when there is more than one child, else the first. The
 * curve value is scaled by the button width plus the overlay width and negated to give the
 * anchored x.
 */
using UnityEngine;
using ExtensionMethods;
using UnityEngine.UI;

public class ButtonShine : MonoBehaviour {
	RectTransform shineOverlayRectT;
	
	float animT;
	float shineAnimLength;

	public float shineTimeScale = 1f;
	
	float width;
	AnimationCurve shineAnimCurve;
	
	bool isShowing = true;
	
	Vector2 anchoredPos;
	
	void Awake () {
		shineAnimCurve = AnimationCurves.Instance.ShineOverlayCurve;
		shineOverlayRectT = transform.childCount > 1 ? transform.GetChild(1).GetComponent<RectTransform>() : transform.GetChild(0).GetComponent<RectTransform>();
		width = GetComponent<RectTransform>().rect.width+shineOverlayRectT.rect.width;
		anchoredPos.y = shineOverlayRectT.anchoredPosition.y;
		
		shineAnimLength = shineAnimCurve.TimeAtLastFrame();
	}

	public void Show() {
		if(!isShowing) {
			isShowing = true;
			Rendering.SetChildrenActive(transform, true);
		}
	}

	public void Hide() {
		if(isShowing) {
			isShowing = false;
			Rendering.SetChildrenActive(transform, false);
		}
	}

	// Update is called once per frame
	void Update () {
		if(isShowing) {
			//floating point time precision increases error over time, although it should be ok for a long while
			animT = (Time.timeSinceLevelLoad*shineTimeScale) % shineAnimLength;
			
			anchoredPos.x = -1f * shineAnimCurve.Evaluate(animT) * width;
			shineOverlayRectT.anchoredPosition = anchoredPos;
		}
	}
}
