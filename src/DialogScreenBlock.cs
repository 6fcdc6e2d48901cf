using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Full-screen overlay behind the dialogs. A click on it closes the top dialog where that dialog
/// allows it.
/// </summary>
public class DialogScreenBlock : MonoBehaviour, IPointerClickHandler {
	public float fadeInAlpha = 0.7f;
	public float fadeTime = 0.2f;

	CanvasGroup canvasGroup;
	float targetAlpha;
	bool isFadingOut;

	void Awake() {
		canvasGroup = GetComponent<CanvasGroup>();
		if (canvasGroup == null) {
			canvasGroup = gameObject.AddComponent<CanvasGroup>();
		}
		canvasGroup.alpha = 0;
	}

	public void FadeIn() {
		targetAlpha = fadeInAlpha;
		canvasGroup.blocksRaycasts = true;
	}

	public void FadeOut() {
		targetAlpha = 0;
		isFadingOut = true;
		canvasGroup.blocksRaycasts = false;
		// Leaves DialogManager at once, so its next Show makes a fresh block.
		transform.SetParent(DialogManager.Instance.transform.parent, true);
	}

	void Update() {
		canvasGroup.alpha = Mathf.MoveTowards(canvasGroup.alpha, targetAlpha, Time.deltaTime / fadeTime);
		if (isFadingOut && canvasGroup.alpha <= 0) {
			Destroy(gameObject);
		}
	}

	public void OnPointerClick(PointerEventData eventData) {
		if (isFadingOut) {
			return;
		}
		var top = DialogManager.Instance.LastActiveDialog;
		if (top != null && top.ClickOutsideCloses) {
			top.Hide();
		}
	}
}
