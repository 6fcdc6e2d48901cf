/*
 * List controller that binds one BusinessListItem to each business, in
 * BusinessFactory.AllBusinesses order; each row gets the business id and is refreshed. The list is
 * rebuilt on Start and on every game config update, so a changed order from config takes effect.
 */
using UnityEngine;
using Core.Model;
using Core.Event;

public class BusinessesList : UIListController<BusinessListItem,Business> {

	// Use this for initialization
	void Start () {
		Refresh();
		EventDispatcher.GameConfigUpdated += HandleGameConfigUpdated;
	}
	
	void OnDestroy() {
		EventDispatcher.GameConfigUpdated -= HandleGameConfigUpdated;
	}
	
	void HandleGameConfigUpdated ()
	{
		//read business ordedring from json with game config update
		Refresh();
	}

	public override Business[] GetDataItems ()
	{
		return BusinessFactory.AllBusinesses.ToArray();
	}

	public override void RefreshDisplayItem (BusinessListItem displayItem, Business dataItem)
	{
		displayItem.businessId = dataItem.id;
		displayItem.Refresh();
	}
	
	public bool IsBusinessTabActive { get {
		return PanelManager.Instance.IsPanelActive("Businesses");
	}}
	
}
