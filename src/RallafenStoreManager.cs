/*
 * Runs real-money purchases through Soomla. Initialize subscribes to store events and initializes
 * Soomla, guarded by a static flag. Once the store is ready, the local gem balance is copied into
 * Soomla once and the billing service starts. PurchaseIAPItem buys by product id only after
 * billing is confirmed. The purchase callback builds a PurchasedIAPResult, optionally validates it
 * on the server, then onIapValidated awards gems, updates totals and fires events. Cancels and
 * store errors all end in TriggerIapPurchaseFailed.
 */
using UnityEngine;
using Soomla.Store;
using System.Collections.Generic;
using System.Linq;
using Core.IAP;
using Core.Event;

public class RallafenStoreManager : MonoBehaviour
{	
	/// <summary>
	/// Holds only the latest purchase; onIapValidated awards whatever this refers to when
	/// validation finishes.
	/// </summary>
	private PurchasedIAPResult _lastPurchaseResult = null;
	
	/// <summary>
	/// Static, so another manager instance skips subscribing and initializing again; OnDestroy
	/// resets it.
	/// </summary>
	private static bool hasCalledSoomlaInit = false;

	/// <summary>
	/// Stays null until Soomla reports billing support; purchases are refused while it is null or
	/// false.
	/// </summary>
	public bool? IsBillingSupported { get; protected set; }
	public bool ShowGemAnimationAfterPurchase { get; protected set; }
	private string sourceOfLastPurchase = string.Empty;
	
	public static RallafenStoreManager Instance {get; protected set; }
	
	private void Awake () {
		RallafenStoreManager.Instance = this;
	}

	private void Start() {
		Initialize();
	}
	
	private void Initialize ()
	{
		if(hasCalledSoomlaInit)
		{
			return;
		}
		hasCalledSoomlaInit = true;

		StoreEvents.OnSoomlaStoreInitialized += OnSoomlaStoreInitialized;
		StoreEvents.OnBillingNotSupported += onBillingNotSupported;
		StoreEvents.OnBillingSupported += onBillingSupported;
		StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
		StoreEvents.OnMarketPurchase += onSoomlaMarketPurchase;
		StoreEvents.OnUnexpectedStoreError += onUnexpectedStoreError;
		StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCanceled;

		SoomlaStore.Initialize(new RallafenSoomlaStoreAssets());
	}
	
	void OnDestroy()
	{	
		StoreEvents.OnSoomlaStoreInitialized -= OnSoomlaStoreInitialized;
		StoreEvents.OnBillingNotSupported -= onBillingNotSupported;
		StoreEvents.OnBillingSupported -= onBillingSupported;
		StoreEvents.OnMarketPurchaseStarted -= onMarketPurchaseStarted;
		StoreEvents.OnMarketPurchase -= onSoomlaMarketPurchase;
		StoreEvents.OnUnexpectedStoreError -= onUnexpectedStoreError;
		StoreEvents.OnMarketPurchaseCancelled -= onMarketPurchaseCanceled;
		hasCalledSoomlaInit = false;
	}

	public void OnSoomlaStoreInitialized ()
	{
		// The persisted flag makes this seeding run once: Soomla's gem balance is reset to 0, then
		// given the current GemsBalance.
		if(!Persistence.HasKey("init_soomla_gem_balance"))
		{
			RallafenSoomlaStoreAssets.GEM_CURRENCY.ResetBalance(0);
			StoreInventory.GiveItem(RallafenSoomlaStoreAssets.GEM_CURRENCY.ItemId, GameDataManager.Instance.Data.GemsBalance);
			Persistence.SetBool("init_soomla_gem_balance", true);
		}
		
		SoomlaStore.StartIabServiceInBg();
	}
	
	public void PurchaseIAPItem(IAPItem item, string sourceOfPurchase, bool showGemAnimation = true)
	{	
		var autoSubmitForTesting = false;
		ShowGemAnimationAfterPurchase = showGemAnimation;

		// Fails at once with "Billing not supported" when billing is unknown or unsupported, and
		// no store call is made.
		if(!autoSubmitForTesting && (!IsBillingSupported.HasValue || !IsBillingSupported.Value))
		{
			EventDispatcher.TriggerIapPurchaseFailed("Billing not supported");
			return;
		}

		// The source is kept on the manager and copied onto the result in onSoomlaMarketPurchase.
		this.sourceOfLastPurchase = sourceOfPurchase;
		StoreInventory.BuyItem(item.productId);
	}
	
#region EVENTS FROM SOOMLA STORE

	private void onSoomlaMarketPurchase (PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
	{
		Debug.Log("SoomlaStoreManager::OnMarketPurchase! item: " + pvi.ItemId);
		var iapItem = IAPItemFactory.ById(pvi.ItemId);
		if(iapItem != null)
		{
			ApiRequest request = null;

			this._lastPurchaseResult = PurchasedIAPResult.Create(iapItem, extra);
			this._lastPurchaseResult.purchaseSource = this.sourceOfLastPurchase;
			
			// Validation is on by default; the player id and the serialized extra data go to
			// "validate_payment_android". When validation is off, the award happens straight away.
			if(GameConstants.Instance.GetBool("validatePurchaseReceipts", true))
			{
				request = new ApiRequest("validate_payment_android");
					request.AddField("id", App.Instance.PlayerId);
					request.AddField("extra_data", JsonHelper.Serialize(extra));
			}

			if(request != null)
			{
				request.callback = onServerSideValidationResult;
				request.Send();
			} else {
				onIapValidated();
			}
		} else {
			Debug.LogError ("Unable to find IAP that was purchased?  id: " + pvi.ItemId);
			EventDispatcher.TriggerIapPurchaseFailed("unable to find item id: " + pvi.ItemId);
		}
	}

	private void onServerSideValidationResult(ApiResponse response)
	{
		// On failure nothing is awarded, and the stored result stays unvalidated.
		if(!response.success)
		{
			Debug.LogError("Error validating IAP!");
			EventDispatcher.TriggerIapPurchaseFailed("validation failed");
			return;
		}

		onIapValidated();
	}

	private void onIapValidated()
	{
		// Guards against validation arriving with no stored purchase.
		if(this._lastPurchaseResult == null) {
			Debug.LogError("onIapValidated trigged, but purchase result is null?");
			return;
		}

		this._lastPurchaseResult.validated = true;

		var iapItem = this._lastPurchaseResult.iapItem;
		iapItem.Award();

		//if requested, play the animation for this award of gems
		if(iapItem.gemRewardAfterSale > 0 && this.ShowGemAnimationAfterPurchase)
		{
			GemsPurchasedAnimation.ShowAnimation(iapItem.gemRewardAfterSale, 35);
		}

		//increment the all-time gem purchase count (and effectively cash spent)
		GameDataManager.Instance.Data.TotalPurchaseCount++;
		// Spending adds the base price, while the gems awarded include any sale multiplier.
		GameDataManager.Instance.Data.TotalMoneySpent += iapItem.price;

		EventDispatcher.TriggerIapPurchased(iapItem);
		PlayerTrackingManager.Instance.LogPurchase(this._lastPurchaseResult);
	}

	private void onMarketPurchaseStarted (PurchasableVirtualItem pvi)
	{
		IAPOverlayDialog.Show();
		// If billing is already known to be unsupported, the started purchase becomes a failure
		// with error code 0.
		if(IsBillingSupported.HasValue && !IsBillingSupported.Value)
		{
			onUnexpectedStoreError(0);
		}
	}

	private void onMarketPurchaseCanceled (PurchasableVirtualItem pvi)
	{
		Debug.Log ("purchase canceled!  item: " + pvi.ItemId);
		// A cancel is reported as error code 0, so listeners receive the failure message "error
		// code: 0".
		onUnexpectedStoreError(0);
	}

	private void onUnexpectedStoreError (int errorCode)
	{
		// Codes 0 to 3 only change the log text; every code fires the failure event.
		switch(errorCode)
		{
		case 0:
		case 1:
		case 2:
		case 3:
			Debug.LogError ("Purchase failed!  error: " + errorCode);
			break;
		default:
			Debug.LogError("Unknown error code from store: " + errorCode);
			break;
		}
		
		EventDispatcher.TriggerIapPurchaseFailed("error code: " + errorCode);
	}
	
	private void onBillingSupported ()
	{
		Debug.Log ("Billing IS supported");
		IsBillingSupported = true;
	}

	private void onBillingNotSupported ()
	{
		Debug.LogWarning("Billing NOT supported");
		this.IsBillingSupported = false;
	}	
#endregion
}
