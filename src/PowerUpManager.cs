/*
 * Answers power-up queries through PowerUpFactory for the ammo booster, auto-attack and business
 * booster, and turns their state into multipliers. The combined profit boost also folds in the
 * watch-ad boost. Update deactivates each power-up that has a quantity, was once activated and is
 * no longer IsActivated.
 */
using Core.Event;
using Core.Model;
using UnityEngine;

public class PowerUpManager : MonoBehaviour
{
    public static PowerUpManager Instance;
    PowerUpType[]   allPowerUpTypes;

    void Awake() {
        Instance = this;
    }
	
	void Start ()
    {
        // Filled in Start, which Unity runs before this object's first Update, the only reader of
        // this array.
        allPowerUpTypes = PowerUpFactory.AllTypes;		
	}

    public bool IsPowerupActive(PowerUpType type) {
        return PowerUpFactory.ByType(type).IsActivated;        
    }

    public bool IsBusinessBoosterActive {
        get {
            return this.IsPowerupActive(PowerUpType.BusinessBooster);
        }
    }

    public bool IsAutoAttackActive {
        get {
            return this.IsPowerupActive(PowerUpType.AutoAttack);
        }
    }

    public bool IsAmmoBoosterActive {
        get {
            return this.IsPowerupActive(PowerUpType.AmmoBooster);
        }
    }

    public bool IsAnyPowerUpActive {
        get {
            return (this.IsBusinessBoosterActive || this.IsAutoAttackActive || this.IsAmmoBoosterActive);
        }
    }

    public double CurrentStrengthMultiplier {
        get {
            double ret = 1;

            PowerUp ammo = PowerUpFactory.ByType(PowerUpType.AmmoBooster);
            if (ammo.IsActivated) {
                ret *= GameConstants.Instance.GetDouble("powerUpAmmoBoostBaseMultiplier", 3.0);
            }

            return ret;
        }
    }

    /// <summary>
    /// For example, a base of 2, a quantity of 3 and 0.5 per quantity give 2 + 1.5 = 3.5. It
    /// returns 1 when inactive.
    /// </summary>
    public double CurrentBusinessProfitMultiplier
    {
        get {
            double ret = 1;
            
            PowerUp business = PowerUpFactory.ByType(PowerUpType.BusinessBooster);
            
            if(business.IsActivated) {
                double baseBoost = GameConstants.Instance.powerUpBusinessBoostBaseMultiplier;
                double boostPerUpgrade = business.data.quantity * GameConstants.Instance.powerUpBusinessBoostIncreasePerQty;
                ret *= baseBoost + boostPerUpgrade;
            }
            
            return ret;
        }
    }

    /// <summary>
    /// The configured duration minus the time since activation, or 0 when the booster is off.
    /// </summary>
    public double BusinessBoostTimeRemaining
    {
        get {
            PowerUp business = PowerUpFactory.ByType(PowerUpType.BusinessBooster);
            if(!business.IsActivated) {
                return 0;
            }

            double boostTime = GameConstants.Instance.powerUpBusinessBoostDuration;
            boostTime -= business.TimeSinceActivated;
            
            return boostTime;
        }
    }

    /// <summary>
    /// The product of the active boosts: an ad multiplier of 2 and a business multiplier of 3.5
    /// give 7. IdleIncomeManager divides income by this to get the unboosted rate.
    /// </summary>
    public double CurrentProfitBoostMultiplier
    {
        get {
            double ret = 1;
            if(WatchAdForProfitManager.Instance.IsBoostActive) {
                ret *= WatchAdForProfitManager.Instance.ProfitMultiplierWhenActive;
            }
            
            if(this.IsBusinessBoosterActive) {                
                ret *= this.CurrentBusinessProfitMultiplier;
            }
            
            return ret;
        }
    }

    public double CurrentAutoAttackStrengthMultiplier {
        get {
            double ret = 1;

            PowerUp autoAttack = PowerUpFactory.ByType(PowerUpType.AutoAttack);
            
            if(autoAttack.IsActivated) {
                double baseBoost = GameConstants.Instance.powerUpAutoAttackBaseStrengthMultiplier;
                double boostPerUpgrade = autoAttack.data.quantity * GameConstants.Instance.powerUpAutoAttackMultiplierIncreasePerQty;
                ret *= baseBoost + boostPerUpgrade;
            }

            return ret;
        }
    }

    void Update() {
        foreach(PowerUpType curType in allPowerUpTypes) {
            PowerUp curPowerUp = PowerUpFactory.ByType(curType);
            // timeLastActivated > 0 limits this to power-ups that were activated at some point.
            // Deactivate then runs on those that have timed out.
            if(curPowerUp.data.quantity > 0 && curPowerUp.data.timeLastActivated > 0 && !curPowerUp.IsActivated) {
                curPowerUp.Deactivate();
            }
        }
    }
}
