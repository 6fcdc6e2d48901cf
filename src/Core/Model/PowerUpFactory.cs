/*
 * Caches one PowerUp object per PowerUpType in a static dictionary. Each object wraps the save
 * record from PowerUpSaveDataFactory, so repeated lookups share one instance. Three DropManager
 * drop types map to power-up types, and the inventory list gathers every type whose saved quantity
 * is above zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core.Model {
    public static class PowerUpFactory {

        /// <summary>
        /// ByType fills this on demand. The dictionary is static, so entries stay for the life of
        /// the app domain.
        /// </summary>
        static public Dictionary<PowerUpType, PowerUp> PowerUpDictionary = new Dictionary<PowerUpType, PowerUp>();

        static public PowerUp ByType(PowerUpType t) {
            if (PowerUpDictionary.ContainsKey(t)) {
                return PowerUpDictionary[t];
            }
            // On the first request for a type, its save record is fetched and bound to a new
            // PowerUp before it is cached.
            var saveData = PowerUpSaveDataFactory.ByType(t);
            PowerUp p = new PowerUp();
            p.data = saveData;
            PowerUpDictionary[t] = p;
            return p;
        }

        /// <summary>
        /// Any drop type other than the three power-up drops logs an error and returns null.
        /// </summary>
        static public PowerUp FromRandomDropType(DropManager.DropType DropType) {
            PowerUp p = null;
            switch (DropType) {
                case DropManager.DropType.PowerUpAutoAttack:
                    p = PowerUpFactory.ByType(PowerUpType.AutoAttack);
                    break;
                case DropManager.DropType.PowerUpBusiness:
                    p = ByType(PowerUpType.BusinessBooster);
                    break;
                case DropManager.DropType.PowerUpAmmoBoost:
                    p = ByType(PowerUpType.AmmoBooster);
                    break;
                default:
                    Debug.LogError("Not sure how to create powerup from RandomDropType: " + DropType);
                    p = null;
                    break;
            }
            return p;
        }

        static public PowerUpType[] AllTypes {
            get {
                // Enum.GetValues builds a new array on every read.
                return (PowerUpType[])Enum.GetValues(typeof(PowerUpType));
            }
        }
        /// <summary>
        /// all powerups currently held in inventory
        /// </summary>
        static public List<PowerUp> PowerUpsInInventory {
            // Calls ByType for every enum value, so reading this creates and caches a PowerUp for
            // any type not yet requested.
            get {
                List<PowerUp> list = new List<PowerUp>();
                foreach(PowerUpType type in AllTypes) {
                    PowerUp p = ByType(type);
                    if(p.data.quantity > 0) {
                        list.Add(p);
                    }
                }
                return list;
            }
        }
    }
}
