using UnityEngine;
using System;
using System.Collections.Generic;

namespace Core.Model {
    [System.Serializable]
    public class FightSaveData {
        public double TimeStaminaRechargeStarted = 0;

        public int TotalBossesKilled = 0;
        public int BossesKilledThisCycle = 0;
        public int BossesKilledThisSession = 0;
        /// <summary>
        /// the highest bossnumber killed
        /// </summary>
        public int HighestBossNumberKilled = 0;

        public int HighestMainBossNumberKilled = 0;

        public int StaminaSpentThisCycle = 0;
        public int StaminaSpentThisSession = 0;
        public double TotalStaminaSpent = 0;
        public double TotalAttackDamage = 0;
        public double AttackDamageThisCycle = 0;
        public double AttackDamageThisSession = 0; 
        public double FightIncomeThisCycle = 0;
        public double FightIncomeThisSession = 0;
        public double TimeWhenUnimitedAmmoActivated = 0;
        public double TimeUnlimitedAmmoRechargeStarted = 0;
        public double TimeLastAttack = 0;

        public int PunchCountTotal = 0;
        public int PunchCountThisCycle = 0;
        public int PunchCountThisSession = 0;

        public double StaminaBalance {
            get;
            protected set;
        }

        /// <summary>
        /// NaN is rejected. A negative amount is redirected to DecrementStamina, which also stamps
        /// TimeLastAttack and updates the spent counters.
        /// </summary>
        public double IncrementStamina(double amount) {
            if(Double.IsNaN(amount)) {
                Debug.LogError("Attempt to increment stamina by NaN");
                return StaminaBalance;
            }
            if(amount < 0) {
                Debug.LogError("Call to Increment Stamina but provided negative value, passing to Decrement");
                return DecrementStamina(System.Math.Abs(amount));
            }
            StaminaBalance += amount;
            return StaminaBalance;
        }

        /// <summary>
        /// Balance stays in the range 0 and above. Asking for more than the balance zeroes it,
        /// returns 0 and leaves the spent counters untouched.
        /// </summary>
        public double DecrementStamina(double amount) {

			// Stamped before the early returns, so zero, NaN and overdraft calls still count as an
			// attack time.
			TimeLastAttack = TimeHelper.Now;
            if(amount == 0) return StaminaBalance;
            if(Double.IsNaN(amount)) {
                Debug.LogError("Attempt to decrement stamina by NaN");
                return StaminaBalance;
            }
            if(amount > StaminaBalance) {
                Debug.LogError("Attempt to decrement more stamina than we have!");
                StaminaBalance = 0;
                return 0;
            }

            StaminaBalance -= amount;
            // Counters get the rounded amount while the balance loses the exact one. For example,
            // spending 2.6 lowers the balance by 2.6 but adds 3 to each counter.
            StaminaSpentThisCycle += Mathf.RoundToInt((float)amount);
            TotalStaminaSpent += Mathf.RoundToInt((float)amount);
            StaminaSpentThisSession += Mathf.RoundToInt((float)amount);

            return StaminaBalance;
        }

        /// <summary>
        /// Clears only the per-cycle fields; session and total counters carry over.
        /// </summary>
        public void ResetFromCycle() {
            AttackDamageThisCycle = 0;
            FightIncomeThisCycle = 0;
            BossesKilledThisCycle = 0;
            StaminaSpentThisCycle = 0;
            PunchCountThisCycle = 0;
        }
    }

    public static class FightSaveDataFactory {

        /// <summary>
        /// Key strings in Properties are persisted; changing one loses the saved value.
        /// </summary>
        public static Dictionary<string, object> ToDictionary(FightSaveData data) {
            var dict = new Dictionary<string, object>();
            dict[Properties.staminaBalance] = data.StaminaBalance;
            dict[Properties.timeStaminaRechargeStarted] = data.TimeStaminaRechargeStarted;

            dict[Properties.TotalBossesKilled] = data.TotalBossesKilled;
            dict[Properties.HighestBossNumberKilled] = data.HighestBossNumberKilled;
            dict[Properties.HighestMainBossNumberKilled] = data.HighestMainBossNumberKilled;
            dict[Properties.BossesKilledThisCycle] = data.BossesKilledThisCycle;
            dict[Properties.StaminaSpentThisCycle] = data.StaminaSpentThisCycle;
            dict[Properties.StaminaSpentThisSession] = data.StaminaSpentThisSession;
            dict[Properties.TotalStaminaSpent] = data.TotalStaminaSpent;
            dict[Properties.TotalAttackDamage] = data.TotalAttackDamage;
            dict[Properties.AttackDamageThisCycle] = data.AttackDamageThisCycle;
            dict[Properties.FightIncomeThisCycle] = data.FightIncomeThisCycle; 
                dict[Properties.FightIncomeThisSession] = data.FightIncomeThisSession; 
                dict[Properties.BossesKilledThisSession] = data.BossesKilledThisSession; 
            dict[Properties.TimeWhenUnimitedAmmoActivated] = data.TimeWhenUnimitedAmmoActivated;
            dict[Properties.TimeUnlimitedAmmoRechargeStarted] = data.TimeUnlimitedAmmoRechargeStarted;
			dict[Properties.TimeLastAttack] = data.TimeLastAttack;


            dict[Properties.PunchCountThisSession] = data.PunchCountThisSession;
            dict[Properties.PunchCountThisCycle] = data.PunchCountThisCycle;
            dict[Properties.PunchCountTotal] = data.PunchCountTotal;

            return dict;
        }

        public static FightSaveData FromDictionary(Dictionary<string, object> dict) {
            // Only the stamina key is required. Every other field falls back to its current field
            // value, which is the declared default of 0.
            if(dict == null || !dict.ContainsKey(Properties.staminaBalance)) {
                return null;
            }

            var data = new FightSaveData();
            var stamina = dict.GetDictionaryDouble(Properties.staminaBalance, 0);
            // StaminaBalance has a protected setter, so the loaded value goes through
            // IncrementStamina. A negative stored value is routed to DecrementStamina and ends as
            // 0.
            data.IncrementStamina(stamina);
            data.TimeStaminaRechargeStarted = dict.GetDictionaryDouble(Properties.timeStaminaRechargeStarted, data.TimeStaminaRechargeStarted);
            data.TotalBossesKilled = dict.GetDictionaryInt(Properties.TotalBossesKilled, data.TotalBossesKilled);
            data.HighestBossNumberKilled = dict.GetDictionaryInt(Properties.HighestBossNumberKilled, data.HighestBossNumberKilled);
            data.HighestMainBossNumberKilled = dict.GetDictionaryInt(Properties.HighestMainBossNumberKilled, data.HighestMainBossNumberKilled);
            data.BossesKilledThisCycle = dict.GetDictionaryInt(Properties.BossesKilledThisCycle, data.BossesKilledThisCycle);
            data.StaminaSpentThisCycle = dict.GetDictionaryInt(Properties.StaminaSpentThisCycle, data.StaminaSpentThisCycle);
            data.StaminaSpentThisSession = dict.GetDictionaryInt(Properties.StaminaSpentThisSession, data.StaminaSpentThisSession);
            data.TotalStaminaSpent = dict.GetDictionaryDouble(Properties.TotalStaminaSpent, data.TotalStaminaSpent);
            data.TotalAttackDamage = dict.GetDictionaryDouble(Properties.TotalAttackDamage, data.TotalAttackDamage);
            data.AttackDamageThisCycle = dict.GetDictionaryDouble(Properties.AttackDamageThisCycle, data.AttackDamageThisCycle);
            data.FightIncomeThisCycle = dict.GetDictionaryDouble(Properties.FightIncomeThisCycle, data.FightIncomeThisCycle);
            data.TimeUnlimitedAmmoRechargeStarted = dict.GetDictionaryDouble(Properties.TimeUnlimitedAmmoRechargeStarted, data.TimeUnlimitedAmmoRechargeStarted);
            data.TimeWhenUnimitedAmmoActivated = dict.GetDictionaryDouble(Properties.TimeWhenUnimitedAmmoActivated, data.TimeWhenUnimitedAmmoActivated);
            // Read after stamina is restored, so a stored TimeLastAttack replaces any timestamp
            // DecrementStamina set while loading.
            data.TimeLastAttack = dict.GetDictionaryDouble(Properties.TimeLastAttack, data.TimeLastAttack);

            data.PunchCountTotal = dict.GetDictionaryInt(Properties.PunchCountTotal, data.PunchCountTotal);
            data.PunchCountThisSession = dict.GetDictionaryInt(Properties.PunchCountThisSession, data.PunchCountThisSession);
            data.PunchCountThisCycle = dict.GetDictionaryInt(Properties.PunchCountThisCycle, data.PunchCountThisCycle);

            return data;
        }

        public static class Properties {
            public static string staminaBalance = "stamina";
            public static string timeStaminaRechargeStarted = "rechargeStartTime";

            public static string TotalBossesKilled = "bossesKilled";
            public static string BossesKilledThisCycle = "bossesKilledCycle";
            public static string StaminaSpentThisCycle = "staminaSpentCycle";
            public static string TotalStaminaSpent = "totalStaminaSpent";
            public static string TotalAttackDamage = "totalAttackDamage";
            public static string AttackDamageThisCycle = "attackDamageThisCycle";
            public static string FightIncomeThisCycle = "fightIncomeThisCycle";
            public static string FightIncomeThisSession = "fightIncomeSess";
            public static string BossesKilledThisSession = "bossesKilledSess";
            public static string StaminaSpentThisSession = "staminaSpentSess";
            public static string TimeWhenUnimitedAmmoActivated = "unlimitedAmmoActivatedTs";
            public static string TimeUnlimitedAmmoRechargeStarted = "unlimitedAmmoRechargeTs";
            public static string HighestBossNumberKilled = "hbNK";
            public static string HighestMainBossNumberKilled = "hmbNK";
            public static string TimeLastAttack = "tLA"; 
            public static string PunchCountThisSession = "pcTs";
            public static string PunchCountThisCycle = "pcTc";
            public static string PunchCountTotal = "pc";
        }

    }
}
