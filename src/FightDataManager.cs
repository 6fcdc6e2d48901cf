/*
 * Tracks stamina and computes player strength from owned items and skills. Stamina state lives in
 * the saved FightSaveData. While the balance is below maxStamina, Update starts a recharge timer;
 * once whole intervals have elapsed, it grants their stamina, capped at the max, and stops the
 * timer. The TimedEvent is rebuilt from TimeStaminaRechargeStarted on every access, so that saved
 * start time is the only timer state, and upgrade purchases adjust it or the balance directly.
 */
using UnityEngine;
using Core.Model;
using System.Collections.Generic;
using Core.Event;

public class FightDataManager : MonoBehaviour {
	
	public static FightDataManager Instance { get; protected set; }

	/// <summary>
	/// The amount added by the most recent recharge grant in Update; it is not cleared between
	/// grants.
	/// </summary>
	public int AmmoFromLastTimerTick;

	void Awake() {
		Instance = this;
	}

	void Start() {
		// Subscribed in Start and removed in OnDestroy.
		EventDispatcher.BusinessUpgradePurchased += OnBusinessUpgradePurchased;
	}

	void OnBusinessUpgradePurchased(Core.Model.BusinessUpgrade upgradePurchased ) {
		if ( upgradePurchased.config.businessId == "stamina_max" ) {
			if ( upgradePurchased.config.valueIncrease > 0 ) {
				// Raising the max also adds the same amount to the current balance.
				fightGameData.IncrementStamina( upgradePurchased.config.valueIncrease );
			}
		}
		else if ( upgradePurchased.config.businessId == "stamina" ) {
			if ( upgradePurchased.config.valueIncrease > 0 ) {
				fightGameData.IncrementStamina( upgradePurchased.config.valueIncrease );
			}
		}
		else if ( upgradePurchased.config.businessId == "stamina_speed") {
			if ( upgradePurchased.config.speedMultiplier > 1 ) {
				// reset the timer to the same elapsed percentage (10 sec elapsed of 20 new start time == 5 sec elapsed of 10 new start time)
				double elapsed = staminaRechargeTimedEvent.elapsedCount * rechargeInterval;
				double newElapsedTime = elapsed * (1 / upgradePurchased.config.speedMultiplier );
				// Moving the start time later by the difference shrinks the elapsed time by the
				// multiplier. With 10 s elapsed and a 2× upgrade, the start moves 5 s later.
				fightGameData.TimeStaminaRechargeStarted += elapsed - newElapsedTime;
			}			
		}
	}

	void OnDestroy() {
		EventDispatcher.BusinessUpgradePurchased -= OnBusinessUpgradePurchased;
	}

	public void Update() {
		if ( fightGameData.StaminaBalance < maxStamina ) {
			// Rebuilt from the saved start time on each access, so starting it only takes effect
			// through the field set on the line before.
			TimedEvent rechargeEvent = staminaRechargeTimedEvent;
			if ( !rechargeEvent.hasStarted ) {
				// if quit in the middle we will continue timer here
				fightGameData.TimeStaminaRechargeStarted = TimeHelper.Now;
				rechargeEvent.StartTimer();
			}			
			// Counts whole intervals only; a partial interval grants nothing yet.
			int elapsedRecharges = rechargeEvent.elapsedCountFloor;
			// For example, 10 percent of a 90 max is 9 per interval, so two intervals total 18; at
			// a balance of 80, only 10 is added.
			int amount = Mathf.RoundToInt( (GameConstants.Instance.staminaPctPerRecharge/100f) * maxStamina );
			int total = elapsedRecharges * amount;
			if ( total > 0 ) {
				// if were at 15 and got 10, add just 5
				int staminaNeeded = maxStamina - Mathf.FloorToInt( (float)fightGameData.StaminaBalance );
				int addToTotal = Mathf.Min( staminaNeeded, total );
				AmmoFromLastTimerTick = addToTotal;
				fightGameData.IncrementStamina( addToTotal );
				rechargeEvent.Stop();
				// -1 marks that no recharge is in progress. The next frame below the max starts a
				// new interval from now, so time past the last whole interval is not carried over.
				fightGameData.TimeStaminaRechargeStarted = -1;
			}
		}
	}

	/// <summary>
	/// A base of 5 plus the skill's integer increase.
	/// </summary>
	public int staminaAwardPerRecharge { 
		get {
			int awardPerRecharge = GameConstants.Instance.GetInt( "baseStaminaPerRecharge", 5 );
			Skill skill = SkillFactory.BySkillType( Core.Model.SkillTypes.AmmoPerRecharge );
			awardPerRecharge += skill.CurrentValueIncreaseInt;
			return awardPerRecharge;

		}
	}

	public double rechargeInterval {
		get {
			// Each purchased speed upgrade divides the time by its multiplier, with rounding after
			// each step. For example, 60 with two 1.5× upgrades becomes 40, then 26.67, rounded to
			// 27.
			int rechargeTime = GameConstants.Instance.baseStaminaRechargeTime;
			var addlRechargeTimes = BusinessUpgradeFactory.PurchasedByBusinessId( "stamina_speed" );
			foreach( var upgrade in addlRechargeTimes ) {
				rechargeTime = Mathf.RoundToInt( (float)( rechargeTime * (1.0 / upgrade.config.speedMultiplier ) ) );
			}
			return rechargeTime;
		}
	}

	public int maxStamina {
		get {
			// The base, plus each purchased stamina_max increase rounded, plus the skill's integer
			// increase.
			int baseStamina = GameConstants.Instance.baseStamina;
			var increaseMax = BusinessUpgradeFactory.PurchasedByBusinessId( "stamina_max" );
			foreach( var upgrade in increaseMax ) {
				baseStamina += Mathf.RoundToInt ((float)upgrade.config.valueIncrease );
			}
			Skill skill = SkillFactory.BySkillType( Core.Model.SkillTypes.AmmoMax );
			baseStamina += skill.CurrentValueIncreaseInt;
			return baseStamina;
		}
	}

	public bool isAtMaxStamina {
		get {
			return fightGameData.StaminaBalance >= maxStamina;
		}
	}

	public TimedEvent staminaRechargeTimedEvent {
		get {
			TimedEvent timer = new TimedEvent ();
			timer.startTime = fightGameData.TimeStaminaRechargeStarted;
			timer.duration = rechargeInterval;
			return timer;
		}
	}

	public FightSaveData fightGameData {
		get {
			return GameDataManager.Instance.Data.FightSaveData;
		}
	}

	public int WeaponsCount {
		get {
			int weaponsCount = 0;
			var ownedItems = ItemFactory.OwnedItems;
			foreach (var ownedItem in ownedItems) {
				// Counts every owned unit, not distinct items.
				weaponsCount += ownedItem.data.quantityOwned;
			}
			return weaponsCount;
		}
	}

	public double PlayerPunchStrength {
		get {
			double punchStrength = System.Math.Max ( 1, (PlayerStrength * GameConstants.Instance.GetDouble (string.Empty, 0.01)));
			Skill skill = SkillFactory.BySkillType( Core.Model.SkillTypes.PunchDamage );
			punchStrength *= (1 + skill.CurrentValueIncrease);
			// Scaled by the PunchDamage skill and rounded to a whole number; before scaling, the
			// value is at least 1.
			return System.Math.Round( punchStrength );
		}
	}

	public double PlayerStrength {
		get {
			// Flat power is summed first, then the total is scaled by the summed percentages. For
			// example, base 10 plus an item of power 5 owned twice gives 20; a powerPct of 10 on
			// that item gives a bonus of 0.2, so the result is 24.
			double playerStrength = GameConstants.Instance.baseStrength;
			double weaponBonus = 0;
			var ownedItems = OwnedItems;
			foreach (var ownedItem in ownedItems) {
				playerStrength += ( ownedItem.power * ownedItem.data.quantityOwned );
				weaponBonus += ( ownedItem.config.powerPct/100 * ownedItem.data.quantityOwned );
			}
			playerStrength += ( playerStrength * weaponBonus );
			return playerStrength;
		}
	}

	public double PowerPercentIncreaseFromInventory {
		get {
			double totalIncrease = 0;
			var ownedItems = OwnedItems;
			foreach (var ownedItem in ownedItems) {
				// The same summed percentage that PlayerStrength applies as its bonus multiplier.
				totalIncrease += ( ownedItem.config.powerPct/100 * ownedItem.data.quantityOwned );
			}
			return totalIncrease;
		}
	}

	public double TimeUntilStaminaFull {
		get {
			if ( isAtMaxStamina ) {
				return 0;
			}
			// eg. if we are at 80 of 90 max, return time left until full
			int waitingFor = Mathf.RoundToInt ((float)( maxStamina - fightGameData.StaminaBalance ));
			// Counted in recharge ticks, each granting what Update adds: 10 missing at 9 a tick is 2.
			waitingFor = Mathf.CeilToInt( waitingFor / (float)Mathf.RoundToInt( (GameConstants.Instance.staminaPctPerRecharge/100f) * maxStamina ) );
			double timeUntilFull = staminaRechargeTimedEvent.secondsUntilNextCount;
			waitingFor -= 1; // we already have one recharge tick left
			// For example, 30 s left on the current interval, two ticks needed and a 60 s interval
			// give 30 + 1 × 60 = 90 s.
			timeUntilFull += (waitingFor * rechargeInterval);
			return timeUntilFull;
		}
	}

	public List<Item> OwnedItems {
		get {
			return ItemInventoryManager.Instance.OwnedItems;
		}
	}


}
