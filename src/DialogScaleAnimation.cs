/*
 * Animate reuses or adds the component, resets elapsed, re-enables it and applies the curve at
 * once. Update follows showDialogScaleCurve by elapsed time until the curve's last key time.
 */
using UnityEngine;
using ExtensionMethods;

/// <summary>
/// Scales a dialog along DialogManager.showDialogScaleCurve, then leaves it at scale one.
/// </summary>
public class DialogScaleAnimation : MonoBehaviour {
	float elapsed;

	public static void Animate(GameObject go) {
		var anim = go.GetComponent<DialogScaleAnimation>();
		if (anim == null) {
			anim = go.AddComponent<DialogScaleAnimation>();
		}
		anim.elapsed = 0;
		anim.enabled = true;
		anim.apply();
	}

	void Update() {
		elapsed += Time.deltaTime;
		apply();
	}

	void apply() {
		var curve = DialogManager.Instance.showDialogScaleCurve;
		// Ends on Vector3.one rather than the curve's final value, and disables itself so Update
		// stops running.
		if (elapsed >= curve.TimeAtLastFrame()) {
			transform.localScale = Vector3.one;
			enabled = false;
			return;
		}
		transform.localScale = Vector3.one * curve.Evaluate(elapsed);
	}
}
