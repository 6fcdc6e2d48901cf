using UnityEngine.UI;

/// <summary>
/// Explains the sale: the next gem pack bought gives RewardMultiplier times its gems.
/// </summary>
public class NextPurchaseSaleInfo : Dialog {

	public Text multiplierLabel;

	void Start() {
		multiplierLabel.text = "x" + NextPurchaseSaleManager.RewardMultiplier;
	}

	public void OnOkClicked() {
		AudioHelper.Play("ui_click");
		Hide();
	}
}
