/*
 * Buy-all button for businesses, interactable whenever GameDataQuery reports an affordable
 * business level-up. A click plays two sounds, then upgrades every purchased business, and buys
 * every unpurchased one, among those whose canAffordPurchase is true.
 */
using UnityEngine;
using Core.Model;
using System.Collections.Generic;

public class BuyAllBusinessesButton : MonoBehaviour {
	public UnityEngine.UI.Button button;
	
	void Update() {
		bool canAff = GameDataQuery.CanAffordAnyBusinessLevelUps;
		if(canAff) {
			button.interactable = true;
		} else {
			button.interactable = false;
		}
	}
	
	public void OnButtonClick() {
		AudioHelper.Play("upgrade_purchased");
		AudioHelper.Play("upgrade_purchased",0.1f);

		if(BusinessesCanAfford.Count > 0) {
			foreach(Business bizz in BusinessesCanAfford) {
				if(bizz.data.isPurchased) {
					bizz.Upgrade();
				} else {
					bizz.Purchase();
				}
			}
		}
	}
	
	List<Business> BusinessesCanAfford { get {
		return BusinessFactory.AllBusinesses.FindAll(b=>b.canAffordPurchase);
	}}
	
	
}
