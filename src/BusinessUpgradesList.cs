using UnityEngine;
using System.Collections.Generic;
using Core.Event;
using Core.Model;

/// <summary>
/// Shows up to maxUpgradesToShowInList (default 20) visible, unpurchased upgrades, in the order
/// PurchasedUpgradeManager gives them.
/// </summary>
public class BusinessUpgradesList : UIListController<BusinessUpgradeListItem, Core.Model.BusinessUpgrade> {
	public bool RefreshAtEndOfFrame;
	
	// Use this for initialization
	void Start () {
		Refresh ();
		
		EventDispatcher.BusinessUpgradePurchased += OnBusinessUpgradePurchased;
		EventDispatcher.GameConfigUpdated += HandleGameConfigUpdated;
	}
	
	void HandleGameConfigUpdated ()
	{
		// Deferred to LateUpdate like purchases, so several events in one frame rebuild the list
		// once.
		RefreshAtEndOfFrame = true;
	}
	
	void OnDestroy() {
		EventDispatcher.BusinessUpgradePurchased -= OnBusinessUpgradePurchased;
		EventDispatcher.GameConfigUpdated -= HandleGameConfigUpdated;
	}
	
	void OnBusinessUpgradePurchased(BusinessUpgrade up) {
		//refresh at end of frame so the purchased upgrade does not remain on this panel next showing
		RefreshAtEndOfFrame = true;
	}

	public override BusinessUpgrade[] GetDataItems ()
	{
		List<BusinessUpgrade> list = new List<BusinessUpgrade>();
		List<BusinessUpgrade> upgrades = PurchasedUpgradeManager.Instance.UnPurchasedUpgrades;
		
		int maxToShow = GameConstants.Instance.GetInt("maxUpgradesToShowInList", 20);
		// The limit counts only added items, so upgrades hidden from the list don't use up slots.
		for(int i = 0; list.Count < maxToShow && i < upgrades.Count; i++) {
			Core.Model.BusinessUpgrade up = upgrades[i];
			if(up.config.visibleInList)
			if(up != null && !up.isPurchased) {
				list.Add ( up );
			}
		}
		return list.ToArray();
	}

	public override void RefreshDisplayItem (BusinessUpgradeListItem displayItem, BusinessUpgrade dataItem)
	{
		displayItem.upgrade = dataItem;
		displayItem.Refresh();
	}
	
	void LateUpdate() { //refresh choice item visiblity at end of frame after purchase requests, when queued by setting RefreshAtEndOfFrame to true
		if(RefreshAtEndOfFrame) {
			Refresh();
			RefreshAtEndOfFrame = false;
		}
	}
}
