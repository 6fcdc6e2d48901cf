// Stand-in for the Soomla Store billing SDK: keeps the items sold on the market and reports billing supported; no market is reached.
using System.Collections.Generic;

namespace Soomla.Store
{
	public static class SoomlaStore
	{
		internal static Dictionary<string, PurchasableVirtualItem> MarketItems = new Dictionary<string, PurchasableVirtualItem>();

		public static void Initialize(IStoreAssets storeAssets) {
			List<PurchasableVirtualItem> items = new List<PurchasableVirtualItem>(storeAssets.GetCurrencyPacks());
			items.AddRange(storeAssets.GetGoods());

			MarketItems.Clear();
			foreach (PurchasableVirtualItem item in items) {
				if (item.PurchaseType is PurchaseWithMarket) {
					MarketItems[item.ItemId] = item;
				}
			}

			StoreEvents.OnSoomlaStoreInitialized();
		}

		public static void StartIabServiceInBg() {
			StoreEvents.OnBillingSupported();
		}
	}
}
