/*
 * Converts a GameData object to and from a flat Dictionary<string, object>, and to and from JSON
 * through JsonHelper. ToDictionary writes scalar fields directly, hands each nested object to its
 * own factory, and flattens each keyed collection into a list of per-entry dictionaries, leaving
 * out entries that hold nothing worth keeping. FromDictionary reverses this: it reads each scalar
 * through DataFactoryHelper with an explicit default, builds each nested object or collection only
 * when its key is present, and re-keys every collection by an id field read from the entry itself.
 * Both directions look up keys through Properties, so the two must agree on every key for a save
 * to survive a round trip. FromJSON returns null when the text does not deserialize to a
 * dictionary.
 */
using System.Collections.Generic;
using Core.Model;
using UnityEngine;

namespace Core.Model
{
	public static class GameDataFactory
	{
		/// <summary>
		/// Holds the key strings used for stored save data; the field names describe the values,
		/// while the strings are what actually appear in the saved data. Changing a string here
		/// means data saved under the old key is no longer found on load.
		/// </summary>
		public static class Properties
		{
			public static string PlayerId = "uid";
			public static string ServerAuthToken = "auth";
			public static string CashBalance = "cash";
			public static string TimeLastSaved = "lastSave";
			public static string BusinessSaveData = "businessMetaData";
			public static string FightSaveData = "fightMetaData";
			public static string BusinessUpgradeSaveData = "businessUpgradeData";
			public static string BossSaveData = "bossSaveData";
			public static string ItemSaveData = "itemSaveData";
			public static string CycleNumber = "cycleNumber";
			public static string NetWorth = "netWorth";

			public static string GameOptions = "options";
			public static string TimeOfInstall = "installTs";
			public static string TimeLastCycled = "cycleTs";
			public static string SessionCount = "totalSessions";
			public static string SessionsThisCycle = "cycleSessions";
			public static string GameplayTime = "gameTime";
			public static string TotalSpentOnBusinessesThisCycle = "totalSpendBusCycle";
			public static string HighestBusinessLevelAllSessions = "highestBusiness";
			public static string BusinessIncomeThisCycle = "busInomeCycle";
			public static string RandomDropsCollected = "dropsColl";
			public static string RandomDropIncomeThisCycle = "dropIncomeCycle";
			public static string SpentOnBusinessesThisSession = "spentBusSess";
			public static string UpgradesPurchasedThisCycle = "upThisCycle";
			public static string UpgradesPurchasedThisSession = "upThisSession";
			public static string SpentOnUpgradesThisCycle = "upSpentCycle";
			public static string SpentOnUpgradesThisSession = "upSpentSess";
			public static string BusinessIncomeThisSession = "businessIncomeSess";
			public static string RandomDropIncomeThisSession = "dropIncomeSess";
			public static string FreeGemsBalance = "gF";
			public static string PaidGemsBalance = "gP";
			public static string FreeGemsSpentThisCycle = "gemFreeSpentCycle";
			public static string PaidGemsSpentThisCycle = "gemPaidSpentCycle";
			public static string TotalGemsSpent = "gemSpentTotal";
			public static string TotalPurchaseCount = "purchTotal";
			public static string TotalMoneySpent = "tMs";
			public static string BusinessLevelUpsPurchasedThisSession = "bUpTs";
			public static string BusinessLevelUpsPurchasedThisCycle = "bUpTc";
			public static string BusinessLevelUpsPurchasedTotal = "bUpT";
			public static string TimeWatchAdProfitBonusStarted = "tWAPBS";
			public static string TimeLastSeen = "tsSeen";
			public static string PowerUpSaveData = "puSd";
			public static string AchievementSaveData = "achSd";
			public static string HighestSharedBusinessLevelOverall = "hsblO";
			public static string HighestSharedBusinessLevelThisCycle = "hsblTc";
			public static string HighestProfitPerSecondOverall = "hppsO";
			public static string DroppedCrateSaveData = "dCSd";
			public static string HighestBossNumber = "hBn";
			public static string CurrentBossNumber = "cBn";
			public static string HasCompletedTutorial = "hCTut";
			public static string TotalAdsViewed = "tAV";
			public static string AttributionData = "afD";
			public static string NumDamageMultipliersPurchased = "nDMP";
			public static string NumIncomeMultipliersPurchased = "nIMP";
			public static string HasLikedOnFb = "hlofb";
			public static string HasFollowedOnTwitter = "hfot";
			public static string SkillsData = "skD";
			public static string CaughtCratesTotalCount = "ccTc";
		}

		/// <summary>
		/// Builds the save dictionary for one GameData. Scalars are stored as they are, nested
		/// objects become nested dictionaries, and each keyed collection becomes a List of
		/// dictionaries whose order follows the source collection's enumeration. The collection
		/// keys themselves are not written; FromDictionary rebuilds them from the id field stored
		/// inside each entry.
		/// </summary>
		public static Dictionary<string, object> ToDictionary(GameData data)
		{
			Dictionary<string, object> retVal = new Dictionary<string, object>();
			retVal[Properties.PlayerId] = data.PlayerId;
			retVal[Properties.ServerAuthToken] = data.ServerAuthToken;
			retVal[Properties.CashBalance] = data.CashBalance;
			retVal[Properties.CycleNumber] = data.CycleNumber;
			retVal[Properties.NetWorth] = data.NetWorth;

			retVal[Properties.TimeLastSaved] = data.TimeLastSaved;
			// Nested objects are serialized by their own factories, so the shape under this key is
			// decided by FightSaveDataFactory; SkillsData, GameOptions and AttributionData below
			// follow the same pattern.
			retVal[Properties.FightSaveData] = FightSaveDataFactory.ToDictionary(data.FightSaveData);
			retVal[Properties.SkillsData] = SkillsSaveDataFactory.ToDictionary(data.SkillsData);

			retVal[Properties.GameOptions] = GameOptionsSaveDataFactory.ToDictionary(data.GameOptions);
			retVal[Properties.AttributionData] = InstallAttributionDataFactory.ToDictionary(data.AttributionData);
			retVal[Properties.TimeOfInstall] = data.TimeOfInstall;
			retVal[Properties.TimeLastCycled] = data.TimeLastCycled;
			retVal[Properties.SessionCount] = data.SessionCount;
			// The stored key and the GameData property have different names here; FromDictionary
			// reads this key back into SessionCountThisCycle.
			retVal[Properties.SessionsThisCycle] = data.SessionCountThisCycle;
			retVal[Properties.GameplayTime] = data.GameplayTime;
			retVal[Properties.TotalSpentOnBusinessesThisCycle] = data.TotalSpentOnBusinessesThisCycle;
			retVal[Properties.HighestBusinessLevelAllSessions] = data.HighestBusinessLevelAllSessions;
			retVal[Properties.BusinessIncomeThisCycle] = data.BusinessIncomeThisCycle;
			retVal[Properties.RandomDropIncomeThisCycle] = data.RandomDropIncomeThisCycle;
			retVal[Properties.SpentOnBusinessesThisSession] = data.SpentOnBusinessesThisSession;
			retVal[Properties.UpgradesPurchasedThisCycle] = data.UpgradesPurchasedThisCycle;
			retVal[Properties.UpgradesPurchasedThisSession] = data.UpgradesPurchasedThisSession;
			retVal[Properties.SpentOnUpgradesThisCycle] = data.SpentOnUpgradesThisCycle;
			retVal[Properties.SpentOnUpgradesThisSession] = data.SpentOnUpgradesThisSession;
			retVal[Properties.BusinessIncomeThisSession] = data.BusinessIncomeThisSession;
			retVal[Properties.RandomDropsCollected] = data.RandomDropsCollected;
			retVal[Properties.RandomDropIncomeThisSession] = data.RandomDropIncomeThisSession;
			retVal[Properties.FreeGemsBalance] = data.FreeGemsBalance;
			retVal[Properties.PaidGemsBalance] = data.PaidGemsBalance;
			retVal[Properties.PaidGemsSpentThisCycle] = data.PaidGemsSpentThisCycle;
			retVal[Properties.FreeGemsSpentThisCycle] = data.FreeGemsSpentThisCycle;
			retVal[Properties.TotalGemsSpent] = data.TotalGemsSpent;
			retVal[Properties.TotalPurchaseCount] = data.TotalPurchaseCount;
			retVal[Properties.TotalMoneySpent] = data.TotalMoneySpent;
			retVal[Properties.BusinessLevelUpsPurchasedThisSession] = data.BusinessLevelUpsPurchasedThisSession;
			retVal[Properties.BusinessLevelUpsPurchasedThisCycle] = data.BusinessLevelUpsPurchasedThisCycle;
			retVal[Properties.BusinessLevelUpsPurchasedTotal] = data.BusinessLevelUpsPurchasedTotal;
			retVal[Properties.TimeWatchAdProfitBonusStarted] = data.TimeWatchAdProfitBonusStarted;
			retVal[Properties.TimeLastSeen] = data.TimeLastSeen;
			retVal[Properties.HighestSharedBusinessLevelOverall] = data.HighestSharedBusinessLevelOverall;
			retVal[Properties.HighestSharedBusinessLevelThisCycle] = data.HighestSharedBusinessLevelThisCycle;
			retVal[Properties.HighestProfitPerSecondOverall] = data.HighestProfitPerSecondOverall;

			retVal[Properties.CurrentBossNumber] = data.CurrentBossNumber;
			// The key is named HighestBossNumber but it carries HighestBossReached, and
			// FromDictionary maps it back the same way.
			retVal[Properties.HighestBossNumber] = data.HighestBossReached;
			retVal[Properties.HasCompletedTutorial] = data.HasCompletedTutorial;
			retVal[Properties.TotalAdsViewed] = data.TotalAdsViewed;
			retVal[Properties.NumDamageMultipliersPurchased] = data.NumDamageMultipliersPurchased;
			retVal[Properties.NumIncomeMultipliersPurchased] = data.NumIncomeMultipliersPurchased;
			retVal[Properties.HasLikedOnFb] = data.HasLikedOnFb;
			retVal[Properties.HasFollowedOnTwitter] = data.HasFollowedOnTwitter;

			retVal[Properties.CaughtCratesTotalCount] = data.CaughtCratesTotalCount;

			// Every business entry is written with no filter, unlike upgrades, items, power-ups
			// and achievements below.
			List<Dictionary<string, object>> businessRetVal = new List<Dictionary<string, object>>();
			foreach (KeyValuePair<string, BusinessSaveData> kvp in data.BusinessSaveData)
			{
				businessRetVal.Add(BusinessSaveDataFactory.ToDictionary(kvp.Value));
			}
			retVal[Properties.BusinessSaveData] = businessRetVal;

			List<Dictionary<string, object>> businessUpgradeRetVal = new List<Dictionary<string, object>>();
			foreach (KeyValuePair<string, BusinessUpgradeSaveData> kvp in data.BusinessUpgradeSaveData)
            {
                // Only save purchased upgrades to cut down on the amount of data written to disk
                if (kvp.Value.isPurchased)
                {
                    // Because of this filter, after a save and load BusinessUpgradeSaveData holds
                    // only purchased upgrades; unpurchased ones are simply absent from the
                    // dictionary.
                    businessUpgradeRetVal.Add(BusinessUpgradeSaveDataFactory.ToDictionary(kvp.Value));
                }
			}
			retVal[Properties.BusinessUpgradeSaveData] = businessUpgradeRetVal;

			List<Dictionary<string, object>> bossRetVal = new List<Dictionary<string, object>>();
			// Boss entries are keyed by int boss number in memory, but only the values are
			// written; FromDictionary restores the key from each entry's bossNumber.
			foreach (KeyValuePair<int, BossSaveData> kvp in data.BossSaveData)
			{
				bossRetVal.Add(BossSaveDataFactory.ToDictionary(kvp.Value));
			}
			retVal[Properties.BossSaveData] = bossRetVal;

			List<Dictionary<string, object>> itemRetVal = new List<Dictionary<string, object>>();
			foreach (KeyValuePair<string, ItemSaveData> kvp in data.ItemSaveData)
			{
				// Items with quantityOwned of zero or less are dropped, so a reloaded ItemSaveData
				// contains only owned items.
				if (kvp.Value.quantityOwned > 0)
				{
					itemRetVal.Add(ItemSaveDataFactory.ToDictionary(kvp.Value));
				}
			}
			retVal[Properties.ItemSaveData] = itemRetVal;

			List<Dictionary<string, object>> powerUpRetVal = new List<Dictionary<string, object>>();
			foreach (KeyValuePair<PowerUpType, PowerUpSaveData> kvp in data.PowerUpSaveData)
			{
				// A power-up is kept if either count is positive; for example quantity 0 with
				// totalTimesActivated 3 is still written, while 0 and 0 is dropped.
				if (kvp.Value.quantity > 0 || kvp.Value.totalTimesActivated > 0)
				{
					powerUpRetVal.Add(PowerUpSaveDataFactory.ToDictionary(kvp.Value));
				}
			}
			retVal[Properties.PowerUpSaveData] = powerUpRetVal;

			List<Dictionary<string, object>> achievementRetVal = new List<Dictionary<string, object>>();
			foreach (KeyValuePair<string, AchievementSaveData> kvp in data.AchievementSaveData)
			{
				// Achievements with collectedLevel of zero or less are left out, so after reload
				// only collected achievements are present in the dictionary.
				if (kvp.Value.collectedLevel > 0)
				{
					achievementRetVal.Add(AchievementSaveDataFactory.ToDictionary(kvp.Value));
				}
			}
			retVal[Properties.AchievementSaveData] = achievementRetVal;

			List<Dictionary<string, object>> droppedCrateRetVal = new List<Dictionary<string, object>>();
			// Dropped crates are a plain list, written in order with every element kept.
			foreach (DroppedCrateData droppedCrateData in data.DroppedCrateSaveData)
			{
				droppedCrateRetVal.Add(DroppedCrateDataFactory.ToDictionary(droppedCrateData));
			}
			retVal[Properties.DroppedCrateSaveData] = droppedCrateRetVal;

			return retVal;
		}

		/// <summary>
		/// Builds a new GameData from a save dictionary. Every collection and nested object is
		/// assigned a fresh empty instance first, so the result never has these left unset even
		/// when their keys are missing; stored values replace those instances only when the key
		/// exists. Nested values are cast to Dictionary&lt;string, object&gt;, so a stored value of
		/// another type throws InvalidCastException.
		/// </summary>
		public static GameData FromDictionary(Dictionary<string, object> dict)
		{
			GameData gameData = new GameData();

			// Cash is not assigned directly but added through IncrementCash, so the loaded balance
			// is the stored amount added to whatever cash a new GameData starts with.
			double cash = DataFactoryHelper.GetDictionaryDouble(dict, Properties.CashBalance, 0d);
			gameData.IncrementCash(cash);

			gameData.PlayerId = DataFactoryHelper.GetDictionaryValue(dict, Properties.PlayerId, string.Empty);
			gameData.ServerAuthToken = DataFactoryHelper.GetDictionaryValue(dict, Properties.ServerAuthToken, string.Empty);
			gameData.CycleNumber = DataFactoryHelper.GetDictionaryInt(dict, Properties.CycleNumber, 0);

			gameData.TimeLastSaved = DataFactoryHelper.GetDictionaryDouble(dict, Properties.TimeLastSaved, 0d);
			gameData.NetWorth = DataFactoryHelper.GetDictionaryDouble(dict, Properties.NetWorth, 0d);
			gameData.TimeOfInstall = DataFactoryHelper.GetDictionaryDouble(dict, Properties.TimeOfInstall, 0d);
			gameData.TimeLastCycled = DataFactoryHelper.GetDictionaryDouble(dict, Properties.TimeLastCycled, 0d);
			gameData.SessionCount = DataFactoryHelper.GetDictionaryInt(dict, Properties.SessionCount, 0);
			gameData.SessionCountThisCycle = DataFactoryHelper.GetDictionaryInt(dict, Properties.SessionsThisCycle, 0);
			// The 0f defaults here and below are float literals widened to double, so they give
			// the same 0 as 0d.
			gameData.GameplayTime = DataFactoryHelper.GetDictionaryDouble(dict, Properties.GameplayTime, 0f);
			gameData.TotalSpentOnBusinessesThisCycle = DataFactoryHelper.GetDictionaryDouble(dict, Properties.TotalSpentOnBusinessesThisCycle, 0f);
			gameData.HighestBusinessLevelAllSessions = DataFactoryHelper.GetDictionaryInt(dict, Properties.HighestBusinessLevelAllSessions, 0);
			gameData.BusinessIncomeThisCycle = DataFactoryHelper.GetDictionaryDouble(dict, Properties.BusinessIncomeThisCycle, 0f);
			// RandomDropsCollected is read as a double even though it counts drops.
			gameData.RandomDropsCollected = DataFactoryHelper.GetDictionaryDouble(dict, Properties.RandomDropsCollected, 0);
			gameData.RandomDropIncomeThisCycle = DataFactoryHelper.GetDictionaryDouble(dict, Properties.RandomDropIncomeThisCycle, 0f);
			gameData.BusinessIncomeThisSession = DataFactoryHelper.GetDictionaryDouble(dict, Properties.BusinessIncomeThisSession, 0f);
			gameData.SpentOnBusinessesThisSession = DataFactoryHelper.GetDictionaryDouble(dict, Properties.SpentOnBusinessesThisSession, 0f);
			gameData.RandomDropIncomeThisSession = DataFactoryHelper.GetDictionaryDouble(dict, Properties.RandomDropIncomeThisSession, 0f);
			gameData.UpgradesPurchasedThisCycle = DataFactoryHelper.GetDictionaryInt(dict, Properties.UpgradesPurchasedThisCycle, 0);
			gameData.UpgradesPurchasedThisSession = DataFactoryHelper.GetDictionaryInt(dict, Properties.UpgradesPurchasedThisSession, 0);
			gameData.SpentOnUpgradesThisCycle = DataFactoryHelper.GetDictionaryDouble(dict, Properties.SpentOnUpgradesThisCycle, 0f);
			gameData.SpentOnUpgradesThisSession = DataFactoryHelper.GetDictionaryDouble(dict, Properties.SpentOnUpgradesThisSession, 0f);
			gameData.BusinessLevelUpsPurchasedThisSession = DataFactoryHelper.GetDictionaryInt(dict, Properties.BusinessLevelUpsPurchasedThisSession, 0);
			gameData.BusinessLevelUpsPurchasedThisCycle = DataFactoryHelper.GetDictionaryInt(dict, Properties.BusinessLevelUpsPurchasedThisCycle, 0);
			gameData.BusinessLevelUpsPurchasedTotal = DataFactoryHelper.GetDictionaryInt(dict, Properties.BusinessLevelUpsPurchasedTotal, 0);
			gameData.TimeWatchAdProfitBonusStarted = DataFactoryHelper.GetDictionaryDouble(dict, Properties.TimeWatchAdProfitBonusStarted, 0f);
			gameData.TimeLastSeen = DataFactoryHelper.GetDictionaryDouble(dict, Properties.TimeLastSeen, 0f);
			// Boss numbers default to 1 rather than 0, so a save without these keys loads at boss
			// 1.
			gameData.CurrentBossNumber = DataFactoryHelper.GetDictionaryInt(dict, Properties.CurrentBossNumber, 1);
			gameData.HighestBossReached = DataFactoryHelper.GetDictionaryInt(dict, Properties.HighestBossNumber, 1);
			// Booleans read this way default to false when the key is missing.
			gameData.HasCompletedTutorial = DataFactoryHelper.GetDictonaryBool(dict, Properties.HasCompletedTutorial, false);
			gameData.TotalAdsViewed = DataFactoryHelper.GetDictionaryInt(dict, Properties.TotalAdsViewed, 0);
			gameData.CaughtCratesTotalCount = DataFactoryHelper.GetDictionaryInt(dict, Properties.CaughtCratesTotalCount, 0);
			gameData.FreeGemsBalance = DataFactoryHelper.GetDictionaryInt(dict, Properties.FreeGemsBalance, 0);
			gameData.PaidGemsBalance = DataFactoryHelper.GetDictionaryInt(dict, Properties.PaidGemsBalance, 0);
			gameData.PaidGemsSpentThisCycle = DataFactoryHelper.GetDictionaryInt(dict, Properties.PaidGemsSpentThisCycle, 0);
			gameData.FreeGemsSpentThisCycle = DataFactoryHelper.GetDictionaryInt(dict, Properties.FreeGemsSpentThisCycle, 0);
			gameData.TotalGemsSpent = DataFactoryHelper.GetDictionaryInt(dict, Properties.TotalGemsSpent, 0);
			gameData.TotalPurchaseCount = DataFactoryHelper.GetDictionaryInt(dict, Properties.TotalPurchaseCount, 0);
			gameData.TotalMoneySpent = DataFactoryHelper.GetDictionaryDouble(dict, Properties.TotalMoneySpent, 0);
			gameData.HighestSharedBusinessLevelOverall = DataFactoryHelper.GetDictionaryInt(dict, Properties.HighestSharedBusinessLevelOverall, 0);
			gameData.HighestSharedBusinessLevelThisCycle = DataFactoryHelper.GetDictionaryInt(dict, Properties.HighestSharedBusinessLevelThisCycle, 0);
			gameData.HighestProfitPerSecondOverall = DataFactoryHelper.GetDictionaryDouble(dict, Properties.HighestProfitPerSecondOverall, 0);
			gameData.NumDamageMultipliersPurchased = DataFactoryHelper.GetDictionaryInt(dict, Properties.NumDamageMultipliersPurchased, 0);
			gameData.NumIncomeMultipliersPurchased = DataFactoryHelper.GetDictionaryInt(dict, Properties.NumIncomeMultipliersPurchased, 0);
			gameData.HasLikedOnFb = DataFactoryHelper.GetDictonaryBool(dict, Properties.HasLikedOnFb, false);
			gameData.HasFollowedOnTwitter = DataFactoryHelper.GetDictonaryBool(dict, Properties.HasFollowedOnTwitter, false);

			// The default instance is kept when the key is absent; when present it is replaced by
			// the factory's result.
			gameData.GameOptions = new GameOptionsSaveData();
			if (dict.ContainsKey(Properties.GameOptions))
            {
				gameData.GameOptions = GameOptionsSaveDataFactory.FromDictionary((Dictionary<string, object>)dict[Properties.GameOptions]);
            }

			gameData.AttributionData = new InstallAttributionData();
			if (dict.ContainsKey(Properties.AttributionData))
			{
				gameData.AttributionData = InstallAttributionDataFactory.FromDictionary((Dictionary<string, object>)dict[Properties.AttributionData]);
			}

			// build businesses list
			gameData.BusinessSaveData = new Dictionary<string, BusinessSaveData>();
			// A missing key leaves an empty business dictionary.
			if (dict.ContainsKey(Properties.BusinessSaveData))
			{
				List<object> businessDicts = DataFactoryHelper.GetDictionaryList<object>(dict, Properties.BusinessSaveData);
				// The foreach element type casts each list object to Dictionary<string, object>;
				// an element of another type throws InvalidCastException.
				foreach (Dictionary<string, object> businessDict in businessDicts)
				{
					BusinessSaveData businessMetaData = BusinessSaveDataFactory.FromDictionary(businessDict);

					// A business entry the factory cannot build is logged and skipped instead of
					// stopping the load, so one bad entry does not discard the rest.
					if (businessMetaData == null)
					{
						Debug.LogError("Null data for business : " + businessDict);
						continue;
					}

					// Entries are keyed by their own id, so if two stored entries share an id the
					// later one overwrites the earlier.
					gameData.BusinessSaveData[businessMetaData.id] = businessMetaData;
				}
			}

			// load fights
			gameData.FightSaveData = new FightSaveData();
			if (dict.ContainsKey(Properties.FightSaveData))
			{
				// The cast assumes the stored value is a nested dictionary, matching what
				// ToDictionary writes through FightSaveDataFactory.
				gameData.FightSaveData = FightSaveDataFactory.FromDictionary((Dictionary<string, object>)dict[Properties.FightSaveData]);
			}

			// load skills
			gameData.SkillsData = new SkillsSaveData();
			if (dict.ContainsKey(Properties.SkillsData))
			{
				gameData.SkillsData = SkillsSaveDataFactory.FromDictionary((Dictionary<string, object>)dict[Properties.SkillsData]);
			}


			// load existing upgradess
			gameData.BusinessUpgradeSaveData = new Dictionary<string, BusinessUpgradeSaveData>();
			if (dict.ContainsKey(Properties.BusinessUpgradeSaveData))
			{
				List<object> businessUpgradeDicts = DataFactoryHelper.GetDictionaryList<object>(dict, Properties.BusinessUpgradeSaveData);
				foreach (Dictionary<string, object> businessUpgradeDict in businessUpgradeDicts)
				{
					BusinessUpgradeSaveData businessUpgradeMetaData = BusinessUpgradeSaveDataFactory.FromDictionary(businessUpgradeDict);
					// Only purchased upgrades are stored, so this dictionary ends up holding just
					// those; a repeated id keeps the last entry.
					gameData.BusinessUpgradeSaveData[businessUpgradeMetaData.id] = businessUpgradeMetaData;
				}
			}

			gameData.BossSaveData = new Dictionary<int, BossSaveData>();
			if (dict.ContainsKey(Properties.BossSaveData))
			{
				List<object> bossDicts = DataFactoryHelper.GetDictionaryList<object>(dict, Properties.BossSaveData);

				foreach (Dictionary<string, object> bossDict in bossDicts)
				{
					BossSaveData bossSaveData = BossSaveDataFactory.FromDictionary(bossDict);
					// The in-memory key is rebuilt from the entry's bossNumber, because
					// ToDictionary writes only the values.
					gameData.BossSaveData[bossSaveData.bossNumber] = bossSaveData;
				}
			}

			gameData.ItemSaveData = new Dictionary<string, ItemSaveData>();
			if (dict.ContainsKey(Properties.ItemSaveData))
			{
				List<object> itemsDicts = DataFactoryHelper.GetDictionaryList<object>(dict, Properties.ItemSaveData);

				foreach (Dictionary<string, object> itemsDict in itemsDicts)
				{
					ItemSaveData itemSaveData = ItemSaveDataFactory.FromDictionary(itemsDict);
					// Only owned items were saved, so items missing here should be treated as not
					// owned.
					gameData.ItemSaveData[itemSaveData.id] = itemSaveData;
				}
			}

			gameData.PowerUpSaveData = new Dictionary<PowerUpType, PowerUpSaveData>();
			if (dict.ContainsKey(Properties.PowerUpSaveData))
			{
				List<object> powerUpDicts = DataFactoryHelper.GetDictionaryList<object>(dict, Properties.PowerUpSaveData);

				foreach (Dictionary<string, object> powerUpDict in powerUpDicts)
				{
					PowerUpSaveData powerUpSaveData = PowerUpSaveDataFactory.FromDictionary(powerUpDict);
					// Keyed by the entry's power-up type, so at most one entry per type survives
					// and a later duplicate wins.
					gameData.PowerUpSaveData[powerUpSaveData.powerUpType] = powerUpSaveData;
				}
			}

			gameData.AchievementSaveData = new Dictionary<string, AchievementSaveData>();
			if (dict.ContainsKey(Properties.AchievementSaveData))
			{
				List<object> achievementDicts = DataFactoryHelper.GetDictionaryList<object>(dict, Properties.AchievementSaveData);

				foreach (Dictionary<string, object> achievementDict in achievementDicts)
				{
					AchievementSaveData achievementSaveData = AchievementSaveDataFactory.FromDictionary(achievementDict);
					// Keyed by achievement id; achievements never collected are absent because
					// they were not saved.
					gameData.AchievementSaveData[achievementSaveData.id] = achievementSaveData;
				}
			}

			// The crate list keeps the saved order and any duplicates, since nothing is keyed
			// here.
			gameData.DroppedCrateSaveData = new List<DroppedCrateData>();
			if (dict.ContainsKey(Properties.DroppedCrateSaveData))
			{
				List<object> droppedCrateDicts = DataFactoryHelper.GetDictionaryList<object>(dict, Properties.DroppedCrateSaveData);

				foreach (Dictionary<string, object> droppedCrateDict in droppedCrateDicts)
				{
					DroppedCrateData data = DroppedCrateDataFactory.FromDictionary(droppedCrateDict);
					gameData.DroppedCrateSaveData.Add(data);
				}
			}

			return gameData;
		}

		/// <summary>
		/// Serializes through ToDictionary, so the same filters apply: unpurchased upgrades,
		/// unowned items, unused power-ups and uncollected achievements are not in the JSON.
		/// </summary>
		public static string ToJSON(GameData data)
		{
			Dictionary<string, object> dict = ToDictionary(data);
			return JsonHelper.Serialize(dict);
		}

		/// <summary>
		/// Deserializes to a dictionary and then rebuilds through FromDictionary.
		/// </summary>
		public static GameData FromJSON(string json)
		{
			Dictionary<string, object> dict = JsonHelper.Deserialize<Dictionary<string, object>>(json);

			// When JsonHelper returns null for the text, this returns null instead of a default
			// GameData, so callers must check for null before use.
			if (dict == null)
			{
				return null;
			}
			else
			{
				return FromDictionary(dict);
			}
		}
	}
}
