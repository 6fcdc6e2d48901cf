/*
 * Owns the loaded GameData and keeps it saved. Awake loads the game config before the save data,
 * then clears the item and power-up caches built from earlier data. Pausing or quitting ends the
 * session and saves both GameData and Persistence. Resuming starts a session once. Update records
 * the highest profit per second and auto-saves at an interval read from GameConstants.
 */
using UnityEngine;
using UnityEngine.UI;
using Core.Model;

public class GameDataManager : MonoBehaviour
{
    public GameData           Data;
    public static GameDataManager Instance { get; protected set; }

    bool hasSentSessionStart = false;
    int autoSaveDataInterval;

    /// <summary>
    /// Instance is set first, and the config is loaded before the save data, so anything that reads
    /// the config while the data loads finds it ready.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        // 1) Initialize Game Config
        string configString = ResourceDataManager.GetLatestConfigJson();
        GameConfigFactory.LoadConfigJson(configString);

        // 2) Connect with Save system  
        hasSentSessionStart = false;
        Data = GameData.LoadFromPersistence();
        // Items and power-ups are cached with the save data they were made from; a reloaded scene loads new data.
        ItemFactory.InvalidateCache();
        PowerUpFactory.PowerUpDictionary.Clear();
        autoSaveDataInterval = GameConstants.Instance.GetInt("autoSaveDataInterval", 10);
    }

    /* *********************************************** */
    /* ****** Application Events ********************* */
    /*                                                */

    private void Start() {
        // Launch is treated as a resume, so the first session start goes through the same path as
        // later ones.
        OnApplicationPause(false);
    }

    private void OnApplicationPause(bool lostFocus)
    {        
        if(lostFocus) {
            hasSentSessionStart = false;
            Data.SessionEnded();
            Data.Save();
            Persistence.Save();
        }
        else {
            // Constants
            autoSaveDataInterval = GameConstants.Instance.GetInt("autoSaveDataInterval", 10);
            
            // The flag stops SessionStarted from being sent twice across resumes without a pause.
            // While IAPOverlayDialog.Instance is set, the flag stays false, so a later resume can
            // still send it.
            if(!hasSentSessionStart && IAPOverlayDialog.Instance == null) {
                hasSentSessionStart = true;
                Data.SessionStarted();
            }
        }
    }

    private void OnApplicationQuit()
    {        
        Data.SessionEnded();
        Data.Save();
        Persistence.Save();
    }

    private void Update()
    {        
        double pps = IdleIncomeManager.Instance.ProfitPerSecond;

        if (pps > Data.HighestProfitPerSecondOverall)
        {
            Data.HighestProfitPerSecondOverall = pps;
        }

        // Save every so often
        double timeSinceSave = TimeHelper.Now - Data.TimeLastSaved;        
        // Both ages must exceed the interval in seconds. With the default of 10, no auto-save
        // happens in the first 10 s of a session or within 10 s of the last save.
        if (GameDataQuery.TimeSinceSessionStart > autoSaveDataInterval && timeSinceSave > autoSaveDataInterval)        
        {            
            Data.Save();
        }
    }
}
