/*
 * Describes real-money gem packs and picks one to cover a shortfall. IAPItem awards its gems,
 * multiplied while a next-purchase sale is active. IAPItemFactory keeps only items for the current
 * platform and chooses a pack by gems or by cash needed. Cash is converted to gems at the rate of
 * the "incomeMinutes" gem reward.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Core.IAP
{
	[System.Serializable]
	public class IAPItem
	{
		public string productId;
		public string title;
		public string imageName;
		public float price;
		public int gemReward;
		public string platform;
		public string discountText;
		public string description;

		public bool oniPhone {
			get { return this.platform == "ios"; }	
		}
		
		public bool onAndroid {
			get { return this.platform == "android"; }
		}
		
		public int gemRewardAfterSale {
			get {
				// Example: gemReward 100 with RewardMultiplier 2 during a sale gives 200 gems;
				// price and the value sent to OneSignal are unchanged.
				var reward = this.gemReward;
				if(NextPurchaseSaleManager.IsActive) {
					reward *= NextPurchaseSaleManager.RewardMultiplier;
				}
				return reward;
			}
		}

		public void Award()
		{
			OneSignal.SendPurchase(this.price);
			GameDataManager.Instance.Data.IncrementGems(this.gemRewardAfterSale, false);
		}
	}

	public class IAPItemFactory
	{
		public static IAPItem ById(string id)
		{
			var item = IAPConfigPrefab.Instance.Items.Find(delegate(IAPItem i) { return i.productId == id; });
			// An unknown product id logs a warning and returns null.
			if(item == null) {
				Debug.LogWarning("Attempt to lookup unknown IAPItem by id '" + id + "'");
			}

			return item;
		}

		public static IAPItem ByGemAmount(int gemsRequired)
		{
			var allItems = AllItemsByPlatform;
			// Takes the first item in config order whose gemReward covers the need, so it is the
			// smallest fit only if items are listed by ascending gems.
			foreach(var i in allItems) {
				if(i.gemReward >= gemsRequired) {
					return i;
				}
			}

			// If nothing covers the need, falls back to the last item, or null when the platform
			// has none.
			if(allItems.Count > 0) {
				return allItems[allItems.Count - 1];
			}

			Debug.LogWarning("No IAP items defined for platorm");
			return null;
		}
		
		public static IAPItem ByCashNeeded(double cashRequired, int maxGemCost = int.MaxValue)
		{
			var gemReward = GemRewardsConfigPrefab.Instance.Rewards.Find(delegate(GemReward obj) { return obj.rewardType == "incomeMinutes"; });
			if(gemReward != null) {
				// Example: CashReward 3000 for gemCost 10 gives 300 cash per gem; needing 1000
				// cash gives ceil(3.33) = 4 gems, capped at maxGemCost.
				var cashPerGem = gemReward.CashReward / gemReward.gemCost;
				var gemNeeded = (cashRequired / cashPerGem >= maxGemCost) ? maxGemCost : Mathf.CeilToInt((float)(cashRequired / cashPerGem));

				return ByGemAmount(gemNeeded);
			} else {
				Debug.LogWarning("No item found in store that awards cash for gems?");
				return null;
			}
		}

		public static List<IAPItem> AllItemsByPlatform
		{
			get {
				// Compares against the lowercased app platform, so config platform values must be
				// lowercase, such as "ios" or "android".
				return (from i in IAPConfigPrefab.Instance.Items
					where (i.platform == App.Instance.Platform.ToLower())
						select i).ToList<IAPItem>();
			}
		}
		
		public static IAPItem MostExpensiveItem
		{
			get {
				var allItems = AllItemsByPlatform;
				IAPItem mostExpensive = null;
				
				foreach(var i in allItems) {
					// Ranks by gemReward, not price; on a tie the earlier item is kept, and the
					// result is null when the list is empty.
					if(mostExpensive == null || i.gemReward > mostExpensive.gemReward) {
						mostExpensive = i;
					}
				}
				
				return mostExpensive;
			}
		}

		public static IAPItem FromDictionary(Dictionary<string, object> dict)
		{
			// Needs "productId" and "platform"; price is read as a double and narrowed to float.
			if(dict == null || !dict.ContainsKey("productId") || !dict.ContainsKey("platform"))
				return null;

			return new IAPItem() {
				productId = DataFactoryHelper.GetDictionaryValue(dict, "productId"),
					title = DataFactoryHelper.GetDictionaryValue(dict, "title"),
					imageName = DataFactoryHelper.GetDictionaryValue(dict, "image"),
					platform = DataFactoryHelper.GetDictionaryValue(dict, "platform"),
					price = (float)DataFactoryHelper.GetDictionaryDouble (dict, "price"),
					gemReward = DataFactoryHelper.GetDictionaryInt(dict, "gems"),
					discountText = DataFactoryHelper.GetDictionaryValue(dict, "discountText"),
					description = DataFactoryHelper.GetDictionaryValue(dict, "description")
			};
		}
	}
}
