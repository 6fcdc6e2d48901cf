/*
 * Lays its children out left to right at their own widths plus xPadding and sizes itself to fit,
 * redoing this whenever the child count changes.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class HorizontalLayoutGroupVariableWidth : MonoBehaviour {
	public float xPadding;

	private RectTransform rectTrans;

	private int _childCount;

	void Awake() {
		rectTrans = GetComponent<RectTransform>();
		Refresh();
	}

	void Update() {
		if(transform.childCount != _childCount) {
			Refresh();
		}
	}

	public void Refresh() {
		_childCount = transform.childCount;

		float xPos = 0f;

		for(int i = 0; i < _childCount; ++i) {
			Transform trans = transform.GetChild(i);
			RectTransform t = trans.GetComponent<RectTransform>();
			Vector2 pos = t.anchoredPosition;
			pos.x = xPos;
			t.anchoredPosition = pos;

			// Widths 100 and 50 with padding 10 place children at 0 and 110 and leave the
			// container 170 wide, trailing padding included.
			xPos += t.rect.width + xPadding;
		}

		rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, xPos);
	}
}
