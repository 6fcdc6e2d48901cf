using UnityEngine;

/// <summary>
/// Asks for a store review once per player, after a level up from promptForReviewMinCycle on.
/// </summary>
public class PromptForReviewDialog : Dialog {

	public static bool HasBeenShown {
		get { return Persistence.GetBool("PromptForReviewShown", false); }
		set { Persistence.SetBool("PromptForReviewShown", value); }
	}

	public static void ShowIfEligible() {
		if (HasBeenShown) {
			return;
		}
		if (GameCycleManager.Instance.CycleNumber < GameConstants.Instance.GetInt("promptForReviewMinCycle", 2)) {
			return;
		}

		HasBeenShown = true;
		DialogManager.Instance.Show(DialogManager.Dialogs.PromptForReviewDialog);
	}

	public void OnRateClicked() {
		Application.OpenURL(GameConstants.Instance.androidStoreUrl);
		Hide();
	}

	public void OnNoThanksClicked() {
		Hide();
	}
}
