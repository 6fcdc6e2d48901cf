/*
 * Builds PlayerTrackingData snapshots by copying values from GameData and from the app, cycle,
 * income, fight, boss, ad and push notification managers at the moment of the call. Snapshot keeps
 * GameDataManager.Instance.Data in a local and also reads the same property directly for the ad,
 * purchase and gem fields. A few values are derived rather than copied, such as elapsed hours, the
 * highest current business level and the main boss level. ToJson is the serialization path that
 * PlayerTrackingData.ToJson uses.
 */
using UnityEngine;

namespace Core.Model
{
    public class PlayerTrackingDataFactory
    {

        public static PlayerTrackingData Snapshot()
        {
            GameData data = GameDataManager.Instance.Data;

            PlayerTrackingData snap = new PlayerTrackingData();

            // One time value is captured for the elapsed-time fields so they agree with each
            // other; snapshotId and clientCreatedTs call TimeHelper.Now again and can differ from
            // it slightly.
            double now = TimeHelper.Now;

            // Random here is UnityEngine.Random through the using directive; the random term
            // varies the hashed input, so two snapshots taken at the same time for the same player
            // still get different ids with high probability.
            snap.snapshotId = CryptoHelper.Sha1(TimeHelper.Now.ToString() + Random.Range(0, 4000000000000f).ToString() + App.Instance.PlayerId);
            snap.clientCreatedTs = TimeHelper.Now;
            snap.clientInstallTs = data.TimeOfInstall;

            snap.playerId = App.Instance.PlayerId;

            snap.isCheater = App.IsCheater;

            // The division by 3600 turns a seconds difference into hours, e.g. an install 7200
            // seconds ago yields 2.
            snap.hoursSinceInstall = (now - data.TimeOfInstall) / 3600;
            snap.hoursSinceLastCycle = (GameCycleManager.Instance.CycleNumber == 0) ? snap.hoursSinceInstall : (now - data.TimeLastCycled) / 3600;  // if first time cycling, hoursSinceInstall and hoursSinceLastCycle should be the same
            snap.secondsIntoSession = now - data.TimeSessionStarted;
            snap.adsViewed = GameDataManager.Instance.Data.TotalAdsViewed;
            snap.secondsUntil2xIdleAvialable = WatchAdFor2xIdleDialog.secondsUntilAvailable;

            snap.adId = RallafenAdManager.GetAdId();

            snap.numPurchases = GameDataManager.Instance.Data.TotalPurchaseCount;
            snap.totalMoneySpent = GameDataManager.Instance.Data.TotalMoneySpent;
            snap.totalGemsSpent = GameDataManager.Instance.Data.TotalGemsSpent;

            snap.gemsSpentThisCycle = GameDataManager.Instance.Data.GemsSpentThisCycle;
            snap.freeGemsSpentThisCycle = GameDataManager.Instance.Data.FreeGemsSpentThisCycle;
            snap.paidGemsSpentThisCycle = GameDataManager.Instance.Data.PaidGemsSpentThisCycle;


            snap.gemBalance = GameDataManager.Instance.Data.GemsBalance;
            snap.freeGemBalance = GameDataManager.Instance.Data.FreeGemsBalance;
            snap.paidGemBalance = GameDataManager.Instance.Data.PaidGemsBalance;


            // Unity's SystemInfo supplies the device identifier and the operating system string.
            snap.deviceId = SystemInfo.deviceUniqueIdentifier;
            snap.platform = App.Instance.Platform;
            snap.os = SystemInfo.operatingSystem;
            snap.appVersion = App.Instance.Version;

            snap.configVersion = GameConstants.Instance.configVersion;

            snap.totalSessionCount = data.SessionCount;
            snap.sessionCountThisCycle = data.SessionCountThisCycle;
            snap.cycleCount = GameCycleManager.Instance.CycleNumber;
            snap.netWorth = data.NetWorth;
            // The cycle goal, progress and time until eligible come from GameCycleManager rather
            // than from GameData.
            snap.netWorthGoal = GameCycleManager.Instance.CycleNetWorthRequirement;
            snap.netWorthProgress = GameCycleManager.Instance.CycleNetWorthProgress;
            snap.timeUntilCycle = GameCycleManager.Instance.TimeUntilCycleEligible;

            // Business income per second is the live profit rate from IdleIncomeManager.
            snap.businessIncomePerSecond = IdleIncomeManager.Instance.ProfitPerSecond;
            snap.businessIncomeThisCycle = data.BusinessIncomeThisCycle;
            snap.businessIncomeThisSession = data.BusinessIncomeThisSession;
            snap.totalSpentOnBusinessesThisCycle = data.TotalSpentOnBusinessesThisCycle;
            snap.spentOnBusinessesThisSession = data.SpentOnBusinessesThisSession;
            snap.highestBusinessLevel = data.HighestBusinessLevelAllSessions;
            snap.businessLevelUpsPurchasedThisSession = data.BusinessLevelUpsPurchasedThisSession;
            snap.businessLevelUpsPurchasedThisCycle = data.BusinessLevelUpsPurchasedThisCycle;
            snap.businessLevelUpsPurchasedTotal = data.BusinessLevelUpsPurchasedTotal;

            // Starts at 0 and rises to the largest current upgradeLevel, so it stays 0 with no
            // businesses; levels 12, 40 and 7 give 40.
            snap.highestBusinessLevelThisCycle = 0;
            var businesses = BusinessFactory.AllBusinesses;
            foreach (var biz in businesses)
            {
                if (biz.data.upgradeLevel > snap.highestBusinessLevelThisCycle)
                {
                    snap.highestBusinessLevelThisCycle = biz.data.upgradeLevel;
                }
            }

            snap.randomDropIncomeThisCycle = data.RandomDropIncomeThisCycle;
            snap.randomDropIncomeThisSession = data.RandomDropIncomeThisSession;
            snap.upgradesPurchasedThisCycle = data.UpgradesPurchasedThisCycle;
            snap.upgradesPurchasedThisSession = data.UpgradesPurchasedThisSession;
            snap.spentOnUpgradesThisCycle = data.SpentOnUpgradesThisCycle;
            snap.spentOnUpgradesThisSession = data.SpentOnUpgradesThisSession;

            snap.playerStrength = FightDataManager.Instance.PlayerStrength;
            // bossLevel is the current main boss number from BossManager, separate from the killed
            // records below.
            snap.bossLevel = BossManager.Instance.CurrentMainBossNumber;
            snap.bossesKilled = data.FightSaveData.TotalBossesKilled;
            snap.bossesKilledThisCycle = data.FightSaveData.BossesKilledThisCycle;
            snap.bossesKilledThisSession = data.FightSaveData.BossesKilledThisSession;
            snap.highestBossLevelAllSessions = data.FightSaveData.HighestBossNumberKilled;
            // Example: HighestBossNumberKilled 37 divides to 3.7 and floors to 3.
            snap.highestMainBossLevelAllSessions = Mathf.FloorToInt(data.FightSaveData.HighestBossNumberKilled / 10f);
            snap.staminaSpentThisCycle = data.FightSaveData.StaminaSpentThisCycle;
            snap.staminaSpentThisSession = data.FightSaveData.StaminaSpentThisSession;
            snap.totalStaminaSpent = data.FightSaveData.TotalStaminaSpent;
            snap.totalAttackDamage = data.FightSaveData.TotalAttackDamage;
            snap.attackDamageThisCycle = data.FightSaveData.AttackDamageThisCycle;
            snap.attackDamageThisSession = data.FightSaveData.AttackDamageThisSession;
            snap.fightIncomeThisCycle = data.FightSaveData.FightIncomeThisCycle;
            snap.fightIncomeThisSession = data.FightSaveData.FightIncomeThisSession;
            // Mathf.RoundToInt on the float-converted stamina gives whole units, so 4.6 becomes 5.
            snap.staminaBalance = Mathf.RoundToInt((float)data.FightSaveData.StaminaBalance);
            snap.maxStamina = FightDataManager.Instance.maxStamina;
            snap.timeUntilStaminaFull = Mathf.RoundToInt((float)FightDataManager.Instance.TimeUntilStaminaFull);

            snap.oneSignalPlayerId = RallafenOneSignalManager.OneSignalPlayerId;
            snap.pnToken = PushNotifHelper.PushNotifToken;
            snap.pnsEnabled = data.GameOptions.PushNotificationsEnabled;

            snap.afCampaign = data.AttributionData.afCampaign;
            snap.afStatus = data.AttributionData.afStatus;
            snap.afMediaSource = data.AttributionData.afMediaSource;

            // Embeds the persisted game data as JSON next to the summary fields, so the snapshot
            // carries the full saved state.
            snap.gameDataJson = GameData.JsonFromPersistence;

            return snap;
        }


        public static string ToJson(PlayerTrackingData data)
        {
            // JsonUtility serializes the public fields of the [Serializable] class into compact,
            // non-indented JSON.
            return JsonUtility.ToJson(data);
        }
    }
}
