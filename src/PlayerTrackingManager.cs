using Core.Model;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using Facebook.Unity;

/// <summary>
/// A class to keep track of player snapshots and sending them to the server.
/// </summary>
/// <remarks>
/// The player snapshot data is stored with Persistence. At the start of a session, we load any data 
/// that may not have made its way to the server (because of internet issues, for example). If there 
/// is data that hasn't been sent to the server, we go ahead and try to send it. Sending data to the server
/// is based on how the ad request is designed in that we issue one, wait for the response, then go 
/// on to the next one.
/// 
/// We save the data in the order we created it with the most recent item at the end.
/// </remarks>
public class PlayerTrackingManager : MonoBehaviour
{
    public static PlayerTrackingManager Instance
    {
        get;
        protected set;
    }

    /// <summary>
    /// The enumeration of all the reasons for all
    /// snapshotting we do.
    /// </summary>
    public enum SnapshotReason
    {
        SessionStart,
        SessionEnd,
        CashIn // called "Reached Level X" in crittercism
    }

    /// <summary>
    /// The in-flight log_data request, or null when none is in flight. At most one exists at a
    /// time.
    /// </summary>
    private ApiRequest activeRequest;

    /// <summary>
    /// Simple helper class to make it a bit more convenient to store and manage the request data.
    /// Using the JSONUtility makes this a complete breeze.
    /// </summary>
    [Serializable]
    public class SnapshotRequestData
    {
        public string snapshotId;
        public string reason;
        public string snapshotJson;

        public Dictionary<string, object> ToDictionary() {                        
            return (Dictionary<string, object>)JsonHelper.Deserialize(this.snapshotJson);
        }
    }

    private List<SnapshotRequestData> pendingRequests;
    
    /// <summary>Monobehavior awake override.</summary>
    void Awake() {
        Instance = this;

        this.pendingRequests = new List<SnapshotRequestData>();
        // Stored as a JSON list of strings, each one a JsonUtility JSON of a SnapshotRequestData.
        string asString = Persistence.GetString("PendingPlayerSnapshotData", null);

        if(asString != null) {            
            List<object> jsonsInList = JsonHelper.Deserialize<List<object>>(asString);
            foreach(object curSerialized in jsonsInList) {
                SnapshotRequestData requestData = JsonUtility.FromJson<SnapshotRequestData>((string)curSerialized);

                // Entries that come back null from parsing are dropped.
                if(requestData != null) {
                    pendingRequests.Add(requestData);
                }
            }            
        }
    }

    /// <summary>Monobehavior start override.</summary>
    void Start() {
        // kick the request if we have data left after session began.
        this.CheckPendingRequests();
    }

    /// <summary>
    /// Cause a snapshot to occur.
    /// </summary>
    /// <param name="reason">The reason causing the snapshot.</param>
    /// <remarks>
    /// This method will cause a snapshot to occur, then log it locally and to the server.
    /// </remarks>
    public void Snapshot(SnapshotReason reason) {
        PlayerTrackingData snap = PlayerTrackingDataFactory.Snapshot();

        SnapshotRequestData requestData = new SnapshotRequestData();
        requestData.snapshotId = snap.snapshotId;
        requestData.reason = reason.ToString();
        requestData.snapshotJson = snap.ToJson();
        // Persisted before sending, so the snapshot survives a quit before the server replies.
        this.pendingRequests.Add(requestData);
        this.savePendingRequests();
        
        // Parses snapshotJson again to get a dictionary for the analytics calls.
        var snapshotDictionary = requestData.ToDictionary();
        this.LogEvent(reason.ToString(), snapshotDictionary);
        Analytics.CustomEvent(reason.ToString(), snapshotDictionary);
        
        this.CheckPendingRequests();
    }

    /// <summary>
    /// Check to see if there are any pending requests and issue a request if we don't
    /// have an active request. 
    /// </summary>
    /// <remarks>
    /// By design, unlike Ads (music), we will only ever have one of these requests active at
    /// any given time.
    /// </remarks>
    void CheckPendingRequests() {
        if(activeRequest == null && pendingRequests.Count > 0) {
            // The oldest entry goes first; entries are sent strictly in creation order.
            SnapshotRequestData requestData = pendingRequests[0];

            activeRequest = new ApiRequest("log_data");
            activeRequest.AddField("reason", requestData.reason);
            activeRequest.AddField("snapshot_json", requestData.snapshotJson);
            activeRequest.callback = this.HandleLogDataApiResponse;

            // Issue the request to the server
            activeRequest.Send();
        }
    }

    /// <summary>
    /// Callback for when we handle a log_data response.
    /// </summary>
    /// <param name="response">The response received, if any (can be null).</param>
    private void HandleLogDataApiResponse(ApiResponse response) {
        // Cleared first so the check below can issue the next request.
        activeRequest = null;
        
        // Only a non-null response removes the head. A null response leaves it in place, and the
        // check below sends it again.
        if(pendingRequests.Count > 0 && response != null) {
            pendingRequests.RemoveAt(0);
            this.savePendingRequests();
        }

        CheckPendingRequests();
    }

    /// <summary>Serialize all pending requests to Persistence and save.</summary>
    private void savePendingRequests() {
        // Two-level encoding: each request becomes a JSON string, then the string list is
        // serialized once more.
        List<string> jsonsInList = new List<string>();
        foreach(SnapshotRequestData curRequest in this.pendingRequests) {
            jsonsInList.Add(JsonUtility.ToJson(curRequest));
        }

        string asString = JsonHelper.Serialize(jsonsInList);
        Persistence.SetString("PendingPlayerSnapshotData", asString);
    }
    
    /// <summary>
    /// Reports one purchase to several sinks. The price is always labelled USD, with quantity 1.
    /// </summary>
    public void LogPurchase(PurchasedIAPResult purchase) {
        Core.IAP.IAPItem iap = purchase.iapItem;

        // amplitude
        Amplitude.Instance.logRevenue(iap.productId, 1, iap.price, purchase.androidOrderJson, purchase.androidSignature);

        // unity builtin
        Analytics.Transaction(iap.productId, (decimal)iap.price, "USD", purchase.androidOrderJson, purchase.androidSignature);

        // fb
        FB.LogPurchase(iap.price, "USD", new Dictionary<string, object>() {
            { "product_id", iap.productId },
            { "purchase_source", purchase.purchaseSource }
        });

        // appsflyer
        AppsFlyer.trackRichEvent("af_purchase", new Dictionary<string, string>() {            
            { "af_currency", "USD" },
            { "af_revenue", iap.price.ToString("n2") },
            { "af_quantity", "1" },
            { "product_id", iap.productId },
            { "purchase_source", purchase.purchaseSource }
        });

        RallafenTenjinManager.SendPurchase(purchase);

        this.LogEvent("GemsPurchased", new Dictionary<string, object>() {
            { "ProductId", iap.productId },
            { "Price", iap.price },
            { "Gems", iap.gemRewardAfterSale },
            { "PurchaseSource", purchase.purchaseSource }
        });
    }

    public void LogEvent(string eventName, Dictionary<string, object> extraProperties=null) {
        // A new dictionary is built on each call, so the edits below never touch a shared object.
        Dictionary<string, object> data = this.StandardEventProperties;

        // if there is more data to send in, then add it to the data.
        if(extraProperties != null) {
            foreach(KeyValuePair<string, object> curPair in extraProperties) {
                // An extra property with the same key replaces the standard one.
                data[curPair.Key] = curPair.Value;
            }
        }

        // These keys are removed even when the caller supplies them, as the snapshot dictionary
        // does.
        data.Remove("timeUntilCycle");
        data.Remove("gameDataJson");
        data.Remove("snapshotId");

        // remove any values that are null, as serialization can't handle them.
        List<string> nullKeys = new List<string>();
        // Null keys are gathered first, because setting dictionary entries while enumerating it
        // throws.
        foreach(KeyValuePair<string, object> curPair in data) {
            if(curPair.Value == null) {
                nullKeys.Add(curPair.Key);
            }
        }
        foreach(string curKey in nullKeys) {
            // Replacing nulls with an empty string also keeps the ToString calls for AppsFlyer
            // from hitting null.
            data[curKey] = string.Empty;
        }

        Amplitude.Instance.logEvent(eventName, data);
        
        // The Facebook event is only sent once FB is initialized.
        if(FB.IsInitialized) {
            FB.LogAppEvent(eventName, 0, data);
        }

        RallafenTenjinManager.SendEvent(eventName, data);
            
        // AppsFlyer takes string values only.
        Dictionary<string, string> afData = new Dictionary<string, string>();
        foreach(KeyValuePair<string, object> curPair in data) {
            afData[curPair.Key] = curPair.Value.ToString();
        }

        AppsFlyer.trackRichEvent(eventName, afData);
    }

    public double SecondsSinceInstall {
        get {            
            double installTs = GameDataManager.Instance.Data.TimeOfInstall;            
            return TimeHelper.Now - installTs;
        }
    }

    public double DaysSinceInstall {
        get {
            // 86400 seconds per day, so 129600 seconds gives 1.5.
            return this.SecondsSinceInstall / (60.0 * 60 * 24);
        }
    }    

    Dictionary<string, object> StandardEventProperties {
        get {
            GameData data = GameDataManager.Instance.Data;

            return new Dictionary<string, object>() { 
                { "SessionNumber", data.SessionCount },
                { "CycleNumber", data.CycleNumber },
                { "SecondsSinceInstall", this.SecondsSinceInstall },                
                { "DaysSinceInstall", this.DaysSinceInstall },                
                { "FreeGemBalance", data.FreeGemsBalance },
                { "PaidGemBalance", data.PaidGemsBalance },
                { "GemBalance", data.GemsBalance },
                { "TotalGemsSpent", data.TotalGemsSpent },
                { "PurchaseCount", data.TotalPurchaseCount },
                { "MoneySpent", data.TotalMoneySpent },
                { "TotalAdViews", data.TotalAdsViewed },
                { "Strength", FightDataManager.Instance.PlayerStrength },
                { "BossesKilled", data.FightSaveData.TotalBossesKilled },
                { "HighestBossNumberKilled", FightDataManager.Instance.fightGameData.HighestBossNumberKilled },
                { "HighestMainBossKilled", FightDataManager.Instance.fightGameData.HighestMainBossNumberKilled },
                { "mm_appsflyer_status", data.AttributionData.afStatus },
                { "mm_appsflyer_campaign", data.AttributionData.afCampaign },
                { "mm_appsflyer_media_source", data.AttributionData.afStatus }
            };
        }
    }
}
