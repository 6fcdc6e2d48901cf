/*
 * Crafts every ready weapon in the enclosing weapons panel with one click, and is clickable only
 * while the weapons alert badge's label is enabled. A click first collects the ready rows, then
 * crafts each one. It then compares player strength before and after to show the gain and a count
 * message.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Core.Unity;

public class BuildAllWeaponsButton : MonoBehaviour {
	public UnityEngine.UI.Button button;
	public Image[] buttonImages;
	
	// Update is called once per frame
	void Update () {
		bool weaponsNavAlertActive = WeaponsNavAlertBadge.Instance.label.enabled;
		if (weaponsNavAlertActive) {
			button.interactable = true;
		} else {
			button.interactable = false;
		}
	}

	public void OnButtonClick() {
		int numCrafts = 0;

		var inventoryRowsToCraft = inventoryRowsReadyToCraft;
		double powerBefore = FightDataManager.Instance.PlayerStrength;

		for (int i = 0; i < inventoryRowsToCraft.Count; i++) {
			var row = inventoryRowsToCraft[i];
			row.DoCraft(false);
			numCrafts++;
		}

		double powerAfter = FightDataManager.Instance.PlayerStrength;
		double delta = powerAfter - powerBefore;

		// A rise in strength is shown as a collect message at the button; otherwise an error with
		// both values is logged.
		if (delta > 0) {
			var msg = WeaponCollectMessage.Show(delta, TaggedObjects.FadingTextRoot);
			msg.transform.position = transform.position + new Vector3(0f, 0f, 0f);
		} else {
			Debug.LogError("After crafting all weapons power decreased by " + delta + "! before: " + powerBefore + ", after: " + powerAfter);
		}
		
		if (numCrafts > 0) {
			// One craft reads "weapon" and more read "weapons"; with zero crafts no message
			// appears.
			string itemText = numCrafts > 1 ? "weapons" : "weapon";
			TopMessageManager.ShowMessage("Built " + numCrafts + " " + itemText + "!");
		}
	}

	/// <summary>
	/// Rows under the parent WeaponsPanel whose item is ready to craft, gathered into a new list
	/// before any crafting starts.
	/// </summary>
	List<ItemInventoryRow> inventoryRowsReadyToCraft {
		get {
			var ret = new List<ItemInventoryRow>();
			var inventoryRows = GetComponentInParent<WeaponsPanel>().GetComponentsInChildren<ItemInventoryRow>();
			foreach (var row in inventoryRows) {
				if (row.craftedItemUi.item.isCraftReady) {
					ret.Add(row);
				}
			}
			return ret;
		}
	}
}
