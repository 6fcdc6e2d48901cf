/*
 * Saves whether one business upgrade is purchased. The record is fetched or created by id in
 * GameDataManager's shared BusinessUpgradeSaveData map and converted to and from a two-key
 * dictionary.
 */
using System; 
using System.Collections.Generic;
using UnityEngine;
using Core.Model;

namespace Core.Model {
    [Serializable]
    public class BusinessUpgradeSaveData {
        public BusinessUpgradeSaveData(string _id) {
            id = _id;
        }

        public string id;
        public bool isPurchased;
    }

    public static class BusinessUpgradeSaveDataFactory {
        public static BusinessUpgradeSaveData ById(string id) {
            var d = GameDataManager.Instance.Data;
            // Creates the entry on first request, so every caller shares one instance for each id.
            if(!d.BusinessUpgradeSaveData.ContainsKey(id)) {
                d.BusinessUpgradeSaveData[id] = new BusinessUpgradeSaveData(id);
            }
            return d.BusinessUpgradeSaveData[id];
        }

        public static System.Collections.Generic.Dictionary<string, object> ToDictionary(BusinessUpgradeSaveData data) {
            var dict = new System.Collections.Generic.Dictionary<string, object>();
            dict[Properties.id] = data.id;
            dict[Properties.isPurchased] = data.isPurchased;

            return dict;
        }

        public static BusinessUpgradeSaveData FromDictionary(System.Collections.Generic.Dictionary<string, object> dict) {
            // Both keys must be present, or null is returned.
            if(dict == null || !dict.ContainsKey(Properties.id) || !dict.ContainsKey(Properties.isPurchased)) {
                return null;
            }

            // Because the purchased key is required above, the false fallback applies only if the
            // stored value can't be read as a bool.
            return new BusinessUpgradeSaveData(dict[Properties.id].ToString()) {
                isPurchased = dict.GetDictonaryBool(Properties.isPurchased, false),
            };
        }

        public static class Properties {
            public static string id = "id";
            public static string isPurchased = "purchased";
        }
    }
}
