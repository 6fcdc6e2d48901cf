/*
 * Cell for one item. Refresh shows the owned quantity, highlighted background and grayscale state,
 * each taken from the item unless an override is set, and a click opens the item's tooltip.
 */
using UnityEngine;
using Core.Model;
using UnityEngine.UI;

public class ItemListItem : MonoBehaviour {
	public Item item;

	public Image icon;
	public Image backgroundImage;
	public Image backgroundImageOwned;

	public Text qtyOwnedLabel;

	public int? overrideQuantityOwned;
	public bool? overrideIsHighlighted;

	public void Refresh() {
		int qtyOwned = overrideQuantityOwned != null ? overrideQuantityOwned.Value : item.data.quantityOwned;
		bool isHighlighted = overrideIsHighlighted != null ? overrideIsHighlighted.Value : qtyOwned > 0;

		// The sprite is loaded only when missing or named differently from the item's image, so
		// repeated refreshes don't reload it.
		if (icon.sprite == null || icon.sprite.name != item.config.imageName) {
			icon.sprite = ResourceDataManager.LoadSprite(item.config.imageName);
		}

		backgroundImage.enabled = !isHighlighted;
		backgroundImageOwned.enabled = isHighlighted;

		if (qtyOwned > 0) {
			qtyOwnedLabel.enabled = true;
			qtyOwnedLabel.text = "x" + qtyOwned;
		} else {
			qtyOwnedLabel.enabled = false;
		}

		if (qtyOwned > 0) {
			Grayscale.RemoveFrom(icon);
		} else {
			Grayscale.AddTo(icon);
		}
	}

	public void OnClick() {
		ItemInfoTooltip.Show(item, GetComponent<RectTransform>().position);
	}
}
