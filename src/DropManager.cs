/*
 * Governs randomized rewards. Update spawns a drop truck once a set of timing and game-state gates
 * all pass, and CollectDrop turns a collected drop into cash, stamina or an ad dialog. Each
 * powerup, weapon, boss-kill and skill-point crate is recorded in the saved DroppedCrateSaveData
 * list when dropped, so Awake can recreate uncollected crates after a restart. Collecting a crate
 * flags or removes its record, and flagged records are purged when the player cycles. Powerup
 * crates come from a per-attack chance, with a persisted counter that forces a drop after enough
 * misses in a row.
 */
using UnityEngine;
using Core.Model;
using Core.Event;
using System;
using System.Collections.Generic;

public class DropManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake; ChanceAtCrateFromAttack also reaches the manager through it.
	/// </summary>
	public static DropManager Instance;

	public enum DropType {
		StaminaDrop,
		CashDrop,
		AdForMoney,
		AdForGems,
		AdForAmmo,
		PowerUpBusiness,
		PowerUpAutoAttack,
		PowerUpUnlimitedAmmo,
		PowerUpAmmoBoost,
		Weapon,
		BossKill,
		SkillPoint,
	}

	/// <summary>
	/// Returned by CollectDrop. Only the amount field that matches dropType is filled, and both
	/// amounts stay zero for ad drops.
	/// </summary>
	public class DropCollectResult {
		public DropType dropType;
		public double cashDropped;
		public int staminaDropped;
	}

	public RandomizedDropTruck DropTruckPrefab;
	/// <summary>
	/// Both times come from TimeHelper.Now; Update compares them against the spawn and collect
	/// gaps.
	/// </summary>
	public double timeLastDropTruckSpawned;
	public double timeLastDropTruckCollected;

	public PowerupCrate DropCratePrefab;
	public double timeLastCrateDropped;
	/// <summary>
	/// The last type passed to DropPowerupCrateByType, including the first-cycle ammo boost.
	/// </summary>
	public DropType typeOfLastCrateDrop;


	void Awake() {
		Instance = this;
		EventDispatcher.PlayerCycled += OnPlayerCycled;

		// Recreation goes through DropCrateFromData, which spawns crates without adding records,
		// so reloading does not duplicate entries.
		var crateSaveData = GameDataQuery.Data.DroppedCrateSaveData;
		foreach (var data in crateSaveData) {
			if (!data.hasBeenCollected) {
				DropCrateFromData (data);
			}
		}
	}

	void OnDestroy() {
		EventDispatcher.PlayerCycled -= OnPlayerCycled;
	}

	public void Update() {

		float sessionTime = GameplayTimeManager.TimeThisSession;
		// Each gate that fails skips this frame, and every gate is checked again on the next
		// frame.
		if (sessionTime < minSessionTime) {
			return;
		}

		double now = TimeHelper.Now;
		double timeSinceLastSpawn = now - timeLastDropTruckSpawned;
		if (timeSinceLastSpawn < minTimeBetweenDrops) {
			return;
		}
		double timeSinceLastCollect = now - timeLastDropTruckCollected;
		if (timeSinceLastCollect < minTimeBetweenDropCollects) {
			return;
		}

		// Only one truck may exist at a time.
		if (TaggedObjects.RandomDropRoot.GetComponentInChildren<RandomizedDropTruck> () != null) {
			return;
		}
		if (!TutorialManager.Instance.IsTutorialOver) {
			return;
		}
		if (PowerUpManager.Instance.IsBusinessBoosterActive) {
			return;
		}

		// SpawnDropTruck stamps the spawn time, so the next attempt waits at least
		// minTimeBetweenDrops.
		SpawnDropTruck ();
	}

	public DropCollectResult CollectDrop(DropType type) {
		DropCollectResult dropResult = new DropCollectResult ();
		dropResult.dropType = type;

		// Stamped for every type, so even an ad drop holds back the next truck by
		// minTimeBetweenDropCollects.
		timeLastDropTruckCollected = TimeHelper.Now;

		if (type == DropType.CashDrop) {
			// Random.Range with floats includes both ends. For example, a multiplier of 1.2 with 5
			// minutes and 200 profit per minute gives 1.2 × 5 × 200 = 1200; a skill increase of
			// 0.25 then makes it 1500.
			dropResult.cashDropped = UnityEngine.Random.Range (minCashDropMultiplier, maxCashDropMultiplier) * cashDropIncomeMinutes * IdleIncomeManager.Instance.ProfitPerMinute;
			var skill = SkillFactory.BySkillType( Core.Model.SkillTypes.CashFromTrucks );
			if ( skill != null ) {
				dropResult.cashDropped *= ( 1 + skill.CurrentValueIncrease );
			}
			if ( dropResult.cashDropped <= 0 ) {
				// A zero or negative result, such as when there is no idle income, falls back to a
				// fixed minimum.
				dropResult.cashDropped = GameConstants.Instance.GetFloat( "minimumCashDropFromRandom", 1000f );
			}
			GameDataManager.Instance.Data.RandomDropIncomeThisCycle += dropResult.cashDropped;
			GameDataManager.Instance.Data.RandomDropIncomeThisSession += dropResult.cashDropped;
			GameDataManager.Instance.Data.IncrementCash (dropResult.cashDropped);
		}
		else if (type == DropType.StaminaDrop) {
			// For example, 1.2 × 5 = 6; a skill increase of 0.5 turns that into 9 after rounding.
			float stamina = UnityEngine.Random.Range (staminaDropMinMultiplier, staminaDropMaxMultiplier) * staminaDropBaseValue;
			var skill = SkillFactory.BySkillType( Core.Model.SkillTypes.AmmoFromTrucks );
			if ( skill != null ) {
				stamina *= ( 1 + (float)skill.CurrentValueIncrease );
			}
			dropResult.staminaDropped = Mathf.RoundToInt (stamina);	
			GameDataManager.Instance.Data.FightSaveData.IncrementStamina (dropResult.staminaDropped);
		}
		else if (type == DropType.AdForAmmo) {
			// Ad drops grant nothing here; the amounts in the result stay zero.
			WatchAdForAmmoDialog.Show ();
		}
		else if (type == DropType.AdForGems) {
			WatchAdForGemsDialog.Show ();
		}
		else if (type == DropType.AdForMoney) {
			WatchAdForCashDialog.Show ();
		}
		else {
			Debug.LogWarning ("Not sure how to collect drop type: " + type);
		}
			

		return dropResult;
	}

	/// <summary>
	/// Update returns early until the current session has run at least this long.
	/// </summary>
	float minSessionTime {
		get {
			return GameConstants.Instance.GetFloat ("minimumSessionTimeForRandomDrop", 30);
		}
	}

	float minTimeBetweenDrops {
		get {
			return GameConstants.Instance.GetFloat ("minimumTimeBeweenDropAttempts", 30);
		}
	}

	float minTimeBetweenDropCollects {
		get {
			return GameConstants.Instance.GetFloat ("minTimeBetweenRandomDropCollects", 60);
		}
	}

	float cashDropIncomeMinutes {
		get {
			return GameConstants.Instance.GetFloat ("randomizedCashDropIncomeMinutes", 5);
		}
	}

	float minCashDropMultiplier {
		get {
			return GameConstants.Instance.GetFloat ("minCashDropMultiplier", 0.8f);
		}
	}

	float maxCashDropMultiplier {
		get {
			return GameConstants.Instance.GetFloat ("maxCashDropMultiplier", 1.5f);
		}
	}

	int staminaDropBaseValue {
		get {
			return GameConstants.Instance.GetInt ("staminaRandomDropBaseValue", 5);
		}
	}

	float staminaDropMinMultiplier {
		get {
			return GameConstants.Instance.GetFloat ("staminaRandomDropMinMultiplier", 0.5f);
		}
	}

	float staminaDropMaxMultiplier {
		get {
			return GameConstants.Instance.GetFloat ("staminaRandomDropMaxMultiplier", 1.5f);
		}
	}

	public void RemoveDropTruck() {
		// Finds and destroys at most one truck.
		var trucks = FindObjectOfType<RandomizedDropTruck> ();
		if (trucks != null) {
			Destroy (trucks.gameObject);
		}
	}

	public RandomizedDropTruck SpawnDropTruck() {

		// Stamped before spawning. Calling this directly bypasses Update's gates but still
		// restarts the spawn gap.
		timeLastDropTruckSpawned = TimeHelper.Now;
		return DropTruckPrefab.AddChild<RandomizedDropTruck> (TaggedObjects.RandomDropRoot.transform);
	}

	/// <summary>
	/// Kept in Persistence so the miss streak survives restarts.
	/// </summary>
	int attacksSinceLastCrateDrop {
		get {
			return Persistence.GetInt ("AttacksSinceLastCrateDrop", 0);
		}
		set {
			Persistence.SetInt ("AttacksSinceLastCrateDrop", value);
		}
	}

	public PowerupCrate ChanceAtCrateFromAttack() {
		float chance = GameConstants.Instance.GetFloat ("crateDropChancePerAttack", 0.1f);	
		// Random.value lies between 0 and 1, so a chance of 0.1 drops a crate on about one attack
		// in ten.
		bool dropCrate = UnityEngine.Random.value <= chance;
		if (TutorialManager.Instance.SkipPowerupCrateDrops) {
			dropCrate = false;
		}
		if (!dropCrate) {
			// Counts consecutive misses. With the default limit of 15, the 16th miss in a row
			// becomes a drop, and DropRandomPowerupCrate resets the count to 0.
			this.attacksSinceLastCrateDrop += 1;
			if (attacksSinceLastCrateDrop > GameConstants.Instance.GetInt("crateDropMaxAttacksNoDrop", 15)) {
				dropCrate = true;
			}
		}
		// Returns null when no crate drops.
		return dropCrate ? DropManager.Instance.DropRandomPowerupCrate() : null;
	}

	public PowerupCrate DropRandomPowerupCrate() {
		timeLastCrateDropped = TimeHelper.Now;
		attacksSinceLastCrateDrop = 0;
		if (GameDataManager.Instance.Data.CycleNumber == 0) {
			// Always drop ammo boost for player's first cycle
			return DropPowerupCrateByType (DropType.PowerUpAmmoBoost);
		}

		// Weighted draw: each type is added as many times as its configured count, which defaults
		// to 1. Counts of 2, 1 and 1 give the ammo boost a 2-in-4 chance.
		List<DropType> deckOfPowerupCards = new List<DropType>();

		Action<string, DropType> addCardsOfTypeToDeck = (cardCountKey, dropType) => {
			int count = GameConstants.Instance.GetInt(cardCountKey, 1);
			for ( int i = 0; i < count; i++ ) {
				deckOfPowerupCards.Add(dropType);
			}
		};

		addCardsOfTypeToDeck ( "powerUpAmmoBoostCardCount", DropType.PowerUpAmmoBoost );
		addCardsOfTypeToDeck ( "powerUpAutoAttackCardCount", DropType.PowerUpAutoAttack );
		addCardsOfTypeToDeck ( "powerUpBusinessCardCount", DropType.PowerUpBusiness );

		// The int overload excludes the upper bound, so rand is always a valid index into a
		// non-empty deck.
		int rand = UnityEngine.Random.Range(0, deckOfPowerupCards.Count);
		var dropType = deckOfPowerupCards[rand];

		return DropPowerupCrateByType (dropType);
	}

	public PowerupCrate DropPowerupCrateByType(DropType dropType) {
		typeOfLastCrateDrop = dropType;
		// The record is added before the crate spawns. It holds no item id, so powerup records can
		// be told apart only by type.
		var crateSaveData = new DroppedCrateData ();
		crateSaveData.dropType = typeOfLastCrateDrop;
		crateSaveData.itemId = String.Empty;
		crateSaveData.hasBeenCollected = false;
		GameDataQuery.Data.DroppedCrateSaveData.Add (crateSaveData);
		return PowerupCrate.Drop (dropType);
	}

	public WeaponCrate DropWeaonCrate(string weaponId) {	
		var crateSaveData = new DroppedCrateData ();
		crateSaveData.itemId = weaponId;
		crateSaveData.dropType = DropType.Weapon;
		crateSaveData.hasBeenCollected = false;
		GameDataQuery.Data.DroppedCrateSaveData.Add (crateSaveData);

		return WeaponCrate.Drop (weaponId);
	}

	public BossKillCrate DropBossKillCrate(int bossNumber) {
		var crateSaveData = new DroppedCrateData ();
		crateSaveData.bossNumber = bossNumber;
		crateSaveData.dropType = DropType.BossKill;
		crateSaveData.hasBeenCollected = false;
		GameDataQuery.Data.DroppedCrateSaveData.Add (crateSaveData);		
		return BossKillCrate.Drop (bossNumber);
	}

	public SkillPointCrate DropSkillPointCrate() {
		var crateSaveData = new DroppedCrateData ();
		crateSaveData.dropType = DropType.SkillPoint;
		crateSaveData.hasBeenCollected = false;
		GameDataQuery.Data.DroppedCrateSaveData.Add (crateSaveData);		
		return SkillPointCrate.Drop ();
	}

	/// <summary>
	/// Spawns a crate for a saved record without adding a new record; types that are not crates are
	/// ignored.
	/// </summary>
	void DropCrateFromData(DroppedCrateData data) {
		switch ( data.dropType ) {
		case DropType.PowerUpBusiness:
		case DropType.PowerUpAutoAttack:
		case DropType.PowerUpUnlimitedAmmo:
		case DropType.PowerUpAmmoBoost:
			PowerupCrate.Drop (data.dropType);
			break;
		case DropType.Weapon:
			WeaponCrate.Drop (data.itemId);
			break;
		case DropType.BossKill:
			BossKillCrate.Drop (data.bossNumber);
			break;
		case DropType.SkillPoint:
			SkillPointCrate.Drop ();
			break;
		}

	}

	public void MarkCrateAsCollected(PowerupCrate crate) {
		
		var crateList = GameDataManager.Instance.Data.DroppedCrateSaveData;
		int crateIndex = -1;
		// The loop stops at the first uncollected record of the crate's type; any such record
		// matches, since powerup records hold nothing else to compare. That record is then removed
		// outright rather than flagged.
		for (int i = 0; crateIndex < 0 && i < crateList.Count; i++) {
			var data = crateList [i];
			if (!data.hasBeenCollected && data.dropType == crate.DropType) {
				crateIndex = i;
			}
		}
		if (crateIndex >= 0) {
			crateList.RemoveAt (crateIndex);
		}
	}

	public void MarkCrateAsCollected(WeaponCrate crate) {
		var crateList = GameDataManager.Instance.Data.DroppedCrateSaveData;
		foreach (var data in crateList) {
			if (!data.hasBeenCollected) {
				// Matched by weapon id; only the first matching uncollected record is flagged, and
				// it stays in the list until OnPlayerCycled.
				if (data.dropType == DropType.Weapon && data.itemId == crate.droppedItemId) {
					data.hasBeenCollected = true;
					return;
				}
			}
		}
	}

	public void MarkCrateAsCollected(BossKillCrate crate) {
		var crateList = GameDataManager.Instance.Data.DroppedCrateSaveData;
		foreach (var data in crateList) {
			if (!data.hasBeenCollected) {
				// Matched by boss number, and likewise flagged rather than removed.
				if (data.dropType == DropType.BossKill && data.bossNumber == crate.bossNumber) {
					data.hasBeenCollected = true;
					return;
				}
			}
		}
	}

	public void MarkCrateAsCollected(SkillPointCrate crate) {
		var crateList = GameDataManager.Instance.Data.DroppedCrateSaveData;
		foreach (var data in crateList) {
			if (!data.hasBeenCollected) {
				// Skill-point records carry no id, so the first uncollected one is flagged.
				if (data.dropType == DropType.SkillPoint) {
					data.hasBeenCollected = true;
					return;
				}
			}
		}
	}


	void OnPlayerCycled() {
		// Removes every flagged record. Uncollected records survive the cycle and are recreated on
		// the next Awake.
		GameDataManager.Instance.Data.DroppedCrateSaveData.RemoveAll (drop => drop.hasBeenCollected);
	}

}
