/*
 * Store list controller that refreshes on Start and again whenever the game config updates.
 */
using Core.Model;
using System.Collections.Generic;
using UnityEngine;
using Core.Event;
using Core.IAP;

public class PurchaseItems : UIListController<PurchaseListItem, PurchaseItemInfo>
{
    private void Start()
    {
        Refresh();
        EventDispatcher.GameConfigUpdated += HandleGameConfigUpdated;
    }

    private void OnDestroy()
    {
        EventDispatcher.GameConfigUpdated -= HandleGameConfigUpdated;
    }

    void HandleGameConfigUpdated()
    {
        Refresh();
    }

    public override PurchaseItemInfo[] GetDataItems()
    {
        List<PurchaseItemInfo> itemInfoList = new List<PurchaseItemInfo>();
        return itemInfoList.ToArray();
    }

	public override void RefreshDisplayItem(PurchaseListItem displayItem, PurchaseItemInfo dataItem)
	{
		// The row keeps a reference to its data and redraws itself from it.
		displayItem.itemInfo = dataItem;
		displayItem.Refresh();
	}
}
