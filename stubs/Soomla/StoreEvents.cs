// Stand-in for the Soomla Store billing SDK: the store's events, on a hidden object that also runs the store's answers a frame later.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Soomla.Store
{
	public class StoreEvents : MonoBehaviour
	{
		public static Action OnSoomlaStoreInitialized = delegate {};
		public static Action OnBillingSupported = delegate {};
		public static Action OnBillingNotSupported = delegate {};
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate {};
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate {};
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate {};
		public static Action<int> OnUnexpectedStoreError = delegate {};

		private static StoreEvents instance;

		internal static StoreEvents Instance {
			get {
				if (instance == null) {
					GameObject go = new GameObject("StoreEvents");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<StoreEvents>();
				}
				return instance;
			}
		}
	}
}
