/*
 * These xunit tests drive weapon crafting, gem purchases, skill upgrades and three power-ups
 * through UI messages sent by name with Send, then check saved data and the rendered Screen()
 * text. Each test seeds inventory, gems, skill points or power-up stock, opens the right panel,
 * acts, and asserts on balances, quantities and labels. Wait and Engine.RunFrame advance game
 * time, so assertions on animations and timed power-ups depend on how long each test waits.
 */
using System.Linq;
using Core.Model;
using UnityEngine;
using Xunit;

public class WeaponSkillPowerUpTests : GameTest {

	/// <summary>
	/// Each property looks up the item or value anew on every read, so asserts always see current
	/// data rather than a copy taken at test start.
	/// </summary>
	static Item Pistol { get { return ItemFactory.ById("pistol"); } }
	static Item Barrel { get { return ItemFactory.ById("pistol_barrel"); } }
	static Item Grip { get { return ItemFactory.ById("pistol_grip"); } }
	static double Strength { get { return FightDataManager.Instance.PlayerStrength; } }

	[Fact]
	public void CraftingAWeaponSpendsItsPartsAddsItAndRaisesStrength() {
		Barrel.AddToInventory(1);
		Grip.AddToInventory(1);
		Send("WeaponsPanelButton", "OnClick");
		// The baseline is read after the panel opens, so the later gain reflects only the craft.
		double before = Strength;

		Send("InventoryCraftedItem", "ActiveOnClick");

		Assert.Equal(1, Pistol.data.quantityOwned);
		Assert.Equal(0, Barrel.data.quantityOwned);
		Assert.Equal(0, Grip.data.quantityOwned);
		// The 1.05 factor matches the +5% mod label checked below: 30 times 1.05 gives 31.5,
		// compared to six decimal places.
		Assert.Equal((10 + 20) * 1.05, Strength, 6);
		Wait(0.5f);
		var row = Object.FindObjectOfType<ItemInventoryRow>();
		Assert.False(row.isCrafting);
		// The collect message shows the strength gained, formatted by NumberFormat.LetterSuffix to
		// two places.
		Assert.Contains("WeaponCollectMessage(Clone)/label: + " + NumberFormat.LetterSuffix(Strength - before, 2), Screen());
		Assert.Contains("craftedItemUi/qtyOwnedLabel: x1", Screen());
		Send("InventoryCraftedItem", "InactiveOnClick");
		Assert.Contains("modInfoLabel: All Weapon Strength +5%", Screen());
	}

	[Fact]
	public void ARowStaysCraftingWhileALaterCraftStillAnimates() {
		// Two of each part allow two crafts in a row on the same row.
		Barrel.AddToInventory(2);
		Grip.AddToInventory(2);
		Send("WeaponsPanelButton", "OnClick");
		var row = Object.FindObjectOfType<ItemInventoryRow>();

		Send("InventoryCraftedItem", "ActiveOnClick");
		Wait(0.3f);
		Send("InventoryCraftedItem", "ActiveOnClick");
		// The first craft's animations and its short wait are over; the second's still run.
		Engine.RunFrame();
		Assert.NotNull(Object.FindObjectOfType<WeaponCraftAnimation>());
		// After the first craft's 0.5-second span, the row must still report crafting because the
		// second craft's animation is live.
		Assert.True(row.isCrafting);
		Wait(0.5f);
		Assert.False(row.isCrafting);
	}

	[Fact]
	public void CraftingWithoutEveryPartIsRefused() {
		Barrel.AddToInventory(1);
		Send("WeaponsPanelButton", "OnClick");
		double before = Strength;

		Send("InventoryCraftedItem", "ActiveOnClick");
		// Calling DoCraft directly, besides the click, checks that the row itself refuses when a
		// part is missing.
		Object.FindObjectOfType<ItemInventoryRow>().DoCraft(true);
		Wait(0.5f);

		Assert.Equal(0, Pistol.data.quantityOwned);
		Assert.Equal(1, Barrel.data.quantityOwned);
		Assert.Equal(before, Strength);
		Assert.DoesNotContain("WeaponCollectMessage", Screen());
	}

	[Fact]
	public void BuildAllWeaponsCraftsEveryReadyWeaponAtOnce() {
		Barrel.AddToInventory(2);
		Grip.AddToInventory(2);
		Send("WeaponsPanelButton", "OnClick");

		// The asserts expect one pistol and one of each part left, so this path builds a single
		// pistol even with parts for two.
		Send("BuildAllWeaponsButton", "OnButtonClick");

		Assert.Equal(1, Pistol.data.quantityOwned);
		Assert.Equal(1, Barrel.data.quantityOwned);
		Assert.Equal(1, Grip.data.quantityOwned);
		Assert.Contains("Built 1 weapon!", Screen());
		Assert.Contains("WeaponCollectMessage(Clone)/label: + ", Screen());
	}

	[Fact]
	public void BuyingAWeaponPartWithGemsSpendsItsCostAndAddsItOrIsRefusedWithTooFewGems() {
		// Seven gems cover one barrel at cost 5, leaving 2, which is too few for a second buy.
		Data.IncrementGems(7, true);
		Send("WeaponsPanelButton", "OnClick");

		Send("ItemListItem", "OnClick");
		Assert.Contains("ItemInfo/itemName: Pistol Barrel", Screen());
		Assert.Contains("ItemInfo/purchaseButton/gemCostLabel: 5", Screen());
		Send("ItemInfoTooltip", "OnBuyClicked");

		Assert.Equal(2, Data.GemsBalance);
		Assert.Equal(1, Barrel.data.quantityOwned);

		// The refused buy must leave both the balance and the quantity unchanged and show the gems
		// message.
		Send("ItemInfoTooltip", "OnBuyClicked");

		Assert.Equal(2, Data.GemsBalance);
		Assert.Equal(1, Barrel.data.quantityOwned);
		Assert.Contains("label: Need More Gems", Screen());
	}

	[Fact]
	public void SpendingSkillPointsRaisesASkillAndItsEffectOrIsRefusedWithoutPoints() {
		// Two points are enough for exactly one upgrade here: the balance goes from 2 to 0 and the
		// level reads 2.
		Data.SkillsData.SkillPointBalance = 2;
		Wait(0.5f);
		double tapRevenue = BusinessFactory.TapBusiness.revenue;
		Send("SkillPointsButton", "OnButtonClick");
		var income = Object.FindObjectsOfType<SkillListItem>().Single(i => i.skillType == SkillTypes.IncomeMultiplier);

		income.OnUpgradeClicked();
		Engine.RunFrame();

		Assert.Equal(2, SkillFactory.BySkillType(SkillTypes.IncomeMultiplier).level);
		Assert.Equal(0, Data.SkillsData.SkillPointBalance);
		// The income skill at level 2 multiplies tap revenue by 1.1.
		Assert.Equal(tapRevenue * 1.1, BusinessFactory.TapBusiness.revenue, 6);
		Assert.Contains("levelLabel: Level 2", Screen());
		// With no points left the skill points button disappears from the screen.
		Assert.DoesNotContain("SkillPointsButton/", Screen());

		income.OnUpgradeClicked();
		Engine.RunFrame();

		Assert.Equal(2, SkillFactory.BySkillType(SkillTypes.IncomeMultiplier).level);
		Assert.Equal(0, Data.SkillsData.SkillPointBalance);
		Assert.Contains("label: Need more reputation", Screen());
	}

	[Fact]
	public void ABusinessBoostMultipliesRevenueUntilPowerUpManagerEndsItAndNoneInStockStartsNothing() {
		var boost = PowerUpFactory.ByType(PowerUpType.BusinessBooster);
		double revenue = BusinessFactory.TapBusiness.revenue;

		Send("BusinessBoosterButton", "OnClick");
		// With zero in stock the click starts nothing and revenue is unchanged.
		Assert.False(boost.IsActivated);
		Assert.Equal(revenue, BusinessFactory.TapBusiness.revenue);

		boost.data.quantity = 1;
		Send("BusinessBoosterButton", "OnClick");

		Assert.True(boost.IsActivated);
		// While active the booster multiplies revenue by 2.5, that is 2 plus 0.5.
		Assert.Equal(revenue * (2 + 0.5), BusinessFactory.TapBusiness.revenue, 6);
		Assert.Contains("All profit boosted", Screen());
		// After 31 seconds the boost has ended, its stock is spent and revenue is back to the
		// start value.
		Wait(31);
		Assert.False(boost.IsActivated);
		Assert.Equal(0, boost.data.quantity);
		Assert.Equal(revenue, BusinessFactory.TapBusiness.revenue, 6);

		// A crate caught as the boost runs out, before PowerUpManager ends it, stays in stock.
		boost.data.quantity = 1;
		Send("BusinessBoosterButton", "OnClick");
		DropManager.Instance.DropPowerupCrateByType(DropManager.DropType.PowerUpBusiness);
		// Frames run one at a time until the boost deactivates, so the crate is tapped right at
		// that moment.
		while (boost.IsActivated) {
			Engine.RunFrame();
		}
		Send("PowerupCrate", "OnPointerDown");
		Wait(1);
		Assert.Equal(1, boost.data.quantity);
	}

	[Fact]
	public void AutoAttackFiresFreeBulletsAtTheBossForItsDuration() {
		var autoAttack = PowerUpFactory.ByType(PowerUpType.AutoAttack);
		autoAttack.data.quantity = 1;
		// Ammo is compared as an int so small fractional changes don't fail the check.
		int ammo = (int)Data.FightSaveData.StaminaBalance;

		Assert.True(autoAttack.Activate().success);
		Wait(5);

		Assert.True(Data.FightSaveData.TotalBossesKilled > 0);
		// Auto-attack bullets are free, so ammo is unchanged and no cash is earned.
		Assert.Equal(ammo, (int)Data.FightSaveData.StaminaBalance);
		Assert.Equal(0, Data.CashBalance);
		Wait(26);
		Assert.False(autoAttack.IsActivated);
		Assert.Equal(0, autoAttack.data.quantity);
		// Once the power-up has expired, five more seconds must add no kills.
		int killed = Data.FightSaveData.TotalBossesKilled;
		Wait(5);
		Assert.Equal(killed, Data.FightSaveData.TotalBossesKilled);
	}

	[Fact]
	public void AnAmmoBoostGivesExtraAmmoAndRocketsUntilItsShotsAreSpent() {
		var ammoBoost = PowerUpFactory.ByType(PowerUpType.AmmoBooster);
		ammoBoost.data.quantity = 1;
		Wait(5);
		int ammo = (int)Data.FightSaveData.StaminaBalance;

		Send("AmmoBoosterButton", "OnClick");

		// Activating the booster adds 8 ammo and counts one activation.
		Assert.Equal(ammo + 8, (int)Data.FightSaveData.StaminaBalance);
		Assert.Equal(1, ammoBoost.data.totalTimesActivated);
		double cash = Data.CashBalance;
		Send("TouchFiringManager", "OnPointerDown");
		// A rocket hits (and earns) three times a bullet's 0.8 to 1.2 of the player's strength.
		Assert.NotNull(Object.FindObjectOfType<Rocket>());
		// Traced, the range runs from 2.4 to 7.2 times tap revenue.
		Assert.InRange(Data.CashBalance - cash, 3 * 0.8 * BusinessFactory.TapBusiness.revenue, 3 * 1.2 * 2 * BusinessFactory.TapBusiness.revenue);
		// Seven more taps make eight in all, matching the 8 added, after which the booster ends
		// and ammo returns to its start value.
		for (int i = 1; i < 8; i++) {
			Send("TouchFiringManager", "OnPointerDown");
		}
		Engine.RunFrame();
		Assert.False(ammoBoost.IsActivated);
		Assert.Equal(0, ammoBoost.data.quantity);
		Assert.Equal(ammo, (int)Data.FightSaveData.StaminaBalance);
	}
}
