/*
 * Saves the state of one business: purchase flag, upgrade level and a timer reset timestamp. ById
 * returns the shared instance from GameDataManager's BusinessSaveData map and creates it on first
 * use. ToDictionary and FromDictionary convert it for storage under the keys in Properties.
 */
using System;

namespace Core.Model {
    [Serializable]
    public class BusinessSaveData {

        public string id;
        public bool isPurchased;
        public int upgradeLevel;
        public double timerResetTime;

        /// <summary>
        /// Only the id is set, so a new business starts unpurchased, at level 0, with
        /// timerResetTime 0.
        /// </summary>
        public BusinessSaveData(string _id) {
            id = _id;
        }
    }

    public static class BusinessSaveDataFactory {
        public static BusinessSaveData ById(string id) {
            var d = GameDataManager.Instance.Data;
            // Creating and storing the entry here means edits to the returned object persist in
            // the shared map.
            if(!d.BusinessSaveData.ContainsKey(id)) {
                d.BusinessSaveData[id] = new BusinessSaveData(id);
            }
            return d.BusinessSaveData[id];
        }

        public static System.Collections.Generic.Dictionary<string, object> ToDictionary(BusinessSaveData data) {
            var dict = new System.Collections.Generic.Dictionary<string, object>();
            dict[Properties.id] = data.id;
            dict[Properties.isPurchased] = data.isPurchased;
            dict[Properties.timerResetTime] = data.timerResetTime;
            dict[Properties.upgradeLevel] = data.upgradeLevel;

            return dict;
        }

        public static BusinessSaveData FromDictionary(System.Collections.Generic.Dictionary<string, object> dict) {
            // A record that lacks either the id or the level key loads as null.
            if(dict == null || !dict.ContainsKey(Properties.id) || !dict.ContainsKey(Properties.upgradeLevel)) {
                return null;
            }

            var id = dict[Properties.id].ToString();
            // A missing timerReset loads as -1. The fallback upgrade level is 1 for the id
            // "tapping" and 0 for every other id.
            return new BusinessSaveData(id) {
                isPurchased = dict.GetDictonaryBool(Properties.isPurchased, false),
                timerResetTime = dict.GetDictionaryDouble(Properties.timerResetTime, -1),
                upgradeLevel = dict.GetDictionaryInt(Properties.upgradeLevel, id == "tapping" ? 1 : 0),
            };
        }

        public static class Properties {
            public static string id = "id";
            public static string upgradeLevel = "level";
            public static string isPurchased = "purchased";
            public static string timerResetTime = "timerReset";
        }
    }
}
