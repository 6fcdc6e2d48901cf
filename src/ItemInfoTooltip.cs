/*
 * Tooltip for one item. Show places it on the UI canvas at a position and sets the item; Refresh
 * then fills name, icon, boosted power, quantity, and either a modifier description or a gem
 * purchase button. Buying goes through Item.Purchase, with a collect animation on success or an
 * error text on failure.
 */
using UnityEngine;
using Core.Model;
using UnityEngine.UI;
using ExtensionMethods;

public class ItemInfoTooltip : TooltipDialog {
	public Item item;

	public Text itemName;
	public Text qtyOwnedLabel;
	public Image itemIcon;
	public Text strengthIncreaseLabel;

	public GameObject modInfoRoot;
	public Text modInfoLabel;

	public GameObject purchaseButton;
	public Text gemCostLabel;

	public void Start() {
		Refresh();
	}

	public override bool UseScreenOverlay {
		get {
			return false;
		}
	}

	public override bool UseShowAnimation {
		get {
			return false;
		}
	}

	public override void Hide() {
		// Closing destroys the tooltip at once, with no hide animation.
		AudioHelper.Play("close_button");
		DestroyImmediate(gameObject);
	}

	public void Refresh() {
		itemName.text = item.config.name;
		itemIcon.sprite = ResourceDataManager.LoadSprite(item.config.imageName);

		double powerToShow = item.config.power;
		// Power is raised by the inventory percentage taken as a fraction: power 100 with 0.25
		// shows +125.
		powerToShow += powerToShow * FightDataManager.Instance.PowerPercentIncreaseFromInventory;
		strengthIncreaseLabel.text = "<color='#6FFF0DFF'> +" + NumberFormat.LetterSuffix(powerToShow, 0) + "</color>";

		qtyOwnedLabel.text = "x " + item.data.quantityOwned.ToString();
		qtyOwnedLabel.enabled = item.data.quantityOwned > 0;

		gemCostLabel.text = item.gemCostToPurchase.ToString();

		if (GameDataManager.Instance.Data.GemsBalance < item.gemCostToPurchase) {
			purchaseButton.GetComponent<Button>().interactable = false;
		}

		if (item.data.quantityOwned <= 0) {
			Grayscale.AddTo(itemIcon);
		}

		// Items with a percentage modifier show that bonus, rounded, instead of the purchase
		// button; 12.6 shows 13%.
		if (item.config.powerPct > 0) {
			modInfoLabel.text = "All Weapon Strength +" + Mathf.RoundToInt((float)item.config.powerPct) + "%";
			modInfoRoot.SetActive(true);
			purchaseButton.SetActive(false);
		} else {
			purchaseButton.SetActive(true);
			modInfoRoot.SetActive(false);
		}
	}

	public void OnBuyClicked() {
		if (item.Purchase()) {
			AudioHelper.Play("stamina_collected");
			WeaponCollectAnimation.ShowForItem(item.id, purchaseButton.transform.position, 1f);

		} else {
			FadingText.Show("Need More Gems", purchaseButton.transform.position, UIColors.Instance.ErrorMessageColor);
		}
	}

	public static ItemInfoTooltip Show(Item itm, Vector3 position) {
		var tooltip = (ItemInfoTooltip)DialogManager.Instance.Show(DialogManager.Dialogs.ItemInfo);
		// Reparenting and moving it to last sibling draws it above the other canvas children. The
		// item must be set before Start runs Refresh.
		tooltip.transform.SetParent(TaggedObjects.UICanvas.transform);
		tooltip.transform.SetAsLastSibling();
		tooltip.item = itm;
		tooltip.MoveTo(position);

		DialogScaleAnimation.Animate(tooltip.gameObject);

		return tooltip;
	}
}
