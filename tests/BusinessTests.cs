/*
 * Buys businesses, levels and upgrades through the list rows' click handlers and checks cash,
 * levels, revenue, the on-screen text and the city buildings that grow with them. Business1's next
 * level from level n costs 25 × 1.07^n, which LevelsCost adds up so that a test can fund an exact
 * number of levels and assert the change left over. Rows, upgrades and buildings are looked up by
 * id with Single, so each id must match exactly one object. Waits move game time on for the
 * collect timers, the building's growth and the badge refresh.
 */
using System;
using System.Linq;
using Core.Model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Businesses, their upgrades and the city's buildings. The list's rows are in config order:
/// BusinessListItem#1 is the tap business, #2 "business1" (Lemonade Stand: $25, x1.07 a level, $2 every 2 s).
/// </summary>
public class BusinessTests : GameTest {

	[Fact]
	public void BuyingABusinessSpendsItsCostAndOwnsItAtLevelOneWithItsBuildingInTheCity() {
		var lemonade = BusinessFactory.ById("business1");
		Assert.Empty(Floors("business1"));
		Data.IncrementCash(100);

		Send("BusinessListItem#2", "OnBuyButtonClicked");

		// $100 less the $25 price leaves $75.
		Assert.Equal(75, Data.CashBalance, 6);
		Assert.True(lemonade.data.isPurchased);
		Assert.Equal(1, lemonade.upgradeLevel);
		// Once the business is owned, its row's buy button is hidden.
		Assert.False(UnityEngine.Object.FindObjectsOfType<BusinessListItem>().Single(i => i.businessId == "business1").buyButton.gameObject.activeInHierarchy);
		Assert.Single(Floors("business1"));
		Assert.NotNull(Building("business1").baseRectT);
		// One floor makes a 300-tall building; the levelling test shows that a second floor brings
		// it to 400.
		Assert.Equal(300f, Building("business1").GetComponent<RectTransform>().rect.height);
	}

	[Fact]
	public void BuyingABusinessWithTooLittleCashIsRefused() {
		Data.IncrementCash(20);

		Send("BusinessListItem#2", "OnBuyButtonClicked");

		// A refused purchase leaves the cash as it was and shows Need More Money instead.
		Assert.Equal(20, Data.CashBalance, 6);
		Assert.False(BusinessFactory.ById("business1").data.isPurchased);
		Assert.Contains("label: Need More Money", Screen());
		Assert.Empty(Floors("business1"));
	}

	[Fact]
	public void LevellingUpBuysTheSelectedLevelsForTheirSummedCostAndTheBuildingGrows() {
		var lemonade = BusinessFactory.ById("business1");
		Data.IncrementCash(25);
		Send("BusinessListItem#2", "OnBuyButtonClicked");

		// Ten levels from level 1 cost 25 × (1.07 + 1.07² + … + 1.07¹⁰), about $369.59; the extra
		// $1 is the change that is asserted.
		Data.IncrementCash(LevelsCost(1, 10) + 1);
		Send("BuyOptionSelect", "On10xClicked");
		Send("BusinessListItem#2", "OnUpgradeClicked");
		Assert.Equal(11, lemonade.upgradeLevel);
		Assert.Equal(1, Data.CashBalance, 6);
		// The level-10 bonus, the 200% speed boost, halves the stand's 2-second timer to 1 second.
		Assert.Equal(1, lemonade.duration, 6);
		Assert.Contains("BusinessUpgradeMessageLabel: 200% Speed boost", Screen());

		// Cash is LevelsCost(11, 3) plus 0.5, so Max buys three levels (11 to 14) and stops, as
		// the fourth, 25 × 1.07¹⁴ ≈ $64.5, is out of reach.
		Data.IncrementCash(LevelsCost(11, 3) - 0.5);
		Send("BuyOptionSelect", "OnMaxClicked");
		Send("BusinessListItem#2", "OnUpgradeClicked");
		Assert.Equal(14, lemonade.upgradeLevel);
		Assert.Equal(0.5, Data.CashBalance, 6);

		// After a second of game time the building has a second floor and has grown from 300 to
		// 400.
		Wait(1);
		Assert.Equal(2, Floors("business1").Length);
		Assert.Equal(400f, Building("business1").GetComponent<RectTransform>().rect.height);
	}

	[Fact]
	public void OwnedBusinessesAreCollectedIntoCashWhenTheirTimerCompletesAndATapEarnsTheTapRevenue() {
		var lemonade = BusinessFactory.ById("business1");
		Data.IncrementCash(25);
		Send("BusinessListItem#2", "OnBuyButtonClicked");
		// At 1.9 s the 2-second timer has not completed; by 2.1 s it has paid its $2 once.
		Wait(1.9f);
		Assert.Equal(0, Data.CashBalance, 6);
		Wait(0.2f);
		Assert.Equal(2, lemonade.revenue, 6);
		Assert.Equal(2, Data.CashBalance, 6);
		Assert.Equal(2, Data.BusinessIncomeThisCycle, 6);

		// The shot is tried after a relaunch with the tutorial done, and the cash before it is
		// read after that relaunch.
		FinishTutorial();
		double before = Data.CashBalance;
		// a shot earns the tap revenue times the attack's spread (0.8 to 1.2, twice on a critical hit) and the bullet cash skill
		double tapRevenue = BusinessFactory.TapBusiness.revenue * (1 + SkillFactory.BySkillType(SkillTypes.CashFromBullets).CurrentValueIncrease);
		Send("TouchFiringManager", "OnPointerDown");
		// With tap revenue r, the gain lies between 0.8r, the low end of the spread, and 2.4r, the
		// high end doubled by a critical hit.
		Assert.InRange(Data.CashBalance - before, tapRevenue * 0.8, tapRevenue * 1.2 * 2);
	}

	[Fact]
	public void BuyingAnUpgradeSpendsItsCostAndRaisesItsBusinessRevenue() {
		var lemonade = BusinessFactory.ById("business1");
		// $25 for the stand plus $1000 for its first upgrade, so cash ends at exactly 0.
		Data.IncrementCash(1025);
		Send("BusinessListItem#2", "OnBuyButtonClicked");

		UpgradeRow("up_b1_1").OnBuyButtonClicked();
		// One frame runs before the screen and the upgrade rows are checked.
		Engine.RunFrame();

		Assert.Equal(0, Data.CashBalance, 6);
		// The x3 upgrade turns the stand's $2 collect into $6, and its row leaves the list once
		// bought.
		Assert.Equal(6, lemonade.revenue, 6);
		Assert.Contains("Lemonade Stand x3", Screen());
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<BusinessUpgradeListItem>(), r => r.upgrade.id == "up_b1_1");
	}

	[Fact]
	public void StaminaUpgradesGiveAmmoRaiseTheMaximumAndSpeedTheRefill() {
		var fight = FightDataManager.Instance;
		// Funds the three stamina upgrades exactly, as cash ends at 0.
		Data.IncrementCash(100 + 2500 + 5000);

		UpgradeRow("up_ammo_1").OnBuyButtonClicked();
		// Ammo goes from the starting 60 to 80; raising the maximum to 70 also adds 10 to the
		// balance, giving 90.
		Assert.Equal(80, Data.FightSaveData.StaminaBalance, 6);
		UpgradeRow("up_ammo_max_1").OnBuyButtonClicked();
		Assert.Equal(70, fight.maxStamina);
		Assert.Equal(90, Data.FightSaveData.StaminaBalance, 6);
		UpgradeRow("up_ammo_speed_1").OnBuyButtonClicked();
		Assert.Equal(22, fight.rechargeInterval);
		Assert.Equal(0, Data.CashBalance, 6);
	}

	[Fact]
	public void BuyAllUpgradesBuysInOrderUntilOneCannotBeAfforded() {
		// Pays three upgrades in list order, with $10 left over, too little for up_ammo_max_1,
		// where the buying stops.
		Data.IncrementCash(100 + 500 + 1000 + 10);
		var buyAll = UnityEngine.Object.FindObjectOfType<BuyAllUpgradesButton>();
		// The button is read after 0.1 s of game time, so it has caught up with the new cash.
		Wait(0.1f);
		Assert.True(buyAll.button.interactable);

		Send("BuyAllUpgradesButton", "OnButtonClick");

		Assert.True(Upgrade("up_tap_1").isPurchased);
		Assert.True(Upgrade("up_b1_1").isPurchased);
		Assert.False(Upgrade("up_ammo_max_1").isPurchased);
		Assert.Equal(10, Data.CashBalance, 6);
		Assert.Equal(3, BusinessFactory.TapBusiness.revenue, 6);
		Assert.Contains("Purchased 3 upgrades!", Screen());
		Assert.False(buyAll.button.interactable);
	}

	[Fact]
	public void BuyAllBusinessesShowsFromTheBuyAllCycleAndBuysWhatTheCashCovers() {
		var button = UnityEngine.Object.FindObjectOfType<BusinessesPanel>().buyAllButton;
		Assert.False(button.activeSelf);
		// Cycle 5 is the first where the button shows; 0.1 s passes before it is checked again.
		Data.CycleNumber = 5;
		Wait(0.1f);
		Assert.True(button.activeSelf);
		// 5 × 1.07 for the tap business's next level, $25 and $300 for the first two businesses,
		// and $1 left over, which is not enough for business3.
		Data.IncrementCash(5 * 1.07 + 25 + 300 + 1);

		Send("BuyAllBusinessesButton", "OnButtonClick");

		Assert.Equal(2, BusinessFactory.TapBusiness.upgradeLevel);
		Assert.Equal(1, BusinessFactory.ById("business1").upgradeLevel);
		Assert.Equal(1, BusinessFactory.ById("business2").upgradeLevel);
		Assert.False(BusinessFactory.ById("business3").data.isPurchased);
		Assert.Equal(1, Data.CashBalance, 6);
		Assert.Single(Floors("business2"));
	}

	[Fact]
	public void ClickingABusinessShowsItsInfoAndTheBadgeCountsWhatCanBeAfforded() {
		var badge = UnityEngine.Object.FindObjectOfType<BusinessNavAlertBadge>();
		Wait(0.5f);
		// With no cash nothing is affordable, so the badge shows no number.
		Assert.False(badge.valueLabel.enabled);
		Data.IncrementCash(25);
		Send("BusinessListItem#2", "OnBuyButtonClicked");
		Data.IncrementCash(30);
		Wait(0.5f);
		// The $30 left after buying the stand covers two purchases, so the badge reads 2.
		Assert.Equal("2", badge.valueLabel.text);
		Assert.True(badge.badgeBackground.enabled);

		Send("BusinessListItem#2", "OnBusinessClicked");

		var tooltip = UnityEngine.Object.FindObjectOfType<BusinessInfoTooltip>();
		Assert.Equal("Lemonade Stand", tooltip.titleLabel.text);
		Assert.Contains(">1<", tooltip.levelLabel.text);
		// The pattern allows any number of spaces between the amount and the slash.
		Assert.Matches(@"\$2 +/ collect", tooltip.earnsDescriptionLabel.text);
		Assert.Equal("200% Speed boost at level 10", tooltip.nextBonusDescriptionLabel.text);
	}

	/// <summary>What levels from, from+1, ... (count of them) cost for business1.</summary>
	static double LevelsCost(int from, int count) {
		// For example, LevelsCost(1, 2) = 25 × 1.07 + 25 × 1.07² = 26.75 + 28.6225 = 55.3725.
		return Enumerable.Range(from, count).Sum(n => 25 * Math.Pow(1.07, n));
	}

	/// <summary>The player finished the tutorial and opens the app again.</summary>
	void FinishTutorial() {
		Data.HasCompletedTutorial = true;
		// Saved first, so that the relaunch starts from a save with the tutorial done.
		Data.Save();
		Launch();
	}

	static BusinessUpgrade Upgrade(string upgradeId) {
		return BusinessUpgradeFactory.AllUpgrades.Single(u => u.id == upgradeId);
	}

	static BusinessUpgradeListItem UpgradeRow(string upgradeId) {
		return UnityEngine.Object.FindObjectsOfType<BusinessUpgradeListItem>().Single(r => r.upgrade.id == upgradeId);
	}

	static CityBuilding Building(string businessId) {
		return UnityEngine.Object.FindObjectsOfType<CityBuilding>().Single(b => b.businessId == businessId);
	}

	static CityBuildingFloor[] Floors(string businessId) {
		// Inactive floors are counted too, so the counts include floors that are built but hidden.
		return Building(businessId).GetComponentsInChildren<CityBuildingFloor>(true);
	}
}
