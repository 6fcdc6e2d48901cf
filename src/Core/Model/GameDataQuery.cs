/*
 * Static read-only queries over the current game state: cash, how many businesses, upgrades or
 * skills are affordable, boss progress, ammo, and how long until the next purchase. Every property
 * reads GameDataManager.Instance.Data or the factory lists again on each access, so nothing is
 * cached and each result reflects the moment of the call. The minimum-style properties start from
 * Double.MaxValue or Int32.MaxValue and return that sentinel when nothing qualifies.
 * TimeUntilCanAffordPurchase combines the count and minimum properties with the live profit rate
 * to estimate a wait.
 */
using Core.Model;
using System.Collections.Generic;
using System;
using UnityEngine;

namespace Core.Model
{
    public class GameDataQuery
    {

        /// <summary>
        /// Resolved through the singleton on every access rather than stored, so the properties
        /// below always read whichever GameData object the manager holds at call time.
        /// </summary>
        public static GameData Data
        {
            get
            {
                return GameDataManager.Instance.Data;
            }
        }

        public static double CashBalance
        {
            get
            {
                return Data.CashBalance;
            }
        }

        public static string CashBalanceFormatted
        {
            get
            {
                return Data.CashBalanceFormatted;
            }
        }


        /// <summary>
        /// The comparison is inclusive: with a balance of 100, CanAfford(100) is true and
        /// CanAfford(100.01) is false.
        /// </summary>
        public static bool CanAfford(double amount)
        {
            return CashBalance >= amount;
        }

        public static int CountBusinessesCanPurchase
        {
            get
            {
                int count = 0;

                var allBusinesses = BusinessFactory.AllBusinesses;

                foreach (var business in allBusinesses)
                {
                    // Counts only businesses not yet owned whose purchase price is affordable;
                    // owned ones are skipped even if canAffordPurchase is true.
                    if (!business.data.isPurchased && business.canAffordPurchase)
                    {
                        ++count;
                    }
                }

                return count;
            }
        }


        public static int CountBusinessesCanLevelUp
        {
            get
            {
                int count = 0;

                var allBusinesses = BusinessFactory.AllBusinesses;

                foreach (var business in allBusinesses)
                {
                    // The opposite filter to the purchase count: only owned businesses whose next
                    // level-up is affordable are counted.
                    if (business.data.isPurchased && business.canAffordUpgrade)
                    {
                        ++count;
                    }
                }

                return count;
            }
        }


        public static int CountUpgradesCanAfford
        {
            get
            {
                int count = 0;

                var allUpgrades = BusinessUpgradeFactory.AllUpgrades;

                foreach (var upgrade in allUpgrades)
                {
                    if (!upgrade.isPurchased && upgrade.canAfford)
                    {
                        ++count;
                    }
                }

                return count;
            }
        }


        public static double TimeSinceSessionStart
        {
            get
            {
                // Elapsed time is the difference of two TimeHelper values, so it is in whatever
                // unit TimeHelper.Now uses.
                return TimeHelper.Now - Data.TimeSessionStarted;
            }
        }


        public static List<Business> BusinessesOwned
        {
            get
            {
                // List.FindAll builds a new list on each access, so adding or removing entries in
                // the result leaves BusinessFactory.AllBusinesses unchanged.
                return BusinessFactory.AllBusinesses.FindAll(b => b.data.isPurchased);
            }
        }

        public static List<Business> BusinessesOwnedWithAutoCollect
        {
            get
            {
                return BusinessFactory.AllBusinesses.FindAll(b => b.data.isPurchased && b.isCollectionAutomated);
            }
        }


        public static double LowestBusinessLevelUpCost
        {
            get
            {
                var allBusinesses = BusinessFactory.AllBusinesses;
                double cost = Double.MaxValue;

                foreach (var business in allBusinesses)
                {
                    // Tapping businesses and unowned ones are ignored, so a game whose only owned
                    // business is tapping returns Double.MaxValue.
                    if (!business.isTapping && business.data.isPurchased && business.upgradeCost < cost)
                    {
                        cost = business.upgradeCost;
                    }
                }

                return cost;
            }
        }

        public static bool CanAffordAnyBusinessLevelUps
        {
            get
            {
                var allBusinesses = BusinessFactory.AllBusinesses;
                foreach (var business in allBusinesses)
                {
                    // Unlike CountBusinessesCanLevelUp this does not check isPurchased, and it
                    // stops at the first business whose canAffordUpgrade is true.
                    if (business.canAffordUpgrade)
                        return true;
                }

                return false;
            }
        }

        public static int LowestBusinessLevel
        {
            get
            {
                var allBusinesses = BusinessFactory.AllBusinesses;
                int level = Int32.MaxValue;

                foreach (var business in allBusinesses)
                {
                    // Skips tapping businesses but, unlike LowestBusinessLevelUpCost, includes
                    // ones not yet purchased; returns Int32.MaxValue when the list is empty or
                    // every business is tapping.
                    if (!business.isTapping && business.upgradeLevel < level)
                    {
                        level = business.upgradeLevel;
                    }
                }

                return level;
            }
        }

        public static double LowestUpgradeCost
        {
            get
            {

                double cost = Double.MaxValue;

                var upgradeConfigs = BusinessUpgradeConfigPrefab.Instance.Upgrades;
                foreach (var config in upgradeConfigs)
                {
                    // Configs are visited in list order and the break below ends the scan at the
                    // first visible, unpurchased one, so the result is that config's cost;
                    // starting from Double.MaxValue, any finite cost passes this comparison for
                    // the first candidate.
                    if (config.visibleInList && config.cost < cost)
                    {
                        // check if it's purchased
                        BusinessUpgrade upgrade = BusinessUpgradeFactory.FromConfig(config);
                        if (!upgrade.isPurchased)
                        {
                            cost = config.cost;
                            break;
                        }
                    }
                }

                return cost;
            }
        }


        public static double TimeUntilCanAffordPurchase
        {
            get
            {
                // If we can afford a purchase right now, return 0;
                if (CountUpgradesCanAfford > 0 || CountBusinessesCanLevelUp > 0)
                {
                    return 0;
                }

                // get profit rate
                double profitPerSecond = IdleIncomeManager.Instance.ProfitPerSecond;
                // Example: a lowest cost of 500 at 25 profit per second gives 20. A zero profit
                // rate makes these double divisions infinite rather than throwing.
                double timeUntilUpgrade = LowestUpgradeCost / profitPerSecond;
                double timeUntilBizLevelUp = LowestBusinessLevelUpCost / profitPerSecond;

                // Both values are narrowed to float before Mathf.Min, so a Double.MaxValue
                // sentinel becomes float infinity and the other estimate wins; if neither side has
                // a candidate the result is infinity.
                return Mathf.Min((float)timeUntilUpgrade, (float)timeUntilBizLevelUp);
            }
        }



        public static int CountSkillsCanAffordUpgrade
        {
            get
            {
                int count = 0;

                var skills = SkillFactory.AllSkills;

                foreach (var skill in skills)
                {
                    if (skill.CanAffordUpgrade)
                    {
                        ++count;
                    }
                }

                return count;
            }
        }

        public static int HighestBossReached
        {
            get
            {
                return Data.HighestBossReached;
            }
        }

        public static int HighestBossKilled
        {
            get
            {
                // Treats the reached boss as not yet killed, so reaching boss 25 means 24 killed;
                // a reached value of 0 gives -1.
                return HighestBossReached - 1;
            }
        }

        public static int HighestBossKilledExcludingHenchmen
        {
            get
            {
                // Example: HighestBossReached 25 gives HighestBossKilled 24, and 24 / 10 = 2.4
                // floors to 2.
                return Mathf.FloorToInt(HighestBossKilled / 10f);
            }
        }

        public static int Ammo
        {
            get
            {
                // Stamina is stored as a double and rounded through float, so a balance of 0.4
                // reads as 0 ammo and IsOutOfAmmo below is true.
                return Mathf.RoundToInt((float)Data.FightSaveData.StaminaBalance);
            }
        }


        public static bool IsOutOfAmmo
        {
            get
            {
                // IsOutOfAmmo and HasAmmo are exact complements of the same rounded Ammo value.
                return Ammo <= 0;
            }
        }

        public static bool HasAmmo
        {
            get
            {
                return Ammo > 0;
            }
        }

    }
}
