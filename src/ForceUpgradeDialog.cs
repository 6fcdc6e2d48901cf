/*
 * Blocking upgrade prompt: clicking outside can't close it. Its button logs the store URL held in
 * GameConstants and then opens it.
 */
using UnityEngine;

public class ForceUpgradeDialog : Dialog {
	public override bool ClickOutsideCloses { get { return false; } }
	public override bool UseScreenOverlay { get { return true; } }
	public override bool UseShowAnimation { get { return true; } }

	private string upgradeUrl { get { return GameConstants.Instance.androidStoreUrl; } }

	void Start() {
		GetComponentInChildren<ButtonShine>().Show();
	}

	public void OnUpgradeClicked() {
		Debug.LogWarning("Sending to: " + upgradeUrl);
		Application.OpenURL(upgradeUrl);
	}
}
