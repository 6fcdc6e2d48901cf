using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Leads the store list while the next-purchase sale runs.
/// </summary>
public class NextPurchaseSaleBanner : MonoBehaviour {
	public Text multiplierLabel;

	void Start() {
		multiplierLabel.text = "x" + NextPurchaseSaleManager.RewardMultiplier;
	}

	public void OnInfoClick() {
		AudioHelper.Play("ui_click");
		DialogManager.Instance.Show(DialogManager.Dialogs.NextPurchaseSaleInfo);
	}
}
