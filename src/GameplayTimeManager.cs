/*
 * Adds each frame's delta time to the saved total gameplay time and to a per-session counter that
 * resets on each resume. It also ticks TimeHelper's clock in Awake and once per frame after Update
 * while time is not paused.
 */
using UnityEngine;

public class GameplayTimeManager : MonoBehaviour
{
    float _timeThisSession = 0f;
    
    protected static GameplayTimeManager Instance;
    void Awake() {
        Instance = this;
        TimeHelper.Tick();
    }

    public static float TimeThisSession {
        get {
            return Instance._timeThisSession;
        }
    }

    public static double PlayTime {
        get {            
            return GameDataManager.Instance.Data.GameplayTime;
        }
    }

    void OnApplicationPause(bool lostFocus) {
        if(!lostFocus) {
            // Resets the counter on resume only, so time spent paused is never counted.
            _timeThisSession = 0;
        }
    }

    public void Update ()
    {
        float dt = Time.deltaTime;
        GameDataManager.Instance.Data.GameplayTime += dt;
        _timeThisSession += dt;
    }

    void LateUpdate ()
    {
        // TimeHelper is not ticked while the time scale is 0.
        if (Time.timeScale > 0f) {
            TimeHelper.Tick();
        }
    }  
}
