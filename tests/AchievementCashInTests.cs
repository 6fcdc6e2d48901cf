/*
 * Drives achievements and cashing in through the game's own click handlers, sent by name with Send
 * or called on rows found in the scene, and moves game time on with Wait before reading the save,
 * the UI labels and the text on Screen(). Cash comes straight from Data.IncrementCash, so each
 * test reaches a goal in one step and the asserted numbers follow from the configured goals and
 * rewards. Cashing in is always the HUD button, then the dialog's level-up button, then three
 * seconds for the animation, which CashIn bundles for the later tests.
 */
using System;
using System.IO;
using System.Linq;
using Core.Model;
using UnityEngine;
using Xunit;

/// <summary>
/// Achievements (Tycoon, "net_worth": $1M net worth, then $10M; 5 gems a level) and cashing in
/// (the first level up needs $1M net worth and multiplies profit by 3).
/// </summary>
public class AchievementCashInTests : GameTest {

	/// <summary>
	/// Single throws unless exactly one row carries the id, so a missing or repeated achievement
	/// fails the test here, not at a later assert.
	/// </summary>
	static AchievementListItemUI Row(string id) {
		return UnityEngine.Object.FindObjectsOfType<AchievementListItemUI>().Single(r => r.achievement.id == id);
	}

	[Fact]
	public void ReachingAGoalAnnouncesItAndClaimingItPaysGemsAndMovesToTheNextGoal() {
		Data.IncrementCash(1e6);
		// A second of game time passes before the banner and the badge are read; the badge counts
		// the one level ready to claim.
		Wait(1);
		Assert.Contains("Achievement Unlocked!", Screen());
		// The goal is written with two decimals and a letter suffix, so $1,000,000 reads as $1.00
		// M.
		Assert.Contains("Reach $1.00 M net worth", Screen());
		Assert.Equal("1", UnityEngine.Object.FindObjectOfType<AchievementsButton>().badgeLabel.text);

		Send("AchievementsButton", "ShowAchievementsDialog");
		var tycoon = Row("net_worth");
		Assert.True(tycoon.collectButton.interactable);
		// The handler is called directly on the row, not through a message to a named object.
		tycoon.OnCollectClick();
		Wait(2);

		Assert.Equal(5, Data.GemsBalance);
		// One claim moves collectedLevel from 1 to 2, so the row shows level 2 and the $10M goal,
		// and the badge hides with nothing left to claim.
		Assert.Equal(2, Data.AchievementSaveData["net_worth"].collectedLevel);
		Assert.Equal("Level 2", Row("net_worth").achievementLevelLabel.text);
		Assert.Equal("Reach $10.00 M net worth", Row("net_worth").descriptionLabel.text);
		Assert.False(UnityEngine.Object.FindObjectOfType<AchievementsButton>().badgeRoot.activeSelf);

		// The trucks goal is not reached: its button is off, and calling the handler anyway
		// changes neither the gems nor the level, so the handler refuses on its own.
		var trucks = Row("trucks");
		Assert.False(trucks.collectButton.interactable);
		trucks.OnCollectClick();
		Assert.Equal(5, Data.GemsBalance);
		Assert.Equal(1, Data.AchievementSaveData["trucks"].collectedLevel);
	}

	[Fact]
	public void ASecondLevelReachedBeforeTheFirstIsClaimedIsAnnouncedToo() {
		Data.IncrementCash(1e6);
		Wait(1);
		Assert.Contains("Achievement Unlocked!", Screen());
		// Three more seconds clear the first banner, so the banner seen after the next top-up can
		// only come from the second level.
		Wait(3);
		Assert.DoesNotContain("Achievement Unlocked!", Screen());

		// $9M more brings net worth to $10M, the second goal, while the first level is still
		// unclaimed.
		Data.IncrementCash(9e6);
		Wait(1);
		Assert.Contains("Achievement Unlocked!", Screen());
	}

	[Fact]
	public void TheSettingsGooglePlayButtonOpensTheAchievementsScreen() {
		// The button's only sign is a line on standard output, so Console.Out is swapped for a
		// StringWriter and put back in finally, even when a Send throws, so later tests don't keep
		// writing into it.
		var output = new StringWriter();
		var console = Console.Out;
		Console.SetOut(output);
		try {
			Send("SettingsButtonUI", "SettingsGearClicked");
			Send("GooglePlayGamesSettings", "OnButtonClicked");
		} finally {
			Console.SetOut(console);
		}
		Assert.Contains("would open the Google Play achievements UI", output.ToString());
	}

	[Fact]
	public void CashingInAtTheRequirementRaisesTheCycleResetsTheCityAppliesTheNewMultiplierAndKeepsGemsSkillsAndItems() {
		// $1025 pays the $25 stand and the $1000 upgrade exactly; both should be undone by the
		// cash-in.
		Data.IncrementCash(1025);
		Send("BusinessListItem#2", "OnBuyButtonClicked");
		UnityEngine.Object.FindObjectsOfType<BusinessUpgradeListItem>().Single(r => r.upgrade.id == "up_b1_1").OnBuyButtonClicked();
		// Gems, a skill level and an owned item are set before cashing in, to check that the reset
		// leaves them alone.
		Data.IncrementGems(7, true);
		Data.SkillsData.SkillLevels[SkillTypes.IncomeMultiplier] = 3;
		ItemSaveDataFactory.ById("pistol_barrel").quantityOwned = 2;
		Data.IncrementCash(1e6);
		// Read before the cash-in so that the x3 multiplier can be checked against it afterwards.
		double tapRevenue = BusinessFactory.TapBusiness.revenue;

		Send("CashInButtonUI", "OnButtonClick");
		Send("CashInDialog", "OnLevelUpClicked");
		// The animation object exists right after the click and is gone three seconds later.
		Assert.True(UnityEngine.Object.FindObjectOfType<CashInAnimation>());
		Wait(3);
		Assert.False(UnityEngine.Object.FindObjectOfType<CashInAnimation>());

		Assert.Equal(1, GameCycleManager.Instance.CycleNumber);
		Assert.Equal(0, Data.CashBalance);
		Assert.Equal(0, Data.NetWorth);
		Assert.False(BusinessFactory.ById("business1").data.isPurchased);
		Assert.Empty(BusinessUpgradeFactory.PurchasedByBusinessId("business1"));
		Assert.Equal(1, Data.CurrentBossNumber);
		Assert.Equal(3, GameCycleManager.Instance.ProfitMultiplier);
		// Compared to six decimal places, as the multiplied revenue is a double.
		Assert.Equal(3 * tapRevenue, BusinessFactory.TapBusiness.revenue, 6);
		Assert.Equal(7, Data.GemsBalance);
		Assert.Equal(3, Data.SkillsData.GetSkillLevel(SkillTypes.IncomeMultiplier));
		Assert.Equal(2, Data.ItemSaveData["pistol_barrel"].quantityOwned);
		// Progress toward the next level restarts at 0% with net worth back at zero.
		Assert.Contains("CashInButtonUI/progressLabel: 0%", Screen());
		// No review prompt after the first level-up; TheSecondLevelUpAsksOnceForAReview shows it
		// comes on the second.
		Assert.False(UnityEngine.Object.FindObjectOfType<PromptForReviewDialog>());
	}

	[Fact]
	public void CashingInPastTheLastConfiguredCycleKeepsTheMultiplierReached() {
		// The cycle is written straight into the save, and $1B is enough to clear its requirement,
		// as the cycle number reaching 11 proves.
		Data.CycleNumber = 10;
		Data.IncrementCash(1e9);
		CashIn();
		Assert.Equal(11, GameCycleManager.Instance.CycleNumber);
		// The ten configured x3 stay, and the lemonade stand's first collect pays 2 at that.
		Data.IncrementCash(25);
		Send("BusinessListItem#2", "OnBuyButtonClicked");
		// 2.1 s is just past the stand's 2-second timer, so it has paid exactly one collect.
		Wait(2.1f);
		Assert.Equal(2 * Math.Pow(3, 10), Data.CashBalance, 6);
	}

	[Fact]
	public void TheLevelUpDialogCountsTheTimeLeftAtTheBoostedRateWhenTheGoalComesBeforeTheBoostEnds() {
		Data.IncrementCash(25);
		Send("BusinessListItem#2", "OnBuyButtonClicked");
		// The boost is running before ProfitPerSecond is read below, so the shortfall is counted
		// at the boosted rate.
		Send("WatchAdForProfitUI", "OnClick");
		Wait(1);
		// An hour and 30 s at the boosted rate, well inside the ad boost's four hours.
		Data.IncrementCash(GameCycleManager.Instance.CycleNetWorthRequirement - Data.NetWorth - 3630 * IdleIncomeManager.Instance.ProfitPerSecond);

		Send("CashInButtonUI", "OnButtonClick");
		Wait(0.1f);
		// The shortfall is 3630 s, which is 1 h 0 min 30 s; the label leaves the zero minutes out
		// and reads 1h 30s.
		Assert.Contains("CashInDialog/timeLeftLabel: 1h 30s", Screen());
	}

	[Fact]
	public void LevellingUpBeforeTheRequirementIsRefusedAndOffersTheMissingCashForGems() {
		// $3000 short of $1M with 15 gems: the tooltip offers the missing cash for 10 gems,
		// leaving 5 once it is bought.
		Data.IncrementCash(1e6 - 3000);
		Data.IncrementGems(15, true);

		CashIn();
		Assert.Equal(0, GameCycleManager.Instance.CycleNumber);
		Assert.Contains("you need to level up for 10 gems?", Screen());

		Send("PurchaseCashTooltip", "OnPurchaseClick");
		Wait(3);
		// Buying the missing cash completes the level-up by itself, with no second click on the
		// dialog.
		Assert.Equal(1, GameCycleManager.Instance.CycleNumber);
		Assert.Equal(5, Data.GemsBalance);
		Assert.Equal(0, Data.NetWorth);
	}

	[Fact]
	public void TheSecondLevelUpAsksOnceForAReview() {
		// Net worth drops to zero after each cash-in, so the $2M added next must meet the second
		// goal on its own.
		Data.IncrementCash(1e6);
		CashIn();
		Data.IncrementCash(2e6);
		CashIn();
		Assert.Equal(2, GameCycleManager.Instance.CycleNumber);
		Assert.True(UnityEngine.Object.FindObjectOfType<PromptForReviewDialog>().isShowing);

		Send("PromptForReviewDialog", "OnNoThanksClicked");
		// $5M clears the third goal; after No thanks the prompt does not come back, and no active
		// dialog is found.
		Data.IncrementCash(5e6);
		CashIn();
		Assert.Equal(3, GameCycleManager.Instance.CycleNumber);
		Assert.False(UnityEngine.Object.FindObjectOfType<PromptForReviewDialog>());
	}

	/// <summary>The HUD's level-up button, then the dialog's level-up button.</summary>
	static void CashIn() {
		Send("CashInButtonUI", "OnButtonClick");
		Send("CashInDialog", "OnLevelUpClicked");
		// Three seconds cover the cash-in animation, which the first cash-in test shows is gone by
		// then.
		Wait(3);
	}
}
