/*
 * One crafting recipe row. Refresh binds the crafted item and its ingredients to their cells, and
 * DoCraft, if the item is ready, crafts once, measures the strength gained and runs an animation
 * per ingredient cell. When the last of those ends, the result cell pops and the gain may be
 * shown. A quarter second later the in-flight count falls, and finishedCrafting fires once nothing
 * is crafting and the item can't be crafted again.
 */
using UnityEngine;
using Core.Model;
using System.Collections.Generic;
using System;

public class ItemInventoryRow : MonoBehaviour {
	public event Action<Item> finishedCrafting;

	public Item craftedItem;
	public ItemListItem[] itemUis;
	public InventoryCraftedItem craftedItemUi;

	/// <summary>
	/// Count of crafts whose animations are still running; cells subtract it from shown quantities,
	/// and isCrafting reads it.
	/// </summary>
	public int numAnimationsActive;
	public int defaultSiblingIndex;

	public List<string> itemIdsInRow = new List<string>();

	public Vector3 craftedItemPoofOffset = new Vector3(0f, -10f, 0f);

	public float animationSpeed;

	private double powerIncreaseFromLastCraft;
	private bool showPowerIncreaseMessage;

	public bool isCrafting { get { return numAnimationsActive > 0; } }

	public void Refresh() {
		var itemsNeededToCraft = craftedItem.GetItemsNeededToCraft();

		itemIdsInRow = new List<string>();
		// The crafted item's id comes first, then each ingredient id in recipe order.
		itemIdsInRow.Add(craftedItem.id);

		for (int i = 0; i < itemsNeededToCraft.Count; ++i) {
			itemIdsInRow.Add(itemsNeededToCraft[i].id);

			// Ingredients beyond the number of cells get no cell, only the warning.
			ItemListItem itemUi = i < itemUis.Length ? itemUis[i] : null;
			if (itemUi != null) {
				itemUi.item = itemsNeededToCraft[i];
				itemUi.Refresh();
			} else {
				Debug.LogWarning("Mismatch!  Boss " + craftedItem.config.id + " has " + itemsNeededToCraft.Count + " drops, should have 4");
			}
		}

		craftedItemUi.item = craftedItem;
		craftedItemUi.Refresh();
	}

	public void OnCraftClick() {
		DoCraft(true);
	}

	public void DoCraft(bool messagePowerIncrease) {
		if (!craftedItemUi.item.isCraftReady) {
			return;
		}

		numAnimationsActive++;

		double powerBeforCraft = FightDataManager.Instance.PlayerStrength;
		craftedItem.Craft();
		double powerAfterCraft = FightDataManager.Instance.PlayerStrength;
		// The gain is the strength difference across Craft; a later craft overwrites the stored
		// value before an earlier craft's animations end.
		double powerIncreaseFromLastCraft = powerAfterCraft - powerBeforCraft;

		this.powerIncreaseFromLastCraft = powerIncreaseFromLastCraft;
		showPowerIncreaseMessage = messagePowerIncrease;

		// A negative gain is logged and its message suppressed.
		if (powerIncreaseFromLastCraft < 0d) {
			Debug.LogError("Crafting item " + craftedItem.id + " DECREASED player strength by " + powerIncreaseFromLastCraft + "!? before: " + powerBeforCraft + ", after: " + powerAfterCraft);
			showPowerIncreaseMessage = false;
		}

		int animationsLeft = itemUis.Length;
		foreach (var reqItem in itemUis) {
			reqItem.Refresh();

            PoofAnimation.Create(reqItem.icon.transform.position + craftedItemPoofOffset, transform);

            var anim = WeaponCraftAnimation.AnimateFor(this, reqItem, animationSpeed);
			// The handler runs once per craft, as its last ingredient animation ends, so the counter
			// falls once for each time it rose.
			anim.onAnimationFinished += () => { if (--animationsLeft == 0) { onCraftAnimationFinished(); } };
		}

		AudioHelper.Play("craft_item");
		craftedItemUi.Refresh();
	}

	private void onCraftAnimationFinished() {
		craftedItemUi.Refresh();
		craftedItemUi.AnimateIconCrafted();

		if (showPowerIncreaseMessage) {
			var collectMessage = WeaponCollectMessage.Show(powerIncreaseFromLastCraft, TaggedObjects.FadingTextRoot);
			collectMessage.transform.position = craftedItemUi.icon.transform.position + new Vector3(-20, 0, 0);
		}

		CoroutineManager.DoLater(() => {
			numAnimationsActive = Mathf.Max(0, numAnimationsActive - 1);

			if (finishedCrafting != null && !craftedItemUi.item.isCraftReady && numAnimationsActive <= 0) {
				finishedCrafting(craftedItem);
			}
			}, 0.25f);
	}
}
