/*
 * Stores each achievement's progress and converts it to and from a short-keyed dictionary for
 * saving. ById returns the record from GameDataManager's shared AchievementSaveData map and
 * creates it on first access, so callers change the live shared instance. ToDictionary writes the
 * four fields under the keys in Properties. FromDictionary reads them back and fills defaults for
 * missing optional keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Core.Model {
    [Serializable]
    public class AchievementSaveData {
        public string id;

        /// <summary>
        /// number of levels of the achievement which was collected
        /// </summary>
        public int collectedLevel;
        /// <summary>
        /// maximum number of levels the player has been notified about
        /// </summary>
        public int notifiedPlayerLevel;

        /// <summary>
        /// notified game center achievement level
        /// if 1, not set yet
        /// </summary>
        public int notifiedGameCenterLevel;


        /// <summary>
        /// Starts collectedLevel and notifiedGameCenterLevel at 1, while notifiedPlayerLevel keeps
        /// the int default of 0.
        /// </summary>
        public AchievementSaveData(string _id) {
            id = _id;
            collectedLevel = 1;
            notifiedGameCenterLevel = 1;
        }
    }

    public static class AchievementSaveDataFactory {
        public static AchievementSaveData ById(string id) {
            var d = GameDataManager.Instance.Data;
            // Creates the entry on first access, so changes made to the returned object stay in
            // the shared map.
            if(!d.AchievementSaveData.ContainsKey(id)) {
                d.AchievementSaveData[id] = new AchievementSaveData(id);
            }
            return d.AchievementSaveData[id];
        }

        public static Dictionary<string, object> ToDictionary(AchievementSaveData data) {
            var dict = new Dictionary<string, object>();
            dict[Properties.id] = data.id;
            dict[Properties.collectedLevel] = data.collectedLevel;
            dict[Properties.notifiedPlayerLevel] = data.notifiedPlayerLevel;
            dict[Properties.notifiedGameCenterLevel] = data.notifiedGameCenterLevel;

            return dict;
        }

        public static AchievementSaveData FromDictionary(Dictionary<string, object> dict) {
            // Both the id and the collected level key must be present; otherwise null is returned
            // instead of a partly filled record.
            if(dict == null || !dict.ContainsKey(Properties.id) || !dict.ContainsKey(Properties.collectedLevel)) {
                return null;
            }

            var data = new AchievementSaveData(dict[Properties.id].ToString());
            data.collectedLevel = dict.GetDictionaryInt(Properties.collectedLevel, 1);
            // A missing notified-player level falls back to the collected level. A record with lvl
            // 3 and no npl loads as 3, so it counts as already notified.
            data.notifiedPlayerLevel = dict.GetDictionaryInt(Properties.notifiedPlayerLevel, data.collectedLevel);
            data.notifiedGameCenterLevel = dict.GetDictionaryInt(Properties.notifiedGameCenterLevel, 1);
            // Raises a stored value below 1, such as 0, to 1, the same floor the constructor sets.
            if(data.notifiedGameCenterLevel < 1) { 
                data.notifiedGameCenterLevel = 1;
            }
            return data;
        }

        /// <summary>
        /// Keys of the saved dictionary. FromDictionary looks fields up by these strings, so data
        /// saved under an older key string is not found.
        /// </summary>
        public static class Properties {
            public static string id = "id";
            public static string collectedLevel = "lvl";
            public static string notifiedPlayer = "np";
            public static string notifiedPlayerLevel = "npl";
            public static string notifiedGameCenterLevel = "ngc";//for establishing the level that has already been notified in Game Center
        }
    }
}
