/*
 * Decides whether the next-purchase sale is offered and records when one was taken. The sale is
 * active when its constant is enabled, the tutorial is over and the hours since the last sale
 * purchase reach the interval (default 2190). After any IAP purchase, on the next frame, an active
 * sale is marked as used at the current time and the store is refreshed. That keeps IsActive false
 * until the interval passes again. The timestamp lives in Persistence under a fixed key.
 */
using UnityEngine;
using Core.Event;
using Core.Model;
using Core.IAP;

public class NextPurchaseSaleManager : MonoBehaviour
{
    void Start() {
        EventDispatcher.IapPurchased += OnIapPurchased;
    }

    void OnDestroy() {
        EventDispatcher.IapPurchased -= OnIapPurchased;
    }

    void OnIapPurchased(IAPItem iapPurchased) {
        CoroutineManager.DoNextFrame(() => {
            if(IsActive)
            {
                TimeLastSalePurchase = TimeHelper.Now;
                StorePanel.Instance.Refresh();            
            }
        });
    }

    public static bool IsActive {
        get {
            if(!GameConstants.Instance.GetBool("NextPurchaseSaleEnabled", true)) {
                return false;
            }

            if(!TutorialManager.Instance.IsTutorialOver) {
                return false;
            }

            // For example, 2190 hours is 7,884,000 seconds since the stored timestamp.
            int intervalInHours = GameConstants.Instance.GetInt("NextPurchaseSaleInterval", 2190);
            return HoursSinceLastSalePurchase >= intervalInHours;
        }
    }

    protected static string _lastSalePurchaseTsKey {
        get {
            return "lastSaleNextPurchaseTs";
        }
    }

    public static double TimeLastSalePurchase {
        get {            
            return Persistence.GetDouble(_lastSalePurchaseTsKey, 0);
        }
        set {
            Persistence.SetDouble(_lastSalePurchaseTsKey, value);
        }
    }

    /// <summary>
    /// The timestamp defaults to 0 when never set, so the result is TimeHelper.Now / 3600.
    /// </summary>
    public static double HoursSinceLastSalePurchase {
        get {
            return (TimeHelper.Now - TimeLastSalePurchase) / 3600;
        }
    }

    public static int RewardMultiplier {
        get {
            return GameConstants.Instance.GetInt("NextPurchaseSaleRewardMultiplier", 2);
        }
    }
}
