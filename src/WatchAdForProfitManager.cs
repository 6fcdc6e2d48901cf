using UnityEngine;
using Core.Event;

/// <summary>
/// Singleton that grants a timed profit boost after a rewarded video. The start time lives in the
/// save data, so the boost keeps running across sessions and while the app is closed.
/// </summary>
public class WatchAdForProfitManager : MonoBehaviour
{
    public bool isWatchingAd;
    private bool wasActivateLastFrame = false;

    #region Monobehavior
    private void Awake()
    {
        // Instance points at the most recently awoken copy, so a second copy in a scene replaces
        // the first.
        Instance = this;
    }
    #endregion

    public static WatchAdForProfitManager Instance { get; protected set; }

    // Check the status of the profit boost. If it has expired, check if there was remaining
    // time to after the player's last session to give them additional profit. 
    public double CheckForIdleIncome(double timeSinceSeen)
    {
        // if the boost is currently activate, we will not process any shortage of income, because
        // the IdleIncomeManager will keep track of that,  and multiply for the next session.
        if(IsBoostActive) {
            return 0;
        }
        //
        // get the exact time our boost would have ran out,  This does not count up
        // the real time that player was away.   ex: if the profit boost was started at 12:00:00,
        // actual expire is 12:00:00 + duration.   So it would expire at 2:00:00 exactly, 
        // even if they did not activate the app until 2:00:05 or whatever
        double bonusExpiresAt = TimeWatchAdProfitBonusStarted + ProfitBonusDuration;

        // now take the time that has passed since it expired, from the point of view of "Right Now"
        // you can think of this marking the time that player has been away and without the multiplier
        double shortageTime = TimeHelper.Now - bonusExpiresAt;

        // the time since the last session.  if the shortage time is larger, then it means that the player
        // saw the time where the bonus was expired from the last session.  If the shortage time is smaller,
        // it means they saw the time that the boost was active.   
        // ex: if boost expired at 10:00:00 and they saw time of 10:30:00, then shortage time is 30 minutes
        // ex2: if boost expired at 10:00:00 and they saw time of 9:30:00...they saw none of the shortage time
        //    (which is -30 minutes aka shortage time -30 minutes),  so shortage time will be 0
        if(timeSinceSeen > shortageTime) {
            // now we can take the difference between the time they saw and the amount of time without multiplier
            // example, they were gone 30 minutes and didn't see 20 minutes of it....the IdleIncomeManager calculated
            // idle income for the 30 minutes without multiplier,  but we need to figure out how much money should have
            // been added,  cash flow x 20 minutes
            double shortageTimeNotSeen = timeSinceSeen - shortageTime;

            // we know how much idle income was calculated (it was for the full time away without multiplier)
            // the profit is taken per second
            double incomeNoMultiplier = IdleIncomeManager.Instance.ProfitPerSecond * shortageTimeNotSeen;

            // we now have the 30 minutes of income....  to find the difference, we need to subtract the amount behind
            // the multiplier....multiplier income - non-multiplier income = difference
            double amountToAdd = (incomeNoMultiplier * ProfitMultiplierWhenActive) - incomeNoMultiplier;

            // Example: the boost expired 1800 s ago and the player was away 3000 s, so 1200 s of
            // the absence was boosted. At 10 profit per second that is 12000 base income; with
            // multiplier 2 it should have been 24000, so 12000 is added. A multiplier of 1 or
            // less, or zero profit, gives nothing to add.
            if(amountToAdd > 0) {
                GameDataManager.Instance.Data.IncrementCash(amountToAdd);

                // also important to note that since we just added income to the cash directly,
                // that means the, we should add the amount to the track of the total money earned
                // in the cycle,  so the amound of upgrades purchased will not be miscalculated
                GameDataManager.Instance.Data.BusinessIncomeThisCycle += amountToAdd;

                Debug.LogWarning("WatchAdForProfitManager adding extra income for: " + shortageTimeNotSeen + " worth of income that was not counted: " + amountToAdd);
                // This amount is already in the cash balance, so adding the returned value again
                // would double the top-up.
                return amountToAdd;
            }
            else {
                return 0;
            }
        }
        // shortage time was greater than time they saw, they didn't miss anything!
        else {
            return 0;
        }
    }


    /// <summary>
    /// isWatchingAd stays true until the ad manager invokes the callback. The boost start time is
    /// stored before the caller's callback runs, so that callback already sees IsBoostActive. A
    /// null callback is allowed.
    /// </summary>
    public void WatchAd(System.Action<bool> callback)
    {
        isWatchingAd = true;

        RallafenAdManager.Instance.ShowRewardedVideo((bool didWatch) => {
            isWatchingAd = false;
            WatchedAdCallback(didWatch);

            if(callback != null) {
                callback(didWatch);
            }
        });
    }

    public void CancelWatchAd()
    {
        // This does not clear isWatchingAd; that only happens when the ad manager reports back.
        RallafenAdManager.Instance.CancelShowRewardedVideo();
    }

    void WatchedAdCallback(bool didWatch)
    {
        if(didWatch) {
            // Watching again while the boost is active restarts the full duration from now. The
            // remaining time is not carried over.
            TimeWatchAdProfitBonusStarted = TimeHelper.Now;
            EventDispatcher.TriggerAdProfitBoostActivated();
        }
        else {
            Debug.LogWarning("WatchAdForProfitManager::WatchedAdCallback -- Player did not finish watching ad");
        }
    }


    public bool IsBoostActive {
        get {
            // A start time of 1 or less is treated as "never started", so a fresh save with the
            // default value has no active boost.
            if(TimeWatchAdProfitBonusStarted <= 1) {
                return false;
            }

            double passed = TimeHelper.Now - TimeWatchAdProfitBonusStarted;
            // Example: the duration is 14400 s and the boost started 14000 s ago, so it is active
            // with 400 s left.
            return passed < ProfitBonusDuration;
        }
    }


    // if the boost is not active currently, then this will return a length of 0,
    // otherwise it returns the time left in seconds
    public double ActiveTimeRemaining {
        get {
            if(IsBoostActive == false) {
                return 0;
            }

            // find out how much time has passed so far
            double passed = TimeHelper.Now - TimeWatchAdProfitBonusStarted;

            // take the duration of the whole thing, and subtract the time passed
            // because this value in database does not get updated, we need to make
            // sure our result is no lower than zero, because it might actually
            // be a negative value
            return System.Math.Max(0, ProfitBonusDuration - passed);
        }
    }

    // how much our profit multiplier will be multipled by while active
    public double ProfitMultiplierWhenActive {
        get {
            return GameConstants.Instance.GetFloat("WatchAdProfitBonusMultiplier", 2);
        }
    }

    // if true, a rewarded video ad is available
    // outer application can use this to display message to player that ad is not available
    // right now
    public bool IsAdAvailable {
        get {
            return RallafenAdManager.Instance.HasRewardedVideoAd;
        }
    }

    public double ProfitBonusDuration {
        get {
            // 60*60*4 = 14400 seconds, which is four hours.
            return GameConstants.Instance.GetFloat("WatchAdProfitBonusDuration", 60*60*4);
        }
    }


    public double TimeWatchAdProfitBonusStarted {
        get { return GameDataManager.Instance.Data.TimeWatchAdProfitBonusStarted; }
        protected set { GameDataManager.Instance.Data.TimeWatchAdProfitBonusStarted = value; }
    }

    void Update()
    {
        // The deactivated event fires once, on the first frame after the boost runs out.
        // wasActivateLastFrame starts false, so a boost that expired while the app was closed
        // never fires it.
        if(wasActivateLastFrame && IsBoostActive == false) {
            EventDispatcher.TriggerAdProfitBoostDeactivated();
        }
        wasActivateLastFrame = IsBoostActive;
    }
}
