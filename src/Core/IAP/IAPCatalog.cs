using System;

/**
 * IAP Catalog for Castle Wars (both for Google Play and iTunes Connect)
 *
 * Block of this catalog is defined by parameters as follows.
 * product_key  :   (Catalog Key use by Purchase Manager. You can use any string for this as long as there's no duplicate.)
 * type         :   (Product Type "consumable" or "non-consumable" or "subscription")
 * google_id_prod      :   Google Play storefront (iOS storefront can be defned in field iTunesConnect)
 * apple_id_prod: id iTunesConnect (Android storefront can be defned in field googlePlay)
 *
 * You can optionally specify following parameters as well. If you don't specify any value then SDK will fetch product details from GooglePlay or iTunesConnect on start-up.
 * title        :   (Product title to display in app)
 * description  :   (Product detail or description to display in app)
 * priceTier    :   (The price and currency to be displayed in AppStore(iOS), relying on value to be set in iTunes Connect.)
 * isUnitTest   :   (Flag to differentiate which catalog needs to load in UnityIAP editor testing. Set to true when use IAPConfig.json for local unit testing without device or debug build is NOT required unless it's subscription product.)
 * 	bool isTCGem (Flag that indicates we want to apply the weirdAwardExtras for the GemRewards.
 *
 * Reference: https://docs.unity3d.com/Manual/UnityIAPPurchasing.html#products
 */
namespace Core.IAP
{
	/// <summary>
	/// Serializable so the catalog values survive Unity serialization in config lists.
	/// </summary>
	[Serializable]
	public enum PurchaseAssetType
	{
		/// <summary>
		/// Selects which reward a purchase grants. It is paired with purchaseAssetID and
		/// purchaseAssetQuantity on IAPItem.
		/// </summary>
		ITEM,			// items that can be crafted
		KILLCRATE,		// drop a crate that will kill current boss
		POWERUP,		// A set number of powerups
		CASH,			// Straight cash value
		SKILLPOINTS,	// Drop some skill points
		WEAPONCRATE,	// Give the player a new weapon
	}

	/// <summary>
	/// Serializable so Items lists on IAPConfigPrefab keep their entries.
	/// </summary>
	[Serializable]
	public class IAPItem
	{
		public string product_key;
		/// <summary>
		/// Entries without a type are treated as consumable.
		/// </summary>
		public string type = "consumable";
		// Google Play
		public string google_id_prod;
		// iTunes connect
		public string apple_id_prod;
		// optional
		public string title;
		// optional
		public string description;
		// optional (default CAD)
		public string priceTier;
		// optional (flag for the Unit Test config file)
		public bool isUnitTest = false;
		public bool isTCGem = false;
		/// <summary>
		/// These asset fields describe what the purchase grants.
		/// </summary>
		public PurchaseAssetType purchaseAssetType;
		public string purchaseAssetID;
		public int purchaseAssetQuantity;
		/// <summary>
		/// Defaults apply when the config leaves quality and rarity out.
		/// </summary>
		public int purchaseAssetQualityLevel = 0;
		public Core.Model.Rarity.rarity purchaseAssetRarity = Core.Model.Rarity.rarity.sspeshul;
		public string localizedPrice;
		public string localizedPriceString;
        /// <summary>
        /// The gem and dollar costs sit beside the store ids.
        /// </summary>
        public int gemCost;
        public double dollarCost;
        public string dollarCostString;
	}
}
