/*
 * Computes cycle values from the cycle number in the save data and the per-cycle lists in
 * CycleConfigDataPrefab: the net worth needed to cycle, progress toward it, the profit multiplier
 * earned so far and the one the next cycle adds. It also estimates the seconds until the
 * requirement is met, using live income from IdleIncomeManager and boost state from
 * WatchAdForProfitManager and PowerUpManager. DoCycle waits for a cash-in animation, then advances
 * the cycle number, resets the save data and raises the config-updated and player-cycled events.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameCycleManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds whichever instance awoke last.
    /// </summary>
    public static GameCycleManager Instance { get; protected set; }

	private void Awake()
    {
        Instance = this;
	}
	
    public int CycleNumber
    {
        get {
            return GameDataManager.Instance.Data.CycleNumber;
        }
    }

    /// <summary>
    /// Reads the entry at index CycleNumber, the one ProfitMultiplier will include after the next
    /// cycle. For example, at cycle 2 with entries 2, 3 and 4 this returns 4. It returns 1.0 when
    /// the list has no entry at that index.
    /// </summary>
    public double ProfitMultiplierIncreaseNextCycle
    {
        get {
            CycleConfigDataPrefab config = CycleConfigDataPrefab.Instance;
            double ret = 1.0;

            if (CycleNumber < config.CycleProfitMultipliers.Count) {
                ret = config.CycleProfitMultipliers[CycleNumber];
            }

            return ret;
        }
    }

    /// <summary>
    /// Product of the first CycleNumber config entries. For example, at cycle 2 with entries 2 and
    /// 3, this returns 6. At cycle 0 the loop does not run and the result is 1. Cycles past the end
    /// of the list add 1.0, as in ProfitMultiplierIncreaseNextCycle.
    /// </summary>
    public double ProfitMultiplier
    {
        get {
            CycleConfigDataPrefab config = CycleConfigDataPrefab.Instance;
            double ret = 1.0;

            for (int i=0; i < CycleNumber && i < config.CycleProfitMultipliers.Count; i++) {
                ret *= config.CycleProfitMultipliers[i];
            }

            return ret;
        }
    }

    /// <summary>
    /// Returns 0 once eligible and double.MaxValue when income is at most 0.001 per second.
    /// Otherwise it returns remaining / pps. If a boost is active and would end before that time,
    /// the money earned while boosted is subtracted first and the rest is earned at the unboosted
    /// rate. For example, with 1000 remaining, unboosted 10, an ad boost of 2 for 20 s and pps 20:
    /// 1000/20 = 50 &gt; 20, boost money is 10*2*20 = 400, and the result is (1000-400)/10 + 20 =
    /// 80.
    /// </summary>
    public double TimeUntilCycleEligible
    {
        get {
            if (IsEligibleToCycle) {
                return 0;
            }

            double pps = IdleIncomeManager.Instance.ProfitPerSecond;
            double unboosted = IdleIncomeManager.Instance.UnboostedProfitPerSecond;

            // player hasn't even bought anything
            if (pps <= 0.001) {
                // double.MaxValue stands in for no reachable estimate at this income.
                return double.MaxValue;
            }

            double remaining = CycleNetWorthRequirement - GameDataManager.Instance.Data.NetWorth;
            double totalBoostMoney = 0.0;
            double businessMoney = 0.0;
            double watchMultiplier = 0.0;
            double businessMultiplier = 0.0;
            double skipWatch = 0.0;
            double skipBusiness = 0.0;
            double timeToNW = remaining / pps;

            if (WatchAdForProfitManager.Instance.IsBoostActive) {
                skipWatch = WatchAdForProfitManager.Instance.ActiveTimeRemaining;
                watchMultiplier = WatchAdForProfitManager.Instance.ProfitMultiplierWhenActive;
                totalBoostMoney = unboosted * watchMultiplier * skipWatch;
                
            }

            if (PowerUpManager.Instance.IsBusinessBoosterActive) {
                skipBusiness = PowerUpManager.Instance.BusinessBoostTimeRemaining;
                businessMultiplier = PowerUpManager.Instance.CurrentBusinessProfitMultiplier;
                businessMoney = unboosted * businessMultiplier * skipBusiness;
            }

            // The summed durations are added back because the boost seconds are removed from the
            // unboosted division.
            if ((skipWatch > 0 && timeToNW > skipWatch) || (skipBusiness > 0 && timeToNW > skipBusiness)) {                
                return (remaining - (totalBoostMoney + businessMoney)) / unboosted + (skipWatch + skipBusiness);
            }
                        
            return remaining / pps;
        }
    }

    /// <summary>
    /// The value for the current cycle, with cycles past the end of the list reusing the last
    /// entry. For example, with entries 100 and 1000, cycle 5 gives 1000. Reading index 0 first
    /// requires the list to have at least one entry, even though both branches overwrite it.
    /// </summary>
    public double CycleNetWorthRequirement
    {
        get {
            CycleConfigDataPrefab config = CycleConfigDataPrefab.Instance;
            double ret = config.CycleNetWorthRequirements[0];

            if (CycleNumber < config.CycleNetWorthRequirements.Count) {
                ret = config.CycleNetWorthRequirements[CycleNumber];
            }
            else {
                ret = config.CycleNetWorthRequirements[config.CycleNetWorthRequirements.Count-1];
            }
            
            return ret;
        }
    }

    public string CycleNetWorthRequirementFormatted
    {
        get {
            return NumberFormat.LetterSuffix(CycleNetWorthRequirement, 2);
        }
    }

    /// <summary>
    /// This reaches 1 exactly at the requirement and goes above 1 past it.
    /// </summary>
    public double CycleNetWorthProgress
    {
        get {
            return GameDataManager.Instance.Data.NetWorth / CycleNetWorthRequirement;
        }
    }

    public bool IsEligibleToCycle
    {
        get {
            return GameDataManager.Instance.Data.NetWorth >= CycleNetWorthRequirement;
        }
    }

    /// <summary>
    /// All state changes run in the animation callback, so nothing changes until the animation
    /// calls back. The cycle number is incremented before ResetFromCycle and before the events.
    /// That way handlers such as the item and upgrade caches rebuild against the new cycle. The
    /// breadcrumb then reports the new number.
    /// </summary>
    public void DoCycle()
    {
        CashInAnimation.Play(() => {
            Core.Model.GameData data = GameDataManager.Instance.Data;

            data.CycleNumber++;
            data.ResetFromCycle();
            DropManager.Instance.RemoveDropTruck();
            
            PanelManager.Instance.ShowBusiness();
            PanelManager.Instance.ResetAllScrolls();
            
            Core.Event.EventDispatcher.TriggerGameConfigUpdated();
            Core.Event.EventDispatcher.TriggerPlayerCycled();
            PromptForReviewDialog.ShowIfEligible();
            Crittercism.LeaveBreadcrumb("Reached Level " + data.CycleNumber);


        });

    }


}
