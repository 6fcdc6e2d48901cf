using UnityEngine;

/// <summary>
/// Stacks active children using their own heights, top down (or bottom up), then resizes itself
/// to fit.
/// </summary>
[ExecuteInEditMode]
public class VerticalLayoutGroupVariableRowHeight : MonoBehaviour {
	public float yPadding;
	public bool bottomToTop;

	private RectTransform rectTrans;

	private int _childCount;

	void Awake() {
		rectTrans = GetComponent<RectTransform>();
		Refresh();
	}

	void Update() {
		// Layout is redone only when the child count changes. Height changes of existing children
		// need an explicit Refresh.
		if(transform.childCount != _childCount) {
			Refresh();
		}
	}

	public void Refresh() {
		_childCount = transform.childCount;

		float yPos = 0f;

		for(int i = 0; i < _childCount; ++i) {
			Transform trans = transform.GetChild(i);
			if(!trans.gameObject.activeSelf) {
				continue;
			}
			RectTransform t = trans.GetComponent<RectTransform>();
			Vector2 pos = t.anchoredPosition;
			pos.y = bottomToTop ? yPos : -yPos;
			t.anchoredPosition = pos;

			yPos += t.rect.height + yPadding;
		}

		rectTrans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, yPos);
	}
}
