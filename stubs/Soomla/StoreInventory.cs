// Stand-in for the Soomla Store billing SDK: balances kept in memory; a market purchase starts and is then cancelled (unpaid), unless a test let the next one through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		/// <summary>
		/// For tests only: the next market purchase is paid. It goes back to false when that purchase starts.
		/// </summary>
		public static bool TestNextMarketPurchaseSucceeds = false;

		internal static Dictionary<string, int> Balances = new Dictionary<string, int>();

		public static void GiveItem(string itemId, int amount) {
			int balance;
			Balances.TryGetValue(itemId, out balance);
			Balances[itemId] = balance + amount;
		}

		public static void BuyItem(string itemId) {
			PurchasableVirtualItem item = SoomlaStore.MarketItems[itemId];
			bool paid = TestNextMarketPurchaseSucceeds;
			TestNextMarketPurchaseSucceeds = false;

			StoreEvents.OnMarketPurchaseStarted(item);
			StoreEvents.Instance.StartCoroutine(finishMarketPurchase(item, paid));
		}

		static IEnumerator finishMarketPurchase(PurchasableVirtualItem item, bool paid) {
			yield return null;

			if (!paid) {
				StoreEvents.OnMarketPurchaseCancelled(item);
				yield break;
			}

			VirtualCurrencyPack pack = item as VirtualCurrencyPack;
			if (pack != null) {
				GiveItem(pack.CurrencyItemId, pack.CurrencyAmount);
			}
			StoreEvents.OnMarketPurchase(item, string.Empty, receipt(item));
		}

		static Dictionary<string, string> receipt(PurchasableVirtualItem item) {
			string orderId = "GPA." + Guid.NewGuid().ToString().ToUpper();
			string token = Guid.NewGuid().ToString("N");
			string originalJson = "{\"orderId\":\"" + orderId + "\",\"productId\":\"" + item.ItemId
				+ "\",\"purchaseTime\":" + DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
				+ ",\"purchaseState\":0,\"purchaseToken\":\"" + token + "\"}";

			return new Dictionary<string, string>() {
				{ "orderId", orderId },
				{ "signature", Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(originalJson))) },
				{ "token", token },
				{ "originalJson", originalJson }
			};
		}
	}
}
