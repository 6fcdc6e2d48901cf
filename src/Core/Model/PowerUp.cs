/*
 * Runtime state and behavior of one power-up, driven by its PowerUpSaveData. Quantity acts as the
 * power-up's level, queuedQuantity collects crates picked up during a run, and a positive
 * timeLastActivated marks a run. Activate records the time and, for the ammo booster, grants
 * stamina. IsActivated then reports whether the effect is still running, by elapsed Duration for
 * timed types or by remaining boosted ammo for the ammo booster. Activate refuses while
 * timeLastActivated is positive, and within this class only Deactivate resets it, also replacing
 * quantity with the queued count.
 */
using System;
using Core.Event;
using UnityEngine;
using Core.Status;

namespace Core.Model
{
    public class PowerUp
    {

        public PowerUpSaveData data;

        public string name
        {
            get
            {
                // Display names are fixed strings, and unknown types fall through to a generic
                // name.
                switch (data.powerUpType)
                {
                    case PowerUpType.AutoAttack: return "Hired Gun Powerup";
                    case PowerUpType.BusinessBooster: return "Business Profit Booster";
                    case PowerUpType.AmmoBooster: return "Boosted Ammo";
                    default: return "Unknown Powerup";
                }
            }
        }


        public string description
        {
            get
            {
                switch (data.powerUpType)
                {
                    case PowerUpType.AutoAttack:
                        return GameConstants.Instance.GetString("powerUpAutoAttackDescription", "Attacks boss so you don't have to!");
                    case PowerUpType.BusinessBooster:
                        return GameConstants.Instance.GetString("powerUpBusinessDescription", "Boosts your business income!");
                    case PowerUpType.AmmoBooster:
                        return GameConstants.Instance.GetString("powerUpAmmoBoosterDescription", "Turn your bullets into rockets!");
                    default: return "Unknown Powerup";
                }
            }
        }


        public Sprite Icon
        {
            get
            {
                switch (data.powerUpType)
                {
                    case PowerUpType.AutoAttack: return ResourceDataManager.LoadSprite("Gunner");
                    case PowerUpType.BusinessBooster: return ResourceDataManager.LoadSprite("BuildingBoost");
                    case PowerUpType.AmmoBooster: return ResourceDataManager.LoadSprite("rocket_icon");
                    default: return ResourceDataManager.LoadSprite("unknown");
                }
            }
        }


        /// <summary>
        /// Only the two timed types have a duration; the ammo booster and unknown types return 0,
        /// which makes their ActivatedTimeRemaining always 0.
        /// </summary>
        public double Duration
        {
            get
            {
                switch (data.powerUpType)
                {
                    case PowerUpType.AutoAttack: return GameConstants.Instance.powerUpAutoAttackDuration;
                    case PowerUpType.BusinessBooster: return GameConstants.Instance.powerUpBusinessBoostDuration;
                    default: return 0;
                }
            }
        }

        /// <summary>
        /// Activate calls this after setting boostedAmmoCount, so the ammo message shows the count
        /// just granted; the size tags are rich-text markup for display.
        /// </summary>
        public string GetActivatedDescription(ActivatePowerupResult result)
        {
            switch (data.powerUpType)
            {
                case PowerUpType.AutoAttack:
                    return "<size=35>Hired gun activated for next " + TimeHelper.IntervalToFullWords(Duration) + "!</size>";
                   
                case PowerUpType.BusinessBooster:
                    return "<size=35>All profit boosted for next " + TimeHelper.IntervalToFullWords(Duration) + "!</size>";
                case PowerUpType.AmmoBooster:
                    return "<size=35>Attack boosted for next " + data.boostedAmmoCount + " attacks</size>";
                default: return "No idea what this powerup did!";
            }
        }


        /// <summary>
        /// From activation until Deactivate (even once the effect has run out), new crates are
        /// queued instead of raising the live quantity, so the running effect keeps the level it
        /// started with. Deactivate moves the queue into quantity.
        /// </summary>
        public void CollectFromCrate(PowerupCrate crate)
        {
            if (data.timeLastActivated > 0)
            {
                data.queuedQuantity++;
            }
            else
            {
                data.quantity++;   
            }
            
           
            

            EventDispatcher.TriggerPowerUpCollected(this, crate);
        }

        public ActivatePowerupResult Activate()
        {
            ActivatePowerupResult result = new ActivatePowerupResult();


            // The timeLastActivated check also rejects a power-up whose effect has run out but
            // which has not been deactivated.
            if (IsActivated || data.timeLastActivated > 0)
            {
                result.success = false;
                result.message = "Already activated";
                return result;
            }
            
            
            // Quantity is not decremented below; it serves as the activation level.
            if (data.quantity <= 0)
            {
                result.success = false;
                result.message = "None in inventory";
                return result;
            }


           switch( data.powerUpType   )
           {
               case PowerUpType.AmmoBooster:
                   
                   // Example with the default constants and quantity 2: 5 × 2 × 1.5 = 15 boosted
                   // attacks, which are also added to stamina.
                   data.boostedAmmoCount = 
                       Mathf.RoundToInt(
                           GameConstants.Instance.GetInt( "powerUpAmmoBoostBaseAmmo",  5 )
                           * data.quantity
                           * GameConstants.Instance.GetFloat("powerUpAmmoBoostIncreasePerLevel", 1.5f)
                       );

                   // Stored apart from boostedAmmoCount, which IsActivated watches, so the initial
                   // grant stays on record.
                   data.boostedAmmoCountWhenActivated = data.boostedAmmoCount;
                    
                   FightDataManager.Instance.fightGameData.IncrementStamina(data.boostedAmmoCount);
                    
                   
                   break;
           }

            result.message = GetActivatedDescription(result);

            // Records the best level reached, e.g. activating at quantity 4 after a previous best
            // of 3 raises it to 4.
            if (data.quantity > data.highestLevelActivated)
            {
                data.highestLevelActivated = data.quantity;
            }

            // The time is set only after every check has passed; from here on, IsActivated and
            // CollectFromCrate treat the power-up as running.
            data.timeLastActivated = TimeHelper.Now;
            data.totalTimesActivated++;

            result.success = true;

            AudioHelper.Play("powerup_start");

            EventDispatcher.TriggerPowerUpActivated(data.powerUpType);

            return result;
        }

        public void Deactivate()
        {
            // -1 keeps timeLastActivated non-positive, which IsActivated, Activate and
            // CollectFromCrate read as not running.
            data.timeLastActivated = -1;
            // Quantity is replaced rather than added to: quantity 3 with 2 queued becomes 2.
            data.quantity = data.queuedQuantity;
            data.queuedQuantity = 0;

            EventDispatcher.TriggerPowerUpDeactivated(data.powerUpType);
        }

        public bool IsActivated
        {
            get
            {
                // Rejects the 0 or -1 marker before TimeSinceActivated is used, since that value
                // is meaningless without a real activation time.
                if (data.timeLastActivated <= 0) return false;
                
                
                if (data.powerUpType == PowerUpType.AmmoBooster)
                {
                    return data.boostedAmmoCount > 0;
                }
                else
                {
                    return TimeSinceActivated < Duration;
                }
            }
        }

        public double TimeSinceActivated
        {
            get
            {
                // Meaningful only while timeLastActivated is positive; after Deactivate it equals
                // Now plus 1.
                return TimeHelper.Now - data.timeLastActivated;
            }
        }

        public double ActivatedTimeRemaining
        {
            get
            {
                if (!IsActivated) return 0;
                // Math.Max clamps at 0, so a run past its Duration never reports negative time.
                return Math.Max(0, Duration - TimeSinceActivated);
            }

        }

    }
}
