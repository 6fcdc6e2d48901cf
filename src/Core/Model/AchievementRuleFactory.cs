/*
 * Turns each loaded Achievement into the rule object that measures it, choosing the rule class by
 * the achievement's id string. Every rule reads one live number from the game's data managers as
 * PlayerValue, and Achievement compares it with the target for the next uncollected level to
 * decide claimability and progress. Several rules also override Description, either to show only
 * the target or to blank the player's value, so their config text must use the matching
 * placeholders.
 */
using UnityEngine;
using Core.Model;

namespace Core.Model
{
    public static class AchievementRuleFactory
    {
        public static AchievementRuleBase FromAchievement(Achievement achievement)
        {
            // Ids are matched as exact, case-sensitive strings. The three boost ids and the three
            // boost level ids each share one class, told apart by the PowerUpType passed in.
            switch(achievement.id) {
                case "trucks":return new ArmoredTruckCollectAchievement(achievement);
                case "weapons":return new WeaponsCollectedAchievement(achievement);
                case "business_level":return new BusinessLevelAchievement(achievement);
                case "cash_in":return new CashInAchievement(achievement);
                case "net_worth":return new NetWorthAchievement(achievement);
                case "boost_attack":return new PowerupActivatedAchievement(achievement, PowerUpType.AmmoBooster);
                case "boost_business":return new PowerupActivatedAchievement(achievement, PowerUpType.BusinessBooster);
                case "boost_autoattack":return new PowerupActivatedAchievement(achievement, PowerUpType.AutoAttack);
                case "boost_attack_level":return new PowerUpLevelAchievement(achievement, PowerUpType.AmmoBooster);
                case "boost_business_level":return new PowerUpLevelAchievement(achievement, PowerUpType.BusinessBooster);
                case "boost_autoattack_level":return new PowerUpLevelAchievement(achievement, PowerUpType.AutoAttack);
                case "boss_kills":return new TotalBossesKilledAchievement(achievement);
                case "upgrade":return new UpgradesPurchasedAchievement(achievement);
                case "profit":return new CashPerSecondAchievement(achievement);
                case "ammo":return new AmmoUsedAchievement(achievement);
                case "power":return new PlayerStrengthAchievement(achievement);
                case "punches":return new PunchCountAchievement(achievement);
                case "caught_crates":return new CaughtCrateCountAchievement(achievement);
            }

            // Any id not listed, including a null id, which matches no case, lands here. That rule
            // reports -1, so it stays below any positive target and never becomes claimable, and
            // its description is a fixed text.
            return new AchievementNotYetImpelemented(achievement);
        }
    }



    class ArmoredTruckCollectAchievement : AchievementRuleBase
    {
        public ArmoredTruckCollectAchievement(Achievement a) : base(a) {}
       
        public override double PlayerValue {
            // Counts RandomDropsCollected from the game data. The base Description shows both the
            // player's value and the target.
            get { return GameDataManager.Instance.Data.RandomDropsCollected; }
        }
    }

    class WeaponsCollectedAchievement : AchievementRuleBase
    {
        public WeaponsCollectedAchievement(Achievement a) : base(a) {}
       
        public override double PlayerValue {
            get { return FightDataManager.Instance.WeaponsCount; }
        }
    }

    class BusinessLevelAchievement : AchievementRuleBase
    {
        public BusinessLevelAchievement(Achievement a) : base(a) {}
        public override string Description {
            get {
                // Passes only the target, so it fills {0}. A config description for this id that
                // still contains {1} would make string.Format throw a FormatException.
                return string.Format(config.description, AchievementTargetFormatted);
            }
        }

        public override double PlayerValue {
            get { return GameDataManager.Instance.Data.HighestSharedBusinessLevelOverall; }
        }
    }
    
    class CashInAchievement : AchievementRuleBase
    {
        public CashInAchievement(Achievement a) : base(a) {}
         public override double PlayerValue {
            // Uses the CycleNumber itself as the count, so level targets are compared against how
            // many cycles have been reached.
            get { return GameDataManager.Instance.Data.CycleNumber; }
        }
    }

    class NetWorthAchievement : AchievementRuleBase
    {
        public NetWorthAchievement(Achievement a) : base(a) {}
        public override string Description {
            get {
                return string.Format(config.description, AchievementTargetFormatted);
            }
        }

        public override double PlayerValue {
            get { return GameDataManager.Instance.Data.NetWorth; }
        }
    }
    class PowerupActivatedAchievement : AchievementRuleBase
    {
        private PowerUpType powerUpType;
        /// <summary>
        /// The PowerUpType is fixed at construction. This lets one class serve the attack, business
        /// and auto attack boosts.
        /// </summary>
        public PowerupActivatedAchievement(Achievement a, PowerUpType upType) : base(a) {
            powerUpType = upType;
        }


        public override string Description {
            get {
                return string.Format(config.description, AchievementTargetFormatted);
            }
        }

        public override double PlayerValue {
            get {
                // Looks the power up up again on every read, so the value always reflects its
                // current save data.
                PowerUp pu = PowerUpFactory.ByType(powerUpType);
                return pu.data.totalTimesActivated;
            }
        }
    }
    class PowerUpLevelAchievement : AchievementRuleBase
    {
        private PowerUpType powerUpType;
        public PowerUpLevelAchievement(Achievement a, PowerUpType upType) : base(a) {
            powerUpType = upType;
        }


        public override string Description {
            get {
                 return string.Format(config.description, AchievementTargetFormatted);
            }
        }

        public override double PlayerValue {
            get {
                PowerUp pu = PowerUpFactory.ByType(powerUpType);
                // Reads the highest level ever activated, not the activation count that
                // PowerupActivatedAchievement reads.
                return pu.data.highestLevelActivated;
            }
        }
    }
    class TotalBossesKilledAchievement : AchievementRuleBase
    {
        public TotalBossesKilledAchievement(Achievement a) : base(a) {}

        public override Sprite IconSprite {
            get { return ResourceDataManager.LoadSprite(targetBossConfig.imageName); }
        }

        public override string Description
        {
            // Names the target boss instead of showing numbers, so the config text needs only {0}.
            get { return string.Format(config.description, targetBossConfig.name); }
        }

        // get the highest boss killed, but don't include henchmen
        public override double PlayerValue {
            // This is compared directly with achievement.targetValue, not with targetBossNumber.
            get { return GameDataQuery.HighestBossKilledExcludingHenchmen; }
        }

        // we don't want a fractional progress bar, so do a simple check to match what is shown in
        // the achievement panel
        public override double PlayerProgress {
            get { 
                // Progress is all or nothing. For example, with a target of 3, a value of 2 gives
                // 0 even though the ratio would be about 0.67.
                if(PlayerValue >= achievement.targetValue) {
                    return 1;
                } 
                else {
                    return 0;
                }
            }
        }


        // since this is divided by 10 because it lets us use integers in excel,  we need to turn it 
        // back into a boss number here
        private int targetBossNumber
        {
            get {
                // Truncates the target before scaling it by 10. A target of 3 picks boss 30, and
                // 2.7 also picks boss 20. Every result is a multiple of 10, which is the case
                // isHenchman treats as a main boss.
                int levels = Mathf.FloorToInt((float) achievement.targetValue);
                return levels * 10;
            }
        }

        private BossConfig targetBossConfig
        {
            get {
                // Runs on every IconSprite and Description read, so each one looks up the config
                // again.
                return BossConfigFactory.ByBossNumber(targetBossNumber);
            }
        }
    }
    class UpgradesPurchasedAchievement : AchievementRuleBase
    {
        public UpgradesPurchasedAchievement(Achievement a) : base(a) {}

        public override string Description
        {
            get {
                // Puts an empty string into {0} so the player's value is not shown. {1} gets the
                // target through LetterSuffix with 1 instead of the base's 2.
                return string.Format(config.description, string.Empty, NumberFormat.LetterSuffix(achievement.targetValue, 1));
            }
        }

        public override double PlayerValue {
            // Counts only upgrades purchased in the current cycle, unlike most rules here, which
            // use lifetime or highest-ever totals.
            get { return GameDataQuery.Data.UpgradesPurchasedThisCycle; }
        }
    }
    class CashPerSecondAchievement : AchievementRuleBase
    {
        public CashPerSecondAchievement(Achievement a) : base(a) {}

        #region overrides of base

        public override double PlayerValue {
            // Relies entirely on the base Description and ratio-based PlayerProgress, so the bar
            // fills as the highest profit per second approaches the target.
            get {return GameDataQuery.Data.HighestProfitPerSecondOverall; }
        }
        #endregion
    }
    class PlayerStrengthAchievement : AchievementRuleBase
    {
        public PlayerStrengthAchievement(Achievement a) : base(a) {}

        #region overrides of base
        public override double PlayerValue {
            get {return FightDataManager.Instance.PlayerStrength; }
        }
        #endregion
    }

    class AmmoUsedAchievement : AchievementRuleBase
    {
        public AmmoUsedAchievement(Achievement a) : base(a) {}

        #region overrides of base
        public override string Description
        {
            get {
                return string.Format(config.description, string.Empty, NumberFormat.LetterSuffix(achievement.targetValue, 1));
            }
        }

        public override double PlayerValue {
            // Ammo use is measured by TotalStaminaSpent from the fight data.
            get {return FightDataManager.Instance.fightGameData.TotalStaminaSpent;}
        }
        #endregion
    }
    class PunchCountAchievement : AchievementRuleBase
    {
        public PunchCountAchievement(Achievement a) : base(a) {}

        #region overrides of base
        public override string Description
        {
            get {
                // Same layout as the upgrade rule, with the player's value blanked, but the target
                // is formatted with 0 instead of 1.
                return string.Format(config.description, string.Empty, NumberFormat.LetterSuffix(achievement.targetValue, 0));
            }
        }

        public override double PlayerValue {
            get {return FightDataManager.Instance.fightGameData.PunchCountTotal; }
        }
        #endregion
    }

    class CaughtCrateCountAchievement : AchievementRuleBase
    {
        public CaughtCrateCountAchievement(Achievement a) : base(a) {}

        #region overrides of base
        public override string Description
        {
            get {
                return string.Format(config.description, string.Empty, NumberFormat.LetterSuffix(achievement.targetValue, 0));
            }
        }

        public override double PlayerValue {
            // Reads a lifetime crate count, so progress is never lost between cycles.
            get {return GameDataQuery.Data.CaughtCratesTotalCount; }
        }
        #endregion
    }
}
