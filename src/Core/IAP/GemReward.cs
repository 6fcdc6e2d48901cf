/*
 * Defines gem-priced rewards loaded from config and what buying one does. GemRewardFactory finds
 * rewards in GemRewardsConfigPrefab or builds them from dictionaries. Purchase checks the balance,
 * deducts gemCost, then applies the effect by rewardType, using CashReward and StaminaReward to
 * size cash and stamina grants.
 */
using System;
using System.Collections.Generic;
using Core.Model;
using UnityEngine;

namespace Core.IAP
{
	[System.Serializable]
	public class GemReward
	{
		public string id;
		public string title;
		public string description;
		public int gemCost;
		public string rewardType;
		public int rewardValue;
		public string imageName;

		public bool CanAfford { get { return GameDataManager.Instance.Data.GemsBalance >= this.gemCost; } }
	
		public bool Purchase()
		{
			// An unaffordable reward returns false with no data changed; otherwise gems are
			// deducted before the effect is applied.
			if(!CanAfford)
				return false;
			
			GameDataManager.Instance.Data.DecrementGems(this.gemCost);
			
			switch(this.rewardType)
			{
			case "incomeMinutes":
				GameDataManager.Instance.Data.IncrementCash(this.CashReward);
				break;
			case "stamina":
			case "staminaPct":
				GameDataManager.Instance.Data.FightSaveData.IncrementStamina(this.StaminaReward);
				break;
			case "incomeMultiplier":
				GameDataManager.Instance.Data.NumIncomeMultipliersPurchased++;

				var allBusinesses = Core.Model.BusinessFactory.AllBusinesses;
				foreach(var b in allBusinesses)
				{
					b.Invalidate();
				}
				break;
			case "damageMultiplier":
				GameDataManager.Instance.Data.NumDamageMultipliersPurchased++;
				break;
			// An unrecognised rewardType still leaves the gems deducted and returns true.
			default:
				break;
			}
			
			return true;
		}
		
		public double CashReward
		{
			get
			{
				switch(this.rewardType)
				{
				case "incomeMinutes":
					double minCashPurchaseAmount = GameConstants.Instance.GetDouble("minCashPurchaseAmount", 100.0);
					// Example: unboosted profit 40 per minute, minimum 100, rewardValue 30 gives
					// max(40, 100) * 30 = 3000 cash.
					return Math.Max(IdleIncomeManager.Instance.UnboostedProfitPerMinute, minCashPurchaseAmount) * this.rewardValue;
				default:
					return 0;
				}
			}
		}
		
		public int StaminaReward
		{
			get
			{
				switch(this.rewardType)
				{
				case "stamina":
					return this.rewardValue;
				case "staminaPct":
					// Example: maxStamina 120 and rewardValue 25 give round(120 * 0.25) = 30
					// stamina.
					return Mathf.RoundToInt(FightDataManager.Instance.maxStamina * (rewardValue / 100.0f));
				default:
					return 0;
				}
			}
		}
	}
	
	public class GemRewardFactory
	{
		public static GemReward ById(string id)
		{
			var item = GemRewardsConfigPrefab.Instance.Rewards.Find(delegate(GemReward i) { return i.id == id; });
			// An unknown id logs a warning and returns null.
			if(item == null)
			{
				Debug.LogWarning("Attempt to lookup unknown IAPItem by id '" + id + "'");
			}
			
			return item;
		}
		
		public static GemReward FromDictionary(Dictionary<string, object> dict)
		{
			// Needs "id" and "rewardType"; gemCost is read from the "gems" key and imageName from
			// "image".
			if(dict == null || !dict.ContainsKey("id") || !dict.ContainsKey("rewardType"))
				return null;
			
			return new GemReward()
			{
				id = DataFactoryHelper.GetDictionaryValue(dict, "id"),
				title = DataFactoryHelper.GetDictionaryValue(dict, "title"),
				description = DataFactoryHelper.GetDictionaryValue(dict, "description"),
				rewardType = DataFactoryHelper.GetDictionaryValue(dict, "rewardType"),
				rewardValue = DataFactoryHelper.GetDictionaryInt(dict, "rewardValue"),
				gemCost = DataFactoryHelper.GetDictionaryInt(dict, "gems"),
				imageName = DataFactoryHelper.GetDictionaryValue(dict, "image"),
			};
		}
	}
}
