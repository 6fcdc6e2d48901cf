/*
 * Plays fights through the fight area's pointer handlers, the crates and the drop truck, then
 * reads ammo, boss hit points, drops and cash from the save. Tap sends a press and a release to
 * TouchFiringManager. ReturningPlayer edits the save, marks the tutorial done and relaunches, and
 * Relaunch broadcasts the quit event before Launch, as when the app is closed and opened again.
 * The asserted timings follow the game's intervals: ammo refills 6 at a time every 45 s (22 s
 * after Faster Reload), and the truck comes about 30 s after a start and a minute after a collect.
 */
using System.Linq;
using Core.Model;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>
/// Fighting bosses, ammo, crates and the random drop truck, played through the start's own commands.
/// </summary>
public class FightTests : GameTest {

	[Fact]
	public void TappingTheFightAreaFiresABulletThatSpendsAmmoHurtsTheBossAndEarnsTapCash() {
		Wait(5);
		Tap();
		Wait(0.5f);

		// Ammo starts at 60 and one bullet spends one; the boss's 20 hp loses the shot's damage,
		// which is at least 8.
		Assert.Equal(59, Data.FightSaveData.StaminaBalance);
		double damage = Data.FightSaveData.TotalAttackDamage;
		Assert.True(damage >= 8);
		Assert.Equal(20 - damage, Data.BossSaveData[1].hp, 6);
		Assert.True(Data.CashBalance > 0);
		// All the cash so far came from the shot, and the floating text shows it with two decimals
		// and a letter suffix.
		Assert.Equal(Data.CashBalance, Data.FightSaveData.FightIncomeThisSession);
		Assert.Contains("+ $" + NumberFormat.LetterSuffix(Data.CashBalance, 2), Screen());
	}

	[Fact]
	public void HoldingFiresUntilAmmoRunsOutThenShowsNeedMoreAmmoAndATapPunches() {
		Wait(5);
		// Leaves exactly 3 rounds of ammo.
		Data.FightSaveData.DecrementStamina(Data.FightSaveData.StaminaBalance - 3);
		Send("TouchFiringManager", "OnPointerDown");
		// Thirty frames, each with a simulated tap, keep the hold firing well past the 3 rounds
		// left.
		for (int i = 0; i < 30; i++) {
			Input.SimulateTap(Vector2.zero);
			Engine.RunFrame();
		}
		Send("TouchFiringManager", "OnPointerUp");
		Assert.Equal(0, Data.FightSaveData.StaminaBalance);
		Assert.Contains("Need more ammo", Screen());

		double damage = Data.FightSaveData.TotalAttackDamage, cash = Data.CashBalance;
		// At zero ammo a tap punches: damage and cash still rise while ammo stays at 0 and the
		// punch count goes to 1.
		Tap();
		Wait(0.5f);
		Assert.Equal(1, Data.FightSaveData.PunchCountTotal);
		Assert.Equal(0, Data.FightSaveData.StaminaBalance);
		Assert.True(Data.FightSaveData.TotalAttackDamage > damage);
		Assert.True(Data.CashBalance > cash);
	}

	[Fact]
	public void AmmoRechargesATenthOfTheMaximumEachIntervalAndTheHudCountsDown() {
		Wait(1);
		Data.FightSaveData.DecrementStamina(30);
		Wait(1);
		// 60 less 30 leaves 30, and the next refill is 45 s away.
		Assert.Contains("AmmoHUD/balanceLabel: 30", Screen());
		Assert.Contains("AmmoHUD/moreInRoot/moreInLabel: 45s", Screen());
		// 30 missing at 6 a tick is 5 ticks: this one and 4 more.
		Assert.Equal(FightDataManager.Instance.staminaRechargeTimedEvent.secondsUntilNextCount + 4 * 45, FightDataManager.Instance.TimeUntilStaminaFull);

		// Since the ammo was spent, 45.5 s have passed, so the first tick has added 6: 30 becomes
		// 36.
		Wait(44.5f);
		Assert.Equal(36, Data.FightSaveData.StaminaBalance);
		Assert.Contains("AmmoHUD/balanceLabel: 36", Screen());

		// The Faster Reload upgrade halves the interval; bought halfway through one, it leaves the
		// timer halfway through the shorter one.
		Wait(22);
		Data.IncrementCash(5000);
		UpgradeItem("up_ammo_speed_1").OnBuyButtonClicked();
		Assert.Equal(22, FightDataManager.Instance.rechargeInterval);
		// About 11 s of the 22 s interval remain: after 1 s there is still no tick, and the next
		// 23 s pass it once, taking 36 to 42.
		Wait(1);
		Assert.Equal(36, Data.FightSaveData.StaminaBalance);
		Wait(23);
		Assert.Equal(42, Data.FightSaveData.StaminaBalance);
		// Three more 22 s intervals add 6 each, taking 42 to the full 60, and the countdown label
		// is gone.
		Wait(3 * 22);
		Assert.DoesNotContain("moreInLabel", Screen());
	}

	[Fact]
	public void KillingAMainBossMovesOnWithCratesAndTheNextTerritorysBackground() {
		// Boss 10 is set up with 1 hp, so one tap kills it.
		ReturningPlayer(data => data.CurrentBossNumber = 10);
		var boss = BossManager.Instance.CurrentBoss.data;
		boss.hasAttacked = true;
		boss.hp = 1;
		Tap();
		Wait(0.5f);

		Assert.Equal(11, Data.CurrentBossNumber);
		Assert.Equal(1, Data.FightSaveData.TotalBossesKilled);
		Assert.Equal(10, Data.FightSaveData.HighestMainBossNumberKilled);
		// The crates drop in this order: weapon, boss kill, skill point.
		Assert.Equal(new[] { DropManager.DropType.Weapon, DropManager.DropType.BossKill, DropManager.DropType.SkillPoint },
			Data.DroppedCrateSaveData.Select(d => d.dropType));
		Assert.NotNull(Object.FindObjectOfType<WeaponCrate>());
		Assert.NotNull(Object.FindObjectOfType<BossKillCrate>());
		Assert.NotNull(Object.FindObjectOfType<SkillPointCrate>());
		// The background now has the colour of boss 20's territory.
		Assert.Equal(TerritoryConfigFactory.FromBossNumber(20).bgColor, CityBackground.Instance.mainColor);
		// Bosses 11 to 20 are now on screen.
		Assert.Equal(Enumerable.Range(11, 10), Object.FindObjectsOfType<BossCharacter>().Select(c => c.boss.bossNumber).OrderBy(n => n));
		// Henchmen stand higher the nearer they are to the main boss: 19 is 8 steps of a ninth of the top.
		Assert.All(Object.FindObjectsOfType<HenchmanCharacter>(), h =>
			Assert.Equal((h.boss.bossNumber - 11) * h.henchmenMaxYPos / 9f, h.GetComponent<RectTransform>().anchoredPosition.y, 3));
	}

	[Fact]
	public void CratesPayOutWhenTappedAndUncollectedOnesComeBackOnTheNextStart() {
		ReturningPlayer(data => { });
		// Four crates are dropped, then a relaunch checks that they are back before any is tapped.
		DropManager.Instance.DropWeaonCrate("knife");
		DropManager.Instance.DropBossKillCrate(10);
		DropManager.Instance.DropSkillPointCrate();
		DropManager.Instance.DropPowerupCrateByType(DropManager.DropType.PowerUpAutoAttack);
		Wait(1);
		Relaunch();
		Wait(1);

		var deck = ItemDeckFactory.ByDeckId(BossConfigFactory.ByBossNumber(10).itemDeckId).GetItemIds();
		// The boss-kill crate for boss 10 gives every item in that boss's deck, so the knives
		// expected are the deck's knives plus the one from the weapon crate.
		int knives = deck.Count(id => id == "knife") + 1;
		foreach (var crate in new[] { "WeaponCrate", "BossKillCrate", "SkillPointCrate", "PowerupCrate" }) {
			Send(crate, "OnPointerDown");
		}
		Wait(1);
		Assert.Equal(knives, ItemFactory.ById("knife").data.quantityOwned);
		Assert.All(deck, id => Assert.True(ItemFactory.ById(id).data.quantityOwned > 0));
		Assert.Equal(120, Data.FightSaveData.StaminaBalance);
		Assert.Equal(1, Data.SkillsData.SkillPointBalance);
		Assert.Equal(1, PowerUpFactory.ByType(PowerUpType.AutoAttack).data.quantity);
		// Four crates were tapped, yet only three count as caught.
		Assert.Equal(3, Data.CaughtCratesTotalCount);

		// Collected crates are not restored by the next start.
		Relaunch();
		Wait(1);
		Assert.Null(Object.FindObjectOfType<WeaponCrate>());
		Assert.Null(Object.FindObjectOfType<BossKillCrate>());
		Assert.Null(Object.FindObjectOfType<SkillPointCrate>());
		Assert.Null(Object.FindObjectOfType<PowerupCrate>());
	}

	[Fact]
	public void ATouchOnAWeaponCrateCollectsItOnce() {
		ReturningPlayer(data => { });
		DropManager.Instance.DropWeaonCrate("knife");
		Wait(1);
		int knives = ItemFactory.ById("knife").data.quantityOwned;

		// A touch sends pointer-enter and pointer-down to the crate in the same frame.
		var crate = Object.FindObjectOfType<WeaponCrate>().gameObject;
		Input.SimulateTap(crate.transform.position);
		crate.SendMessage("OnPointerEnter", new PointerEventData(EventSystem.current), SendMessageOptions.DontRequireReceiver);
		crate.SendMessage("OnPointerDown", new PointerEventData(EventSystem.current), SendMessageOptions.DontRequireReceiver);
		Engine.RunFrame();
		// The two messages reach the crate in one frame, yet it pays one knife and counts one
		// catch.
		Assert.Equal(knives + 1, ItemFactory.ById("knife").data.quantityOwned);
		Assert.Equal(1, Data.CaughtCratesTotalCount);
	}

	[Fact]
	public void APowerupCrateDropsAtTheLatestOnTheSixteenthAttackWithoutOne() {
		// The tutorial's first fight blocks the random roll, so only the count of attacks drops one.
		Wait(5);
		for (int i = 0; i < 15; i++) {
			Tap();
		}
		Assert.DoesNotContain(Data.DroppedCrateSaveData, d => d.dropType == DropManager.DropType.PowerUpAmmoBoost);
		Tap();
		// Fifteen attacks drop no ammo-boost crate; the sixteenth drops exactly one and puts it on
		// screen.
		Assert.Single(Data.DroppedCrateSaveData, d => d.dropType == DropManager.DropType.PowerUpAmmoBoost);
		Assert.NotNull(Object.FindObjectOfType<PowerupCrate>());
	}

	[Fact]
	public void ATruckComesAfterHalfAMinuteAndATapPaysCashAmmoOrAnAdOffer() {
		ReturningPlayer(data => { });
		Wait(28);
		// With ReturningPlayer's 1 s, 29 s have passed here with no truck; by 31 s one has come.
		Assert.Null(Object.FindObjectOfType<RandomizedDropTruck>());
		Wait(2);
		Send("RandomizedDropTruck", "OnPointerDown");
		// A tap takes the truck away and counts one collect.
		Assert.Null(Object.FindObjectOfType<RandomizedDropTruck>());
		Assert.Equal(1, Data.RandomDropsCollected);
		// The first truck pays either ammo above the starting 60 or some cash.
		Assert.True(Data.FightSaveData.StaminaBalance > 60 || Data.CashBalance > 0);

		// The next one waits for a minute after the last collect; its tap may also offer an ad.
		Wait(31);
		// 31 s after the collect there is none; 61 s after, a truck is there.
		Assert.Null(Object.FindObjectOfType<RandomizedDropTruck>());
		Wait(30);
		double ammo = Data.FightSaveData.StaminaBalance, cash = Data.CashBalance;
		Send("RandomizedDropTruck", "OnPointerDown");
		Assert.Equal(2, Data.RandomDropsCollected);
		// The second tap passes on any of five outcomes: more ammo, more cash, or one of three ad
		// dialogs.
		Assert.True(Data.FightSaveData.StaminaBalance > ammo || Data.CashBalance > cash
			|| Object.FindObjectOfType<WatchAdForAmmoDialog>() != null || Object.FindObjectOfType<WatchAdForGemsDialog>() != null
			|| Object.FindObjectOfType<WatchAdForCashDialog>() != null);
	}

	/// <summary>A press and release on the fight area.</summary>
	static void Tap() {
		Send("TouchFiringManager", "OnPointerDown");
		Send("TouchFiringManager", "OnPointerUp");
	}

	void Relaunch() {
		Engine.BroadcastApplicationQuit();
		Launch();
	}

	/// <summary>A player past the tutorial, with the given save, opens the game again.</summary>
	void ReturningPlayer(System.Action<GameData> save) {
		Data.HasCompletedTutorial = true;
		save(Data);
		Relaunch();
		Wait(1);
	}

	static BusinessUpgradeListItem UpgradeItem(string id) {
		// First, unlike the Single lookups in the other tests, takes the first matching row and
		// does not fail on duplicates.
		return Object.FindObjectsOfType<BusinessUpgradeListItem>().First(item => item.upgrade.id == id);
	}
}
