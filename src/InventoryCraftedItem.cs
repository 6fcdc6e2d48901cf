/*
 * Cell for the craftable item in an inventory row. Refresh draws its icon, the owned count and
 * either the active or inactive craft button. Clicks route to the parent row's craft or to an info
 * tooltip, and AnimateIconCrafted starts a scale pop that Update drives along a curve.
 */
using UnityEngine;
using Core.Model;
using UnityEngine.UI;
using ExtensionMethods;

public class InventoryCraftedItem : MonoBehaviour {
	public Item item;

	public Image icon;
	public Text qtyOwnedLabel;

	public Button craftButtonActive;
	public Button craftButtonInactive;

	public AnimationCurve iconCraftedAnimCurve;

	public Color craftButtonWhenCraftReady { get { return UIColors.Instance.WeaponCraftButtonWhenCraftReady; } }
	public Color craftButtonWhenCraftNotReady { get { return UIColors.Instance.WeaponCraftButtonWhenCraftNotReady; } }
	public Color craftButtonWhenCraftNotReadyButItemOwned { get { return UIColors.Instance.WeaponCraftButtonWhenCraftNotReadyButItemOwned; } }

	private bool isAnimatingIcon;

	private RectTransform iconRectT;

	private float iconCraftedAnimT = 0f;
	private float iconCraftedAnimLen;

	private Vector3 scaleV;

	void Start() {
		iconRectT = icon.GetComponent<RectTransform>();
		iconCraftedAnimLen = iconCraftedAnimCurve.TimeAtLastFrame();
	}

	public void Refresh() {
		ItemInventoryRow parentRow = GetComponentInParent<ItemInventoryRow>();

		// Crafts still animating in the parent row are not counted yet: 3 owned with 1 in flight
		// shows x2, and the result never drops below zero.
		int qtyShowing = Mathf.Max(0, item.data.quantityOwned - parentRow.numAnimationsActive);

		bool isCraftReady = item.isCraftReady;

		icon.sprite = ResourceDataManager.LoadSprite(item.config.imageName);

		if (qtyShowing > 0) {
			qtyOwnedLabel.text = "x" + qtyShowing.ToString();
			qtyOwnedLabel.enabled = true;

		} else {
			qtyOwnedLabel.enabled = false;
		}

		if (isCraftReady) {
			craftButtonActive.gameObject.SetActive(true);
			craftButtonInactive.gameObject.SetActive(false);

		} else {
			// The inactive button stays clickable so InactiveOnClick can open the tooltip.
			craftButtonInactive.interactable = true;
			craftButtonActive.gameObject.SetActive(false);
			craftButtonInactive.gameObject.SetActive(true);
		}
	}

	public void ActiveOnClick() {
		// Readiness is checked again at click time, since it may have changed after the last
		// Refresh.
		if (item.isCraftReady) {
			GetComponentInParent<ItemInventoryRow>().OnCraftClick();
		}
	}

	public void InactiveOnClick() {
		ItemInfoTooltip.Show(item, GetComponent<RectTransform>().position);
	}

	public void AnimateIconCrafted() {
		iconCraftedAnimT = 0f;
		isAnimatingIcon = true;
	}

	void Update() {
		if (isAnimatingIcon) {
			iconCraftedAnimT += Time.deltaTime;

			// Once past the curve's end, the scale snaps to exactly one, whatever the curve's last
			// value.
			if (iconCraftedAnimT > iconCraftedAnimLen) {
				iconRectT.localScale = Vector3.one;
				isAnimatingIcon = false;

			} else {
				scaleV.x = scaleV.y = scaleV.z = iconCraftedAnimCurve.Evaluate(iconCraftedAnimT);
				iconRectT.localScale = scaleV;
			}
		}
	}
}
