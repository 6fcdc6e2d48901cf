/*
 * Store panel that rebuilds its scrolling list of banners and purchase items from current data.
 * Refresh removes previously added rows, then adds gem rewards and platform IAP items. Free offers
 * go first when no sale runs; when one runs, the sale banner goes on top and the free offers last.
 * Update calls Refresh whenever the sale state flips, and the first time the panel is shown the
 * list scrolls to the top.
 */
using UnityEngine;
using UnityEngine.UI;

using Core.Model;
using Core.IAP;

public class StorePanel : MonoBehaviour
{
	public static StorePanel Instance;
	
	public HittableUI GemPurchasedTarget;
	public NextPurchaseSaleBanner NextPurchaseSaleBannerPrefab;
	public LikeUsOnFacebookBanner LikeUsOnFacebookBannerPrefab;
	public FollowUsOnTwitterBanner FollowOnTwitterBannerPrefab;
	public OfferWallBanner OfferWallBannerPrefab;
	public PurchaseListItem PurchaseListItemPrefab;
	public VerticalLayoutGroupVariableRowHeight contentLayout;

	private bool hasBeenShown;
	private Transform contentRootTransform;
	
	void Awake()
	{
		Instance = this;
		GetComponent<Canvas>().worldCamera = TaggedObjects.UICamera;
		contentRootTransform = contentLayout.transform;
	}
	
	void Start()
	{
		Refresh();
	}
	
	private void scrollToTop()
	{
		// normalizedPosition (0, 1) is the top-left of the scroll area.
		GetComponentInChildren<ScrollRect>().normalizedPosition = new Vector2(0, 1);
	}
	
	void OnPanelShow()
	{
		if (!hasBeenShown)
		{
			scrollToTop();
		}
		
		hasBeenShown = true;
	}
	
	/// <summary>
	/// This starts false; Start builds the first list, and after that only a change in sale state
	/// triggers a rebuild.
	/// </summary>
	private bool _saleActiveLastFrame;
	void Update()
	{
		var saleActive = NextPurchaseSaleManager.IsActive;
		if (_saleActiveLastFrame != saleActive)
		{
			Refresh();
		}
		_saleActiveLastFrame = saleActive;
	}
	
	public void Refresh()
	{
		var data = GameDataManager.Instance.Data;
		
		Rendering.DestroyChildren<NextPurchaseSaleBanner>(contentRootTransform);
		Rendering.DestroyChildren<LikeUsOnFacebookBanner>(contentRootTransform);
		Rendering.DestroyChildren<FollowUsOnTwitterBanner>(contentRootTransform);
		Rendering.DestroyChildren<PurchaseListItem>(contentRootTransform);
		Rendering.DestroyChildren<OfferWallBanner>(contentRootTransform);
		bool needsTransitionToOffers = false;
		
		if (NextPurchaseSaleManager.IsActive)
		{
			PrefabHelper.AddChild(NextPurchaseSaleBannerPrefab, contentRootTransform);
			needsTransitionToOffers = true;
		}
		else
		{
			_addFreeOffers();
		}
		
		var gemRewards = GemRewardsConfigPrefab.Instance.Rewards;
		foreach (var reward in gemRewards)
		{
			bool add = true;
			if (reward.rewardType == "incomeMultiplier")
			{
				// Income and damage multiplier rewards are listed only until one of that kind has
				// been bought.
				add = data.NumIncomeMultipliersPurchased == 0;
			}
			else if (reward.rewardType == "damageMultiplier")
			{
				add = data.NumDamageMultipliersPurchased == 0;
			}
			
			if (add)
			{
				_addPurchaseItemUI(PurchaseItemInfoFactory.FromGemReward(reward));
			}
		}
		
		var items = IAPItemFactory.AllItemsByPlatform;
		foreach (var item in items)
		{
			_addPurchaseItemUI(PurchaseItemInfoFactory.FromIAPItem(item));
		}
		
		if (needsTransitionToOffers)
		{
			_addFreeOffers();
		}
		
		// Called once, after all rows are added, so the layout covers the new set of rows.
		contentLayout.Refresh();
	}
	
	private void _addFreeOffers()
	{
		var data = GameDataManager.Instance.Data;
		if (!data.HasLikedOnFb)
		{
			PrefabHelper.AddChild(LikeUsOnFacebookBannerPrefab, contentRootTransform);
		}
		
		if (!data.HasFollowedOnTwitter)
		{
			PrefabHelper.AddChild(FollowOnTwitterBannerPrefab, contentRootTransform);
		}
		
		PrefabHelper.AddChild(OfferWallBannerPrefab, contentRootTransform);
	}
	
	private void _addPurchaseItemUI(PurchaseItemInfo itemInfo)
	{
		var item = PrefabHelper.AddChild(PurchaseListItemPrefab, contentRootTransform);
		item.itemInfo = itemInfo;
		item.Refresh();
	}
	
}
