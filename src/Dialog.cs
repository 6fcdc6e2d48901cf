using UnityEngine;

/// <summary>
/// Base of every dialog DialogManager shows. Pooled dialogs are parked offscreen when hidden, the
/// others are destroyed.
/// </summary>
public class Dialog : MonoBehaviour {
	public bool isPooled = false;
	public bool isShowing = false;
	public float screenBlockAlpha = 0.7f;

	public virtual bool ClickOutsideCloses { get { return true; } }
	public virtual bool UseScreenOverlay { get { return true; } }
	public virtual bool UseShowAnimation { get { return true; } }

	/// <summary>
	/// Hides this dialog, even when another one is on top of it.
	/// </summary>
	public virtual void Hide() {
		if (this == null || !isShowing) {
			return;
		}
		AudioHelper.Play("close_button");

		var manager = DialogManager.Instance;
		if (manager.LastActiveDialog == this) {
			manager.Hide();
			return;
		}

		if (isPooled) {
			isShowing = false;
			transform.position = new Vector3(-10000, 10000, 0);
			SendMessage("DialogHidden", SendMessageOptions.DontRequireReceiver);
		} else {
			DestroyImmediate(gameObject);
		}

		var screenBlock = manager.GetComponentInChildren<DialogScreenBlock>(true);
		if (screenBlock == null) {
			return;
		}
		foreach (var dialog in manager.GetComponentsInChildren<Dialog>(true)) {
			if (dialog.isShowing && dialog.UseScreenOverlay) {
				return;
			}
		}
		screenBlock.FadeOut();
	}
}
