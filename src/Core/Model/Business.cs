using System;
using System.Collections.Generic;
using UnityEngine;
using Core.Event;

namespace Core.Model
{
	/// <summary>
	/// One business: its config and save record, and the rules for its cost, income and timer.
	/// Apart from the icon nothing is cached; every value is worked out from the save on each read.
	/// </summary>
	public class Business
	{
		public BusinessConfig config;

		public Business(BusinessConfig _config)
		{
			config = _config;
		}

		#region convenience properties
		public string id {
			get { return config.id; }
		}

		public bool isTapping {
			get { return config.isTapping; }
		}

		/// <summary>
		/// Looked up on every access, because a cash-in replaces the save's dictionaries. The tapping
		/// business is owned from the start, at level 1 (the level a loaded save gives it).
		/// </summary>
		public BusinessSaveData data {
			get {
				BusinessSaveData d = BusinessSaveDataFactory.ById(id);
				if(isTapping && !d.isPurchased) {
					d.isPurchased = true;
					d.upgradeLevel = Math.Max(1, d.upgradeLevel);
				}
				return d;
			}
		}

		public int upgradeLevel {
			get { return data.upgradeLevel; }
		}

		public Sprite SpriteIcon {
			get {
				if(_spriteIcon == null) {
					_spriteIcon = ResourceDataManager.LoadSprite(config.imageName);
				}
				return _spriteIcon;
			}
		}
		#endregion

		#region cost
		/// <summary>
		/// Level n+1 costs baseCost * coefficient^n; this is the sum over the next x levels.
		/// </summary>
		public double GetCostForNextXUpgrades(int x)
		{
			double c = config.coefficient;
			return config.baseCost * Math.Pow(c, upgradeLevel) * (Math.Pow(c, x) - 1) / (c - 1);
		}

		/// <summary>
		/// For "max", the most levels the cash balance pays for (the sum above solved for x), at
		/// least 1.
		/// </summary>
		public int SelectedBuyOptionQuantity {
			get {
				switch(GameDataQuery.Data.GameOptions.BuyCount) {
					case BuyOptionSelect.Options.buy10x:
						return 10;
					case BuyOptionSelect.Options.buy100x:
						return 100;
					case BuyOptionSelect.Options.buyMax:
						double c = config.coefficient;
						double nextLevelCost = config.baseCost * Math.Pow(c, upgradeLevel);
						int quantity = (int)Math.Floor(Math.Log(GameDataQuery.CashBalance * (c - 1) / nextLevelCost + 1) / Math.Log(c));
						return Math.Max(1, quantity);
					default:
						return 1;
				}
			}
		}

		public double purchaseCost {
			get { return GetCostForNextXUpgrades(SelectedBuyOptionQuantity); }
		}

		public double upgradeCost {
			get { return GetCostForNextXUpgrades(SelectedBuyOptionQuantity); }
		}

		public bool canAffordPurchase {
			get { return GameDataQuery.CanAfford(purchaseCost); }
		}

		public bool canAffordUpgrade {
			get { return GameDataQuery.CanAfford(upgradeCost); }
		}
		#endregion

		#region income
		List<BusinessUpgrade> purchasedUpgrades {
			get {
				return PurchasedUpgradeManager.Instance.GetPurchasedUpgradesForBusiness(id);
			}
		}

		// an upgrade's multiplier of 0 (absent from its config) leaves the value alone
		double speedMultiplier {
			get {
				double multiplier = LevelBasedBusinessUpgrade.GetSpeedMultiplier(upgradeLevel);
				foreach(BusinessUpgrade upgrade in purchasedUpgrades) {
					if(upgrade.config.speedMultiplier > 0) {
						multiplier *= upgrade.config.speedMultiplier;
					}
				}
				return multiplier;
			}
		}

		/// <summary>
		/// Seconds per collect.
		/// </summary>
		public double duration {
			get { return config.baseTime / speedMultiplier; }
		}

		/// <summary>
		/// Income per collect (per tap for the tapping business). A business not yet owned shows what
		/// level 1 earns.
		/// </summary>
		public double revenue {
			get {
				int level = Math.Max(1, upgradeLevel);
				double result = config.baseRevenue * level * LevelBasedBusinessUpgrade.GetProfitMultiplier(level);
				foreach(BusinessUpgrade upgrade in purchasedUpgrades) {
					if(upgrade.config.profitMultiplier > 0) {
						result *= upgrade.config.profitMultiplier;
					}
				}

				// a tap has no timer, so the speed bonuses raise the profit per tap instead
				if(isTapping) {
					result *= speedMultiplier;
				}

				result *= GameCycleManager.Instance.ProfitMultiplier;
				result *= 1 + SkillFactory.BySkillType(SkillTypes.IncomeMultiplier).CurrentValueIncrease;
				if(GameDataQuery.Data.NumIncomeMultipliersPurchased > 0) {
					result *= 2;
				}
				result *= PowerUpManager.Instance.CurrentProfitBoostMultiplier;
				return result;
			}
		}

		public string revenueFormatted {
			get { return NumberFormat.LetterSuffix(revenue, 2); }
		}

		public double revenuePerSecond {
			get { return revenue / duration; }
		}

		public string revenuePerSecondFormatted {
			get { return NumberFormat.LetterSuffix(revenuePerSecond, 2); }
		}

		/// <summary>
		/// A new timer on every read, counted from the save's timerResetTime.
		/// </summary>
		public TimedEvent TimedEvent {
			get {
				TimedEvent timer = new TimedEvent();
				timer.startTime = data.timerResetTime;
				timer.duration = duration;
				return timer;
			}
		}

		public bool isTimerActive {
			get { return data.isPurchased && !isTapping && TimedEvent.hasStarted; }
		}

		public bool isReadyToCollect {
			get { return isTimerActive && TimedEvent.elapsedCountFloor >= 1; }
		}

		public bool isCollectionAutomated {
			get { return data.isPurchased; }
		}
		#endregion

		#region actions
		/// <summary>
		/// Pays every whole duration run since the timer was reset; the part of a duration already
		/// run carries over.
		/// </summary>
		public void Collect()
		{
			TimedEvent timer = TimedEvent;
			int count = timer.elapsedCountFloor;
			double amount = count * revenue;

			GameData gameData = GameDataQuery.Data;
			gameData.IncrementCash(amount);
			gameData.BusinessIncomeThisCycle += amount;
			gameData.BusinessIncomeThisSession += amount;

			data.timerResetTime += count * timer.duration;
		}

		public bool Purchase()
		{
			if(data.isPurchased || !canAffordPurchase) {
				return false;
			}

			data.isPurchased = true;
			data.timerResetTime = TimeHelper.Now;
			BuyLevels();
			EventDispatcher.TriggerBusinessPurchased(this);
			return true;
		}

		public bool Upgrade()
		{
			if(!data.isPurchased || !canAffordUpgrade) {
				return false;
			}

			BuyLevels();
			return true;
		}

		/// <summary>
		/// No value is cached, so there is nothing to drop.
		/// </summary>
		public void Invalidate()
		{
		}
		#endregion

		#region privates
		// pays for the selected quantity of levels and keeps the spending and level statistics
		void BuyLevels()
		{
			int quantity = SelectedBuyOptionQuantity;
			double cost = GetCostForNextXUpgrades(quantity);

			GameData gameData = GameDataQuery.Data;
			gameData.DecrementCash(cost);
			data.upgradeLevel += quantity;

			gameData.TotalSpentOnBusinessesThisCycle += cost;
			gameData.SpentOnBusinessesThisSession += cost;
			gameData.BusinessLevelUpsPurchasedThisSession += quantity;
			gameData.BusinessLevelUpsPurchasedThisCycle += quantity;
			gameData.BusinessLevelUpsPurchasedTotal += quantity;
			gameData.HighestBusinessLevelAllSessions = Math.Max(gameData.HighestBusinessLevelAllSessions, upgradeLevel);

			// the level every business has reached
			int sharedLevel = GameDataQuery.LowestBusinessLevel;
			gameData.HighestSharedBusinessLevelThisCycle = Math.Max(gameData.HighestSharedBusinessLevelThisCycle, sharedLevel);
			gameData.HighestSharedBusinessLevelOverall = Math.Max(gameData.HighestSharedBusinessLevelOverall, sharedLevel);

			EventDispatcher.TriggerBusinessLevelIncreased(this, quantity);
		}

		Sprite _spriteIcon;
		#endregion
	}
}
