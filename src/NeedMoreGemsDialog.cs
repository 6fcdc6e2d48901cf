using UnityEngine.UI;
using Core.IAP;
using Core.Event;

/// <summary>
/// Shown after a gem purchase failed for lack of gems: how many are missing and the smallest gem
/// pack that covers them. Closes itself once a pack is bought.
/// </summary>
public class NeedMoreGemsDialog : Dialog {

	public Text gemsNeededLabel;
	public Text packGemsLabel;
	public Text packPriceLabel;

	GemReward reward;
	IAPItem iapItem;

	void Start() {
		EventDispatcher.IapPurchased += OnIapPurchased;
	}

	void OnDestroy() {
		EventDispatcher.IapPurchased -= OnIapPurchased;
	}

	int gemsNeeded {
		get {
			return reward.gemCost - GameDataManager.Instance.Data.GemsBalance;
		}
	}

	public static NeedMoreGemsDialog Show(GemReward reward) {
		NeedMoreGemsDialog dialog = (NeedMoreGemsDialog)DialogManager.Instance.Show(DialogManager.Dialogs.NeedMoreGemsDialog);
		dialog.reward = reward;
		dialog.iapItem = IAPItemFactory.ByGemAmount(dialog.gemsNeeded);
		dialog.gemsNeededLabel.text = dialog.gemsNeeded.ToString();
		// ByGemAmount gives null when the platform has no packs; the offer then stays empty.
		if (dialog.iapItem != null) {
			dialog.packGemsLabel.text = dialog.iapItem.gemRewardAfterSale.ToString();
			dialog.packPriceLabel.text = dialog.iapItem.price.ToString("C2");
		}
		return dialog;
	}

	public void OnGetGemsClicked() {
		AudioHelper.Play("ui_click");
		if (iapItem == null) {
			return;
		}
		RallafenStoreManager.Instance.PurchaseIAPItem(iapItem, "NeedMoreGems", true);
	}

	void OnIapPurchased(IAPItem purchased) {
		Hide();
	}
}
