/*
 * Holds one boss's saved hit points and attacked flag, keyed by boss number. A factory fetches or
 * creates the record in GameDataManager's shared BossSaveData map and converts it to and from a
 * dictionary. The id is never read from saved data; the constructor looks it up by number from
 * BossConfigFactory.
 */
using System;

namespace Core.Model {
    [Serializable]
    public class BossSaveData {
        /// <summary>
        /// The id always comes from the boss config for this number, not from stored data.
        /// </summary>
        public BossSaveData(int bossNum) {
            bossNumber = bossNum;
            id = BossConfigFactory.ByBossNumber(bossNum).id;
        }

        public string id;
        public int bossNumber;
        public double hp;
        public bool hasAttacked;

    }

    public static class BossSaveDataFactory {

        public static BossSaveData ByBossNumber(int bossNumber) {
            var d = GameDataManager.Instance.Data;
            // First access creates and stores the record, so later edits to the returned instance
            // are kept.
            if(!d.BossSaveData.ContainsKey(bossNumber)) {
                d.BossSaveData[bossNumber] = new BossSaveData(bossNumber);
            }
            return d.BossSaveData[bossNumber];
        }

        public static System.Collections.Generic.Dictionary<string, object> ToDictionary(BossSaveData data) {
            var dict = new System.Collections.Generic.Dictionary<string, object>();
            dict[Properties.id] = data.id;
            dict[Properties.hp] = data.hp;
            dict[Properties.attacked] = data.hasAttacked;
            dict[Properties.bossNumber] = data.bossNumber;

            return dict;
        }

        public static BossSaveData FromDictionary(System.Collections.Generic.Dictionary<string, object> dict) {
            // Only the id and hp keys are checked here; the boss number key is read below to build
            // the object.
            if(dict == null || !dict.ContainsKey(Properties.id) || !dict.ContainsKey(Properties.hp)) {
                return null;
            }

            return new BossSaveData(int.Parse(dict[Properties.bossNumber].ToString())) {
                // A missing hp loads as -1 and a missing attacked flag as false. The initializer
                // then writes bossNumber again from the same key.
                hp = dict.GetDictionaryDouble(Properties.hp, -1),
                hasAttacked = dict.GetDictonaryBool(Properties.attacked, false),
                bossNumber = dict.GetDictionaryInt(Properties.bossNumber, 1),
            };
        }

        public static class Properties {
            public static string id = "id";
            public static string hp = "hp";
            public static string attacked = "atk";
            public static string bossNumber = "bN";
        }

    }
}
