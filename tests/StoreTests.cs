/*
 * Checks the store panel, purchases made with gems and with money, free gem offers, rewarded ads
 * and the timed profit boost, all driven through the GameTest harness. Buy finds a purchase row by
 * item id and clicks it; Rows reads the store's active rows in order, so tests can assert on
 * ordering and on rows disappearing. FinishTutorial saves the completed tutorial and relaunches,
 * which turns on the next-purchase sale that several tests rely on. Output and Errors capture
 * standard output and standard error separately.
 */
using System;
using System.IO;
using System.Linq;
using Core.IAP;
using Core.Model;
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest {

	[Fact]
	public void TheStoreListsTheFreeOffersGemRewardsAndGemPacksAndLeadsWithTheSaleWhileItIsOn() {
		Send("StorePanelButton", "OnClick");
		Wait(1);

		Assert.True(PanelManager.Instance.IsPanelActive("StorePanel"));
		var rewardsAndPacks = GemRewardsConfigPrefab.Instance.Rewards.Select(r => r.id).Concat(IAPItemFactory.AllItemsByPlatform.Select(i => i.productId));
		var offers = new[] { "LikeUsOnFacebookBanner", "FollowUsOnTwitterBanner", "OfferWallBanner" };
		// Before the tutorial is finished, the free offer banners come first, then gem rewards,
		// then gem packs.
		Assert.Equal(offers.Concat(rewardsAndPacks), Rows());
		var screen = Screen();
		Assert.Contains("PurchaseListItemPrefab(Clone)/titleLabel: 1 hour of profit", screen);
		Assert.Contains("PurchaseListItemPrefab(Clone)/buttonToggle/GemsButton/gemsBuyLabel: 10", screen);
		Assert.Contains("PurchaseListItemPrefab(Clone)/titleLabel: Pile of Gems", screen);

		FinishTutorial();
		Send("StorePanelButton", "OnClick");
		Wait(1);
		Assert.True(NextPurchaseSaleManager.IsActive);
		// Once the sale is on, its banner leads, and the free offers move after rewards and packs.
		Assert.Equal(new[] { "NextPurchaseSaleBanner" }.Concat(rewardsAndPacks).Concat(offers), Rows());
		screen = Screen();
		Assert.Contains("NextPurchaseSaleBannerPrefab(Clone)/multiplierLabel: x2", screen);
		// The sale doubles the pack, so a pack of 100 shows 200.
		Assert.Contains("saleOverlay/originalRewardLabel: 100 ", screen);
		Assert.Contains("saleOverlay/saleRewardLabel: 200 ", screen);
	}

	[Fact]
	public void GemRewardsBuyCashAmmoAndMultipliersWithGemsAndTooFewGemsOfferThePackThatCoversThem() {
		Send("StorePanelButton", "OnClick");
		// Without enough gems, buying opens a dialog naming the 250 needed and a 550 pack, and
		// grants nothing.
		Buy("income_x2");
		Wait(1);
		var dialog = UnityEngine.Object.FindObjectOfType<NeedMoreGemsDialog>();
		Assert.Equal("250", dialog.gemsNeededLabel.text);
		Assert.Equal("550", dialog.packGemsLabel.text);
		Assert.Equal(0, Data.NumIncomeMultipliersPurchased);
		dialog.Hide();

		// With 1000 gems, the costs follow from the balances: cash_60 costs 10, ammo_refill 50,
		// income_x2 and damage_x2 250 each, leaving 440.
		Data.IncrementGems(1000, true);
		double cash = Data.CashBalance;
		double cashReward = GemRewardFactory.ById("cash_60").CashReward;
		Buy("cash_60");
		Assert.Equal(cash + cashReward, Data.CashBalance, 6);
		Assert.Equal(990, Data.GemsBalance);

		Data.FightSaveData.DecrementStamina(Data.FightSaveData.StaminaBalance);
		Buy("ammo_refill");
		Assert.Equal(FightDataManager.Instance.maxStamina, Data.FightSaveData.StaminaBalance);

		var lemonade = BusinessFactory.ById("business1");
		double revenue = lemonade.revenue;
		Buy("income_x2");
		Buy("damage_x2");
		Wait(1);
		Assert.Equal(1, Data.NumIncomeMultipliersPurchased);
		Assert.Equal(1, Data.NumDamageMultipliersPurchased);
		// The income multiplier doubles business1's revenue; its row and its label then leave the
		// store.
		Assert.Equal(2 * revenue, lemonade.revenue, 6);
		Assert.Equal(1000 - 10 - 50 - 250 - 250, Data.GemsBalance);
		Assert.DoesNotContain("income_x2", Rows());
		Assert.DoesNotContain("2x income", Screen());
	}

	[Fact]
	public void AGemPackTheBillingServiceDoesNotChargeFailsAndGivesNoGems() {
		Send("StorePanelButton", "OnClick");
		// Without a market success flag, the purchase fails and its error line goes to standard
		// error.
		var errors = Errors(() => {
			Buy("gems_100");
			Wait(1);
		});

		Assert.Contains("Error: Purchase failed!  error: 0", errors);
		Assert.Equal("Error", IAPOverlayDialog.Instance.toggle.activeContentName);
		// Tapping the blocker closes the error overlay; no gems or purchase count are recorded.
		Send("DialogScreenBlock", "OnPointerClick");
		Assert.True(IAPOverlayDialog.Instance == null);
		Assert.Equal(0, Data.PaidGemsBalance);
		Assert.Equal(0, Data.TotalPurchaseCount);
	}

	[Fact]
	public void APaidGemPackIsCheckedAwardedDoubledDuringTheSaleWhichThenEnds() {
		FinishTutorial();
		Send("StorePanelButton", "OnClick");
		Assert.True(NextPurchaseSaleManager.IsActive);

		// Only with this flag does the next market purchase succeed.
		StoreInventory.TestNextMarketPurchaseSucceeds = true;
		var output = Output(() => {
			Buy("gems_100");
			Wait(1);
		});

		// The 100-gem pack gives 200 because the sale doubles it, and buying ends the sale and
		// removes its banner.
		Assert.Equal(200, Data.PaidGemsBalance);
		Assert.Equal(1, Data.TotalPurchaseCount);
		Assert.Equal(0.99, Data.TotalMoneySpent, 4);
		Assert.True(IAPOverlayDialog.Instance == null);
		Assert.Contains("AppsFlyer.trackRichEvent af_purchase", output);
		Assert.False(NextPurchaseSaleManager.IsActive);
		Assert.DoesNotContain("NextPurchaseSaleBanner", Rows());
	}

	[Fact]
	public void LikingAndFollowingGiveTheirGemsOnceOnReturnAndTheOfferWallOpens() {
		Send("StorePanelButton", "OnClick");
		Send("LikeUsOnFacebookBannerPrefab(Clone)", "OnButtonClick");
		// Each pause and resume stands in for coming back from the external page, which is when
		// the gems are credited.
		Program.Command("pause");
		Program.Command("resume");
		Send("FollowOnTwitterBannerPrefab(Clone)", "OnButtonClick");
		Program.Command("pause");
		Program.Command("resume");
		// An extra return grants nothing more: the total stays 20.
		Program.Command("pause");
		Program.Command("resume");
		Wait(1);

		Assert.Equal(20, Data.FreeGemsBalance);
		Assert.True(Data.HasLikedOnFb);
		Assert.True(Data.HasFollowedOnTwitter);
		// Once liked and followed, those banners are gone and only the offer wall banner remains.
		Assert.Equal(new[] { "OfferWallBanner" }, Rows().Where(r => r.EndsWith("Banner")));
		Assert.Contains("the offer wall would open", Output(() => Send("OfferWallBannerPrefab(Clone)", "OnButtonClick")));
	}

	[Fact]
	public void WatchingAnAdGrantsItsRewardOnceAndCountsIt() {
		Data.CycleNumber = 1;
		// A cash-in makes the gems ad available; after it is watched, the offer stays unavailable
		// until the interval waited for at the end.
		Assert.True(WatchAdForGemsDialog.IsAvailable);
		WatchAdForGemsDialog.Show();
		Assert.Contains("promptDescriptionLabel: Watch a video to get 5 gems", Screen());
		Watch("WatchAdForGems");
		Assert.Equal(GameConstants.Instance.GetInt("gemRewardPerAdView", 5), Data.FreeGemsBalance);
		Assert.False(WatchAdForGemsDialog.IsAvailable);

		Data.FightSaveData.DecrementStamina(Data.FightSaveData.StaminaBalance);
		WatchAdForAmmoDialog.Show();
		Watch("WatchAdForAmmo");
		Assert.Equal(FightDataManager.Instance.maxStamina, Data.FightSaveData.StaminaBalance);

		double cash = Data.CashBalance;
		WatchAdForCashDialog.Show();
		Watch("WatchAdForCash");
		Assert.Equal(cash + GameConstants.Instance.GetFloat("minimumCashDropFromRandom", 1000f), Data.CashBalance, 6);

		cash = Data.CashBalance;
		// The 2x idle dialog credits the cash and ammo it is given, here 5000 and 7, so stamina
		// may rise past its maximum.
		WatchAdFor2xIdleDialog.Show(5000, 7, 3600);
		Watch("WatchAdFor2xIdle");
		Assert.Equal(cash + 5000, Data.CashBalance, 6);
		Assert.Equal(FightDataManager.Instance.maxStamina + 7, Data.FightSaveData.StaminaBalance);

		// Four ads were watched, one per dialog above.
		Assert.Equal(4, Data.TotalAdsViewed);
		Assert.Null(DialogManager.Instance.LastActiveDialog);
		Wait(GameConstants.Instance.GetFloat("watchAdForGemsTimeBetweenOffers", 120));
		Assert.True(WatchAdForGemsDialog.IsAvailable);
	}

	[Fact]
	public void TheProfitAdDoublesProfitForItsDurationAndCreditsTheBoostMissedWhileAway() {
		var lemonade = BusinessFactory.ById("business1");
		Data.IncrementCash(100);
		lemonade.Purchase();
		double perSecond = IdleIncomeManager.Instance.ProfitPerSecond;

		Send("WatchAdForProfitUI", "OnClick");
		Wait(1);
		Assert.True(WatchAdForProfitManager.Instance.IsBoostActive);
		Assert.Equal(2 * perSecond, IdleIncomeManager.Instance.ProfitPerSecond, 6);

		// Away for the boost's duration and half an hour more: the automated business earns the
		// unboosted income, and the manager credits the boost the player did not see.
		double duration = WatchAdForProfitManager.Instance.ProfitBonusDuration;
		double cash = Data.CashBalance;
		Program.Command("pause");
		Wait((float)duration + 1800);
		Program.Command("resume");
		Assert.False(WatchAdForProfitManager.Instance.IsBoostActive);
		Assert.Equal(perSecond, IdleIncomeManager.Instance.ProfitPerSecond, 6);
		// The extra cash beyond unboosted income must be one boost's worth, minus up to five
		// seconds already played: with a duration of 300 and 2 per second, between 590 and 600.
		Assert.InRange(Data.CashBalance - cash - perSecond * (duration + 1800), perSecond * (duration - 5), perSecond * duration);
	}

	void FinishTutorial() {
		// Saving the flag, quitting and relaunching is what turns on the sale.
		Data.HasCompletedTutorial = true;
		Program.Quit();
		Launch();
		Wait(1);
	}

	static void Buy(string id) {
		var rows = UnityEngine.Object.FindObjectsOfType<PurchaseListItem>().ToList();
		// The row's position in the FindObjectsOfType list, made one-based, becomes the #n suffix
		// for Send; an absent id gives #0.
		Send("PurchaseListItem#" + (rows.FindIndex(r => r.itemInfo.id == id) + 1), "OnBuyClick");
	}

	static void Watch(string dialog) {
		Send(dialog, "OnWatchAdButtonClicked");
		Wait(1);
	}

	/// <summary>The store's rows in order: a purchase row by its item id, a banner by its type.</summary>
	static string[] Rows() {
		// Only active children of the content layout count, in sibling order; a row without a
		// PurchaseListItem is named by the type of its first MonoBehaviour.
		return StorePanel.Instance.contentLayout.transform.Cast<Transform>()
			.Where(t => t.gameObject.activeSelf)
			.Select(t => t.GetComponent<PurchaseListItem>() ? t.GetComponent<PurchaseListItem>().itemInfo.id : t.gameObject.GetComponents<MonoBehaviour>().First().GetType().Name).ToArray();
	}

	/// <summary>
	/// Captures only standard output, so error lines do not reach the string.
	/// </summary>
	static string Output(Action action) {
		var output = new StringWriter();
		var stdout = Console.Out;
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(stdout);
		}
		return output.ToString();
	}

	/// <summary>
	/// Captures only standard error, so normal output is left out of the result.
	/// </summary>
	static string Errors(Action action) {
		var errors = new StringWriter();
		var stderr = Console.Error;
		Console.SetError(errors);
		try {
			action();
		} finally {
			Console.SetError(stderr);
		}
		return errors.ToString();
	}
}
