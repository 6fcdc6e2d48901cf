/*
 * Builds the Soomla store catalogue: one gem currency, one single-use good priced in gems for each
 * configured gem reward, and one market-bought currency pack for each IAP item on the current
 * platform. The catalogue version comes from the "StoreAssetsVersion" constant, which defaults to
 * 0.
 */
using System.Collections.Generic;
using Soomla.Store;

namespace Core.IAP
{
	public class RallafenSoomlaStoreAssets : IStoreAssets
	{
		/// <summary>
		/// Shared by goods and packs: goods are paid with this currency's ItemId, and packs grant
		/// it.
		/// </summary>
		public static VirtualCurrency GEM_CURRENCY = new VirtualCurrency("Gem", "Gem currency", "gem_currency");
		
		public int GetVersion()
		{
			return GameConstants.Instance.GetInt("StoreAssetsVersion", 0);
		}

		/** 
		 * Defines currency objects used within the game.
		 */
		public VirtualCurrency[] GetCurrencies() {
			return new VirtualCurrency[] {GEM_CURRENCY};
		}

		/**
		 * Defines "virtual goods" that can be purchased in the in-game store
		 */
		public VirtualGood[] GetGoods() {
			List<VirtualGood> goods = new List<VirtualGood>();
			var rewards = GemRewardsConfigPrefab.Instance.Rewards;
			foreach(var r in rewards)
			{
				// Each good's item id is the gem reward id, so goods and GemRewards match by id.
				goods.Add(new SingleUseVG(
					r.title, 
					r.description, 
					r.id,
					new PurchaseWithVirtualItem(RallafenSoomlaStoreAssets.GEM_CURRENCY.ItemId, r.gemCost)));
			}

			return goods.ToArray();
		}

		/** 
		 * Defines virtual currency packs that can be purchased in-game store
		 */
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			List<VirtualCurrencyPack> packs = new List<VirtualCurrencyPack>();

			var iapItems = IAPItemFactory.AllItemsByPlatform;
			foreach(var i in iapItems)
			{
				// Each pack's item id is the market product id, which lets purchase callbacks find
				// the IAPItem again through IAPItemFactory.ById.
				packs.Add(new VirtualCurrencyPack(
					i.title,
					i.description,
					i.productId,
					i.gemReward,
					RallafenSoomlaStoreAssets.GEM_CURRENCY.ItemId, 
					new PurchaseWithMarket(i.productId, i.price)));
			}

			return packs.ToArray();
		}

		/** 
		 * Defines the categories of your game.
		 */
		public VirtualCategory[] GetCategories() {
			List<string> goods = new List<string>();
			
			// Rebuilds the goods through GetGoods just to put every good id into a single
			// "General" category.
			foreach(VirtualGood good in GetGoods()) {
				goods.Add(good.ItemId);
			}
			
			var generalCategory = new VirtualCategory("General", goods);
			
			return new VirtualCategory[] {generalCategory};
		}
	}
}
