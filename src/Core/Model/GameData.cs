/*
 * Holds the whole saved player state as one serializable object, along with the bookkeeping that
 * goes with it. Cash and gem changes go through the increment and decrement methods so that
 * running totals and per-cycle spend counters move with the balances. LoadFromPersistence decrypts
 * the main save, falls back to a backup and then to fresh starting values. Save stamps the time
 * and writes the JSON built by GameDataFactory. ResetFromCycle and SessionEnded clear the
 * per-cycle and per-session counters, and each takes a tracking snapshot first so the values are
 * recorded before they are zeroed.
 */
using UnityEngine;
using System.Collections.Generic;
using Core.Model;

namespace Core.Model
{
	[System.Serializable]
	public class GameData 
	{
		#region constants
		/// <summary>
		/// Name of the main encrypted save. LoadFromPersistence writes the backup key only after
		/// the main save has parsed, so the backup holds JSON that was readable when it was
		/// written.
		/// </summary>
		public const string PersistenceKey = "game";
		public const string PersistenceBackupKey = "bak.game";
		#endregion
		
		#region "Saved Data"

		// registration
		public string PlayerId;
		public string ServerAuthToken;
		public bool HasCompletedTutorial;

		// skills data
		public SkillsSaveData SkillsData = new SkillsSaveData();
		/// <summary>
		/// The setter is protected, so code outside this class changes cash only through
		/// IncrementCash and DecrementCash.
		/// </summary>
		public double CashBalance { get; protected set; }
		/// <summary>
		/// Apart from the resets, only IncrementCash moves this in step with cash; DecrementCash
		/// leaves it alone.
		/// </summary>
		public double NetWorth;

		// business save data
		public Dictionary<string, BusinessSaveData> BusinessSaveData = new Dictionary<string, BusinessSaveData>();
		public Dictionary<string, BusinessUpgradeSaveData> BusinessUpgradeSaveData = new Dictionary<string, BusinessUpgradeSaveData>();

		// power-up save data
		public Dictionary<PowerUpType, PowerUpSaveData> PowerUpSaveData = new Dictionary<PowerUpType, PowerUpSaveData>();

		// bonuses and timestamps
		public double TimeWatchAdProfitBonusStarted;
		public double TimeLastSeen;
		public int CycleNumber;
		public double TimeLastSaved;
		public double TimeSessionStarted;
		public double TimeOfInstall;
		public double TimeLastCycled;
		public int SessionCount;
		public int SessionCountThisCycle;
		public int AdsWatchedThisSession;
		public double GameplayTime;
		
		public double BusinessIncomeThisCycle;
		public double BusinessIncomeThisSession;
		public double TotalSpentOnBusinessesThisCycle;
		public double SpentOnBusinessesThisSession;
		public double HighestProfitPerSecondOverall;
		public int HighestBusinessLevelAllSessions;
		public int BusinessLevelUpsPurchasedThisSession;
		public int BusinessLevelUpsPurchasedThisCycle;
		public int BusinessLevelUpsPurchasedTotal;
		public int NumIncomeMultipliersPurchased;
		public int NumDamageMultipliersPurchased;
		public bool HasLikedOnFb;
		public bool HasFollowedOnTwitter;

		public int HighestSharedBusinessLevelOverall = 0;
		public int HighestSharedBusinessLevelThisCycle = 0;

		public double RandomDropsCollected;
		public double RandomDropIncomeThisCycle;
		public double RandomDropIncomeThisSession;

		public int UpgradesPurchasedThisCycle;
		public int UpgradesPurchasedThisSession;
		public double SpentOnUpgradesThisCycle;
		public double SpentOnUpgradesThisSession;
		public int CaughtCratesTotalCount = 0;

		/// <summary>
		/// Gems are split into a free pool and a paid pool. GemsBalance is their sum, and
		/// DecrementGems spends free gems first.
		/// </summary>
		public int FreeGemsBalance;
		public int PaidGemsBalance;
		public int TotalGemsSpent;
		public int PaidGemsSpentThisCycle;
		public int FreeGemsSpentThisCycle;

		// purchases
		public int TotalPurchaseCount;
		public double TotalMoneySpent;
		#endregion

		#region fight data
		// fight data
		public FightSaveData FightSaveData = new FightSaveData();

		public List<DroppedCrateData> DroppedCrateSaveData = new List<DroppedCrateData>();

		public Dictionary<int, BossSaveData> BossSaveData = new Dictionary<int, BossSaveData>();
		/// <summary>
		/// Boss numbers start at 1. ResetFromCycle sets CurrentBossNumber back to 1 but keeps
		/// HighestBossReached.
		/// </summary>
		public int CurrentBossNumber = 1;
		public int HighestBossReached = 1;

		public int TotalAdsViewed = 0;

		public Dictionary<string, ItemSaveData> ItemSaveData = new Dictionary<string, ItemSaveData>();

		public Dictionary<string, AchievementSaveData> AchievementSaveData = new Dictionary<string, AchievementSaveData>();

		#endregion

		#region options data
		// game options
		public GameOptionsSaveData GameOptions = new GameOptionsSaveData();

		// - attribution
		public InstallAttributionData AttributionData = new InstallAttributionData();
		#endregion

		#region "methods"
		// ----------------
		// adds (or subtracts if its a negative value) an amount of cash to the player's balance
		public double IncrementCash(double amount)
		{
			CashBalance += amount;
			NetWorth += amount;

			return CashBalance;
		}

		// removes an amount from the player's balance
		public double DecrementCash(double amount)
		{
			// Net worth is not lowered here, so IncrementCash(100) followed by DecrementCash(40)
			// leaves cash at 60 and net worth at 100.
			CashBalance -= amount;

			return CashBalance;
		}

		// removes an amount of gems from the player's balance, logs an error if they dont have enough
		public int DecrementGems(int amount)
		{
			// If the request is more than free plus paid, nothing is changed and 0 is returned
			// instead of the balance.
			if(amount > GemsBalance) {
				Debug.LogError("Attempt to remove more gems than are available!");
				return 0;
			}

			// The lifetime total is counted before the split, so it grows by the full amount
			// whichever pool pays.
			TotalGemsSpent += amount;

			// Example with free 5, paid 10 and amount 8: free pays 5 (free becomes 0,
			// FreeGemsSpentThisCycle +5), and the remaining 3 come from paid (paid becomes 7,
			// PaidGemsSpentThisCycle +3), so the method returns 7.
			int remainingToDecrement = amount;

			// first use our free gems
			if(FreeGemsBalance > 0) {
				if(FreeGemsBalance >= remainingToDecrement) {
					FreeGemsBalance -= remainingToDecrement;
					FreeGemsSpentThisCycle += remainingToDecrement;
					remainingToDecrement = 0;
				} else {
					remainingToDecrement -= FreeGemsBalance;
					FreeGemsSpentThisCycle += FreeGemsBalance;
					FreeGemsBalance = 0;
				}
			}

			// subtract anything left from bought gems
			PaidGemsBalance -= remainingToDecrement;
			PaidGemsSpentThisCycle += remainingToDecrement;

			return GemsBalance;
		}

		// adds an amount of gems to the player's balance, either as "free" or purchased
		public int IncrementGems(int amount, bool areFree)
		{
			// The flag alone picks the pool. Gains never touch the per-cycle spend counters.
			if(areFree)
				FreeGemsBalance += amount;
			else
				PaidGemsBalance += amount;

			return GemsBalance;
		}

		// returns the number of total gems the player has access to (free + purchased)
		public int GemsBalance { get { return FreeGemsBalance + PaidGemsBalance; } }
		/// <summary>
		/// Sum of the two per-cycle counters that DecrementGems feeds and ResetFromCycle zeroes.
		/// </summary>
		public int GemsSpentThisCycle { get { return FreeGemsSpentThisCycle + PaidGemsSpentThisCycle; } }

		// ----------------
		// saves the game data to encrypted file
		public void Save()
		{
			// Stamped before serializing so the saved JSON carries its own save time.
			TimeLastSaved = Core.Utils.TimeHelper.Now;
			string json = GameDataFactory.ToJSON(this);
			Persistence.EncryptToFile(PersistenceKey, json);
		}

		// gets raw json saved
		public static string JsonFromPersistence {
			get {
				// Decrypts the main save without parsing it and returns whatever Persistence gives
				// back.
				return Persistence.DecryptFromFile(PersistenceKey);
			}
		}

		/// <summary>
		/// Minimum gap between two server reports of unreadable save data, read from GameConstants
		/// with 3600 as the default.
		/// </summary>
		protected static double timeBetweenPersistenceErrorReports {
			get {
				return GameConstants.Instance.GetDouble("timeBetweenPersistenceErrorReports", 3600);
			}
		}

		protected static double timeBetweenPersistenceBackup {
			get {
				return GameConstants.Instance.GetDouble("timeBetweenPersistenceBackup", 60*60); // once an hour
			}
		}

		/// <summary>
		/// Kept in Persistence under its own key rather than inside GameData, so the throttle still
		/// works when the game JSON cannot be read. It defaults to 0, so the first failure gets
		/// reported.
		/// </summary>
		static protected double TimeLastPersistenceErrorReported {
			get {
				return Persistence.GetDouble("tsLastPersistenceErrorReported", 0);
			}
			set {
				Persistence.SetDouble("tsLastPersistenceErrorReported", value);
			}
		}

		static protected double TimeLastPersistenceBackup {
			get {
				return Persistence.GetDouble("tsLastPersistenceBackup", 0);
			}
			set {
				Persistence.SetDouble("tsLastPersistenceBackup", value);
			}
		}

		// looks for a saved json file, loads it into a typed GameData object (or returns null)
		public static GameData LoadFromPersistence()
		{
			// Load order is main save, then backup, then fresh defaults; data stays null until one
			// of them parses.
			GameData data = null;
			if(Persistence.HasEncryptedFile(PersistenceKey)) {
				string json = Persistence.DecryptFromFile(PersistenceKey);

				// A null decrypt skips parsing and falls into the invalid-data path below, the
				// same as JSON that GameDataFactory cannot parse.
				if(json != null)
					data = GameDataFactory.FromJSON(json);

				// handle invalid data
				if(data == null) {
					Debug.LogError("INVALID GAME DATA JSON!!  json was: "+json);

					// we should report this game data
					if(Core.Utils.TimeHelper.TimeSince(TimeLastPersistenceErrorReported) > timeBetweenPersistenceErrorReports) {
						ApiRequest r = new ApiRequest("log_gamedata_error");
						r.AddField("device_id", App.Instance.DeviceId);
						r.AddField("platform", App.Instance.Platform);
						r.AddField("json", json);
						r.Send();

						TimeLastPersistenceErrorReported = Core.Utils.TimeHelper.Now;
					}
				} else if(Core.Utils.TimeHelper.TimeSince(TimeLastPersistenceBackup) > timeBetweenPersistenceBackup){
					// before we go let's save this save as a backup
					Debug.Log("Writing GameData backup");
					// The backup is refreshed only from JSON that has just parsed, and at most
					// once per backup interval, so an unreadable main save never replaces it.
					Persistence.EncryptToFile(PersistenceBackupKey, json);
					TimeLastPersistenceBackup = Core.Utils.TimeHelper.Now;
				}
			}

			// try backup data
			if(data == null && Persistence.HasEncryptedFile(PersistenceBackupKey)){
				// Reached when the main file is missing or failed to parse. The backup is accepted
				// whenever FromJSON returns non-null.
				Debug.LogWarning("Reverting to backup data file");
				string json = Persistence.DecryptFromFile(PersistenceBackupKey);
				if(json != null)
					data = GameDataFactory.FromJSON(json);
			}

			// if its still null let's setup the defaults
			if(data == null) {
				// The new defaults are saved at once, so the next load finds a main file.
				Debug.LogWarning("No GameData found in Persistence, loading defaults");
				data = new GameData();
				data.SetStartingValues();
				data.Save();
			}

			return data;
		}

		// called when no persisted data is found
		public void SetStartingValues()
		{
			Debug.Log("New account - setting starting values");
			// The id is a SHA1 of the current time, the device id and a random number, so it is
			// made on the device without any request.
			PlayerId = Core.Utils.CryptoHelper.Sha1(Core.Utils.TimeHelper.Now.ToString() + App.Instance.DeviceId + UnityEngine.Random.Range(0f, 1000000000000000f));
			HasCompletedTutorial = false;
			CashBalance = 0;
			NetWorth = 0;
			FightSaveData = new FightSaveData();
			// Fresh fight data starts with the configured base stamina.
			FightSaveData.IncrementStamina(GameConstants.Instance.baseStamina);
			BusinessSaveData = new Dictionary<string, BusinessSaveData>();
			BusinessUpgradeSaveData = new Dictionary<string, BusinessUpgradeSaveData>();
			BossSaveData = new Dictionary<int, BossSaveData>();
			GameOptions = new GameOptionsSaveData();
			DroppedCrateSaveData = new List<DroppedCrateData>();
			TimeOfInstall = Core.Utils.TimeHelper.Now;
			SkillsData = new SkillsSaveData();
			SessionCount = 1;
			GameplayTime = 0;
			SessionCountThisCycle = 1;
			TimeLastCycled = 0;
			TotalSpentOnBusinessesThisCycle = 0;
			HighestBusinessLevelAllSessions = 0;
			BusinessIncomeThisCycle = 0;
			BusinessIncomeThisSession = 0;
			SpentOnBusinessesThisSession = 0;
			RandomDropIncomeThisSession = 0;
			AdsWatchedThisSession = 0;
			RandomDropsCollected = 0;
			UpgradesPurchasedThisCycle = 0;
			UpgradesPurchasedThisSession = 0;
			SpentOnUpgradesThisCycle = 0;
			SpentOnUpgradesThisSession = 0;
			TotalPurchaseCount = 0;
			CaughtCratesTotalCount = 0;
			// Starting gems come from the startingGems constant and go into the free pool, so they
			// are spent before any bought gems.
			FreeGemsBalance = GameConstants.Instance.GetInt("startingGems", 0);
			PaidGemsBalance = 0;
			TotalPurchaseCount = 0;
			TotalMoneySpent = 0;
			TotalGemsSpent = 0;
			BusinessLevelUpsPurchasedThisSession = 0;
			BusinessLevelUpsPurchasedThisCycle = 0;
			BusinessLevelUpsPurchasedTotal = 0;
			TimeWatchAdProfitBonusStarted = 0;
			TimeLastSeen = Core.Utils.TimeHelper.Now;
			HighestSharedBusinessLevelThisCycle = 0;
			HighestSharedBusinessLevelOverall = 0;
			HighestBossReached = 1;
			CurrentBossNumber = 1;
			TotalAdsViewed = 0;
		
			NumIncomeMultipliersPurchased = 0;
			NumDamageMultipliersPurchased = 0;
		}

		// called on a cash-in callback to reset to initial values for the next cycle
		public void ResetFromCycle()
		{
			// The snapshot runs first so tracking records this cycle's figures before they are
			// cleared below.
			PlayerTrackingManager.Instance.Snapshot(PlayerTrackingManager.SnapshotReason.CashIn);

			Debug.Log("resetting from cash-in...");

			// reset the cash balance
			CashBalance = 0.0;

			// reset businesses and upgrades
			NetWorth = 0.0;
			// Gem balances, skills, lifetime totals and HighestBossReached are kept. Cash, net
			// worth, the business and boss tables and the cycle-scoped counters are reset.
			SessionCountThisCycle = 1;
			TimeLastCycled = Core.Utils.TimeHelper.Now;
			// FightSaveData does its own cycle reset.
			FightSaveData.ResetFromCycle();
			BusinessSaveData = new Dictionary<string, BusinessSaveData>();
			BusinessUpgradeSaveData = new Dictionary<string, BusinessUpgradeSaveData>();
			BossSaveData = new Dictionary<int, BossSaveData>();

			// reset stats for this cycle
			BusinessIncomeThisCycle = 0.0;
			RandomDropIncomeThisCycle = 0.0;
			TotalSpentOnBusinessesThisCycle = 0.0;
			SpentOnUpgradesThisCycle = 0.0;
			UpgradesPurchasedThisCycle = 0;
			FreeGemsSpentThisCycle = 0;
			PaidGemsSpentThisCycle = 0;
			BusinessLevelUpsPurchasedThisCycle = 0;
			HighestSharedBusinessLevelThisCycle = 0;
			CurrentBossNumber = 1;
		}

		// called when a session begins/resumes
		public void SessionStarted()
		{
			TimeSessionStarted = Core.Utils.TimeHelper.Now;
			
			// The session-start snapshot is deferred by 0.25 through CoroutineManager instead of
			// running inside this call.
			CoroutineManager.DoLater(() => 
			{
				PlayerTrackingManager.Instance.Snapshot(PlayerTrackingManager.SnapshotReason.SessionStart);
			}, 0.25f);
			
			
		}

		// called when we go to background        
		public void SessionEnded()
		{
			// The snapshot comes before the counters below are cleared, so it still sees this
			// session's totals.
			PlayerTrackingManager.Instance.Snapshot(PlayerTrackingManager.SnapshotReason.SessionEnd); 
			
			// SessionCount starts at 1 in SetStartingValues, so after this increment it is the
			// number of the next session.
			SessionCount++;
			SessionCountThisCycle++;
			
			FightSaveData.BossesKilledThisSession = 0;
			FightSaveData.FightIncomeThisSession = 0;
			FightSaveData.AttackDamageThisSession = 0;
			FightSaveData.PunchCountThisSession = 0;
			
			BusinessIncomeThisSession = 0;
			RandomDropIncomeThisSession = 0;
			SpentOnBusinessesThisSession = 0;
			UpgradesPurchasedThisSession = 0;
			SpentOnUpgradesThisSession = 0;
			AdsWatchedThisSession = 0;
			BusinessLevelUpsPurchasedThisSession = 0;
			// Marks when the app went to the background.
			TimeLastSeen = Core.Utils.TimeHelper.Now;
		}

		public string CashBalanceFormatted {
			get {
				// Formats the balance with a letter suffix and two decimals through NumberFormat.
				return NumberFormat.LetterSuffix(CashBalance, 2);
			}
		}
		#endregion
	}
}
