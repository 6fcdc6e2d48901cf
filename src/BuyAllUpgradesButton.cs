/*
 * Buys upgrades in bulk; Update enables the button when the lowest upgrade cost is affordable.
 * Unless the tutorial blocks it, a click buys unpurchased upgrades in AllUpgrades order and stops
 * at the first failed purchase, counting successes and stamina ammo boxes. It then shows a summary
 * message and an ammo animation capped at 50, and refreshes the upgrades list under the parent
 * UpgradesPanel.
 */
using UnityEngine;
using UnityEngine.UI;
using Core.Model;
using System.Collections.Generic;

public class BuyAllUpgradesButton : MonoBehaviour {
	public Button button;
	public Image[] buttonImages;
	
	void Update() {
		double upgCost = GameDataQuery.LowestUpgradeCost;
		bool canAff = GameDataQuery.CanAfford(upgCost);
		if(canAff) {
			button.interactable = true;
		} else {
			button.interactable = false;
		}
	}
	
	public void OnButtonClick() {
		if(!purchaseAllowedByTutorial) {
			return;
		}
		
		List<BusinessUpgrade> allUpgrades = Core.Model.BusinessUpgradeFactory.AllUpgrades;

		
		//keep purchasing the first unpurchased upgrade until an error occurs
		bool okay = true;
		int qty = 0;
		int ammoBoxCount = 0;
		// The okay check ends the loop right after the first failed purchase; upgrades after it
		// are not tried.
		for(int i = 0; okay && i < allUpgrades.Count; i++) {
			var upg = allUpgrades[i];
			if(!upg.isPurchased) {
				okay = upg.PurchaseUpgrade();
				if(okay) {
					qty ++;
					if(upg.config.businessId == "stamina") {
						ammoBoxCount += Mathf.RoundToInt((float)upg.config.valueIncrease);
					}
				}
			}
		}
		
		if(qty > 0) {
			// Example: 1 gives "Purchased 1 upgrade!", 3 gives "Purchased 3 upgrades!".
			string upgradeString = qty > 1 ? "upgrades" : "upgrade";
			TopMessageManager.ShowMessage("Purchased "+qty+" "+upgradeString+"!");
		}
		
		//only lmited animations, note that the coutn only meroly accounts for box num
		if(ammoBoxCount > 0) {
			int showCount = Mathf.Min(50, ammoBoxCount); //cap the number of animations shown to save fps
			AmmoCollectAnimation.ShowAnimation(transform.position, ammoBoxCount, showCount);
		}
		
		//Refresh
		GetComponentInParent<UpgradesPanel>().GetComponentInChildren<BusinessUpgradesList>().Refresh();
	}
	
	/// <summary>
	/// Blocks only while the tutorial is not over and is limited to business1 or cash-in, showing
	/// the error 50 units above the button.
	/// </summary>
	bool purchaseAllowedByTutorial { get {
		if(!TutorialManager.Instance.IsTutorialOver && 
			   (TutorialManager.Instance.LimitToOnlyPurchaseBusiness1 || TutorialManager.Instance.LimitToOnlyCashIn)) {
			FadingText.Show(GameConstants.Instance.GetString("tutorialInvalidAction", "Finish tutorial first"), transform.position+new Vector3(0f,50f,0f),  UIColors.Instance.ErrorMessageColor);
			return false;
		}
		
		return true;
	}}
	
}
