/*
 * Sums the current profit per second of purchased, non-tapping businesses and awards the income
 * earned while away. CheckForIdleIncome runs in Awake and on each resume, but does its work once
 * per session. It totals the pending revenue of automated businesses plus the ad-boost idle
 * income, stores it, and shows IdleIncomeUI one second later if the total exceeds 1. Pausing
 * clears the once-per-session flag and saves Persistence.
 */
using UnityEngine;
using System.Collections.Generic;
using Core.Model;

public class IdleIncomeManager : MonoBehaviour
{
    const double SECONDS_PER_MINUTE = 60.0;

    public static IdleIncomeManager Instance { get; protected set; }

    public bool HasCheckedForIdleIncomeYet = false;
    public bool Verbose = true;

    void Awake()
    {
        Instance = this;
        OnApplicationPause(false);
    }
    
    public double IdleIncomeThisSessionStart {
        get;
        protected set;
    }

    void OnApplicationPause(bool lostFocus) {
        if(lostFocus) {            
            HasCheckedForIdleIncomeYet = false;
            // -1 marks that no check has run yet in this session.
            IdleIncomeThisSessionStart = -1;
            Persistence.Save();
        }
        else {
            CheckForIdleIncome();
        }
    }

    public void CheckForIdleIncome() {        
        // make sure we only check this info once per session
        if(this.HasCheckedForIdleIncomeYet) {
            return;
        }
        
		// The clock and fight data are updated first, so the time since last seen and
		// AmmoFromLastTimerTick reflect the present moment.
		TimeHelper.Tick();
		FightDataManager.Instance.Update();
        
        // The flag is set before the work, so a second call in the same session returns at once.
        this.HasCheckedForIdleIncomeYet = true;
        double totalIdleIcome = 0;
        double timeSinceSeen = TimeHelper.Now - TimeLastSeen;
		int ammoIncome = FightDataManager.Instance.AmmoFromLastTimerTick;
		// Zeroed after reading, so the same ammo is not reported again.
		FightDataManager.Instance.AmmoFromLastTimerTick = 0;
                
        List<Business> allBusinesses = BusinessFactory.AllBusinesses;
        foreach(Business business in allBusinesses) {
            // Only automated businesses that are ready and not tap-driven count. Each adds its
            // whole elapsed counts times its revenue, for example 3 counts at 50 gives 150.
            if(!business.isTapping && business.isReadyToCollect && business.isCollectionAutomated) {
                double businessIncome = business.TimedEvent.elapsedCountFloor * business.revenue;
                
                if(Verbose) {
                    Debug.Log("Adding income from business: "+business.config.name+": "+NumberFormat.LetterSuffix(businessIncome, 2));
                }
                
                totalIdleIcome += businessIncome;
            }
        }

        totalIdleIcome += WatchAdForProfitManager.Instance.CheckForIdleIncome(timeSinceSeen);
        
        this.IdleIncomeThisSessionStart = totalIdleIcome;
        
        if(totalIdleIcome > 1 && IAPOverlayDialog.Instance == null) {
            CoroutineManager.DoLater(() => {
                IdleIncomeUI.Instance.Show(totalIdleIcome, ammoIncome, timeSinceSeen);
            }, 1f); // nice slight delay so it doesn't occur the instant the screen opens
        }
    }

    /// <summary>
    /// Already includes active boosts, which UnboostedProfitPerSecond divides back out.
    /// </summary>
    public double ProfitPerSecond {
        get {            
            double ret = 0;

            List<Business> allBusinesses = BusinessFactory.AllBusinesses;
            foreach(Business business in allBusinesses) {                
                if(business.data.isPurchased && !business.isTapping) {
                    ret += business.revenuePerSecond;
                }
            }
            
            return ret;
        }
    }

    public double ProfitPerMinute {
        get {
            return ProfitPerSecond * SECONDS_PER_MINUTE;
        }
    }

    /// <summary>
    /// For example, 60 per second with a combined boost of 3 gives 20.
    /// </summary>
    public double UnboostedProfitPerSecond {
        get {
            return ProfitPerSecond / PowerUpManager.Instance.CurrentProfitBoostMultiplier;
        }
    }

    public double UnboostedProfitPerMinute {
        get {
            return UnboostedProfitPerSecond * SECONDS_PER_MINUTE;
        }
    }

    public double TimeLastSeen {
        get {            
            return GameDataManager.Instance.Data.TimeLastSeen;
        }
        set {
            GameDataManager.Instance.Data.TimeLastSeen = value;
        }
    }
}
