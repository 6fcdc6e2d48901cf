/*
 * Defines territory settings and maps boss numbers onto them, ten bosses per territory, cycling
 * through the configured territory list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Core.Model
{

    [Serializable]
    public class TerritoryConfig
    {
        public string name;
        public int territoryNumber;
        public Color bgColor;
    }

    public class TerritoryConfigFactory
    {
        public static TerritoryConfig FromDictionary(Dictionary<string, object> dict)
        {
            return new TerritoryConfig
            {
                name = DataFactoryHelper.GetDictionaryValue(dict, "name", string.Empty),
                bgColor = ColorHelper.HexToColor(DataFactoryHelper.GetDictionaryValue(dict, "bgColor", string.Empty)),
                territoryNumber = DataFactoryHelper.GetDictionaryInt(dict, "num", 0),
            };
        }


        public static TerritoryConfig CurrentTerritory
        {
            get
            {
                return FromBossNumber(GameDataManager.Instance.Data.CurrentBossNumber);
            }
        }

        public static TerritoryConfig FromBossNumber(int bossNumber)
        {
            TerritoriesConfigPrefab prefab = TerritoriesConfigPrefab.Instance;
            // Example with 3 territories: bosses 1 to 10 map to index 0, boss 11 to index 1, and
            // boss 35 to (4 − 1) % 3 = 0. Boss 0 gives index −1, which throws, and an empty list
            // throws DivideByZeroException.
            int territoryIndex = (Mathf.CeilToInt(bossNumber / 10f) - 1) % prefab.Territories.Count;
            return prefab.Territories[territoryIndex];
        }



    }
}
