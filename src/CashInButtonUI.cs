using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD "Level Up" button: net worth progress toward the next level, highlighted once
/// eligible. Its click opens the CashInDialog.
/// </summary>
public class CashInButtonUI : MonoBehaviour {

	public static CashInButtonUI Instance { get; protected set; }

	public Text progressLabel;
	public GameObject eligibleHighlight;
	public HittableUI hitAnimation;

	void Awake() {
		Instance = this;
	}

	void Update() {
		var cycle = GameCycleManager.Instance;
		progressLabel.text = Mathf.FloorToInt((float)Math.Min(1, cycle.CycleNetWorthProgress) * 100) + "%";
		eligibleHighlight.SetActive(cycle.IsEligibleToCycle);
	}

	public void OnButtonClick() {
		AudioHelper.Play("ui_click");
		DialogManager.Instance.Show(DialogManager.Dialogs.CashInDialog);
	}

	public void PlayHitAnimation() {
		hitAnimation.Hit();
	}
}
