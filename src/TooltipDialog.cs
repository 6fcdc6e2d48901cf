using UnityEngine;

/// <summary>
/// A dialog without a screen block that closes on a press outside its own rect.
/// </summary>
public class TooltipDialog : Dialog {
	bool wasPressed;

	public override bool UseScreenOverlay { get { return false; } }
	public override bool UseShowAnimation { get { return false; } }

	public void MoveTo(Vector3 worldPos) {
		transform.position = worldPos;
	}

	void OnEnable() {
		// The press that opened the tooltip does not close it.
		wasPressed = true;
	}

	// LateUpdate, because subclasses take Update.
	void LateUpdate() {
		bool pressed = Input.touchSupported ? Input.touchCount == 1 : Input.GetMouseButton(0);
		if (pressed && !wasPressed && isShowing && ClickOutsideCloses && !containsScreenPoint(Input.mousePosition)) {
			Hide();
		}
		wasPressed = pressed;
	}

	bool containsScreenPoint(Vector2 screenPoint) {
		var rectT = GetComponent<RectTransform>();
		Vector2 localPoint;
		return RectTransformUtility.ScreenPointToLocalPointInRectangle(rectT, screenPoint, TaggedObjects.UICamera, out localPoint)
			&& rectT.rect.Contains(localPoint);
	}
}
