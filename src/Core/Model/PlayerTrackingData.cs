/*
 * Serializable analytics snapshot of one player's state: identity, spend and gem balances, device
 * data, and cycle, tap, business, upgrade and fight statistics, plus push notification and
 * attribution fields. PlayerTrackingDataFactory.Snapshot fills the fields from the live game
 * managers, and ToJson serializes the whole object through JsonUtility, so only public fields of
 * serializable types reach the output.
 */
using System;

namespace Core.Model
{

    [Serializable]
    public class PlayerTrackingData
    {

        /// <summary>
        /// Snapshot sets this to a SHA-1 of the current time, a random number and the player id.
        /// </summary>
        public string snapshotId;

        /// <summary>
        /// The full persisted game data as JSON, carried inside the snapshot.
        /// </summary>
        public string gameDataJson;

        public string playerId;
        public string adId;

        public bool isCheater;
        /// <summary>
        /// Snapshot derives the hour fields by dividing differences of TimeHelper.Now values by
        /// 3600.
        /// </summary>
        public double hoursSinceInstall;
        public double hoursSinceLastCycle;    // if this is the first cycle, use hoursSinceInstall
        public double secondsIntoSession;
        public double clientCreatedTs;
        public double clientInstallTs;
        public int adsViewed;
        public double secondsUntil2xIdleAvialable;

        public int numPurchases;
        public double totalMoneySpent;
        public int totalGemsSpent;

        /// <summary>
        /// Gem spend per cycle is kept as a total plus its separate free and paid parts, and the
        /// balances below are split the same way.
        /// </summary>
        public int gemsSpentThisCycle;
        public int freeGemsSpentThisCycle;
        public int paidGemsSpentThisCycle;


        public int gemBalance;
        public int freeGemBalance;
        public int paidGemBalance;


        // device tracking
        public string deviceId;
        public string platform;     // iOS|Android|WinPhone|etc...
        public string os;           // iPhoneOS 7.1|Android 5.1|etc...
        public string appVersion;

        public string configVersion;    // GameConstants version

        // cycle tracking
        public int totalSessionCount;
        public int sessionCountThisCycle;
        public int cycleCount;
        public double netWorth;
        public double netWorthGoal;
        public double netWorthProgress;
        public double timeUntilCycle;

        // tap tracking
        public double tapIncomeTotal;
        public double tapIncomeThisCycle;
        public double tapIncomeThisSession;
        public int tapLevelThisCycle;
        public double incomePerTap;

        // business tracking
        public double businessIncomePerSecond;
        public double businessIncomeThisSession;
        public double businessIncomeThisCycle;
        public double totalSpentOnBusinessesThisCycle;
        public double spentOnBusinessesThisSession;
        /// <summary>
        /// highestBusinessLevel is the all-sessions record, while highestBusinessLevelThisCycle is
        /// the largest current upgradeLevel among all businesses at snapshot time.
        /// </summary>
        public int highestBusinessLevel;
        public int highestBusinessLevelThisCycle;
        public int businessLevelUpsPurchasedThisSession;
        public int businessLevelUpsPurchasedThisCycle;
        public int businessLevelUpsPurchasedTotal;

        // upgrade tracking
        public double upgradesPurchasedThisCycle;
        public double spentOnUpgradesThisCycle;
        public double upgradesPurchasedThisSession;
        public double spentOnUpgradesThisSession;

        public double randomDropIncomeThisCycle;
        public double randomDropIncomeThisSession;

        // gun fight tracking
        public double playerStrength;
        public double strengthInDroppedItems;
        public double fightIncomeThisCycle;
        public double fightIncomeThisSession;
        public int bossesKilled;
        public int bossesKilledThisCycle;
        public int bossesKilledThisSession;
        public int staminaSpentThisCycle;
        public int bossLevel;
        /// <summary>
        /// Filled by Snapshot from the highest boss number killed, scaled down by ten;
        /// highestBossLevelAllSessions keeps the raw number.
        /// </summary>
        public int highestMainBossLevelAllSessions;
        public int highestBossLevelAllSessions;
        public double staminaSpentThisSession;
        public double totalStaminaSpent;
        public double totalAttackDamage;
        public double attackDamageThisCycle;
        public double attackDamageThisSession;
        /// <summary>
        /// Snapshot rounds the stamina balance and the time until full stamina to whole numbers.
        /// </summary>
        public int staminaBalance;
        public int maxStamina;
        public int timeUntilStaminaFull;

        public string botVersion;

        public string oneSignalPlayerId;
        public string pnToken;
        public bool pnsEnabled;

        // attribution tracking
        public string afCampaign;
        public string afMediaSource;
        public string afStatus;

        /// <summary>
        /// Delegates to PlayerTrackingDataFactory.ToJson, so serialization has a single code path.
        /// </summary>
        public string ToJson()
        {
            return PlayerTrackingDataFactory.ToJson(this);
        }
    }
}
