/*
 * Converts a dropped crate record to and from a short-keyed dictionary. The drop type is saved as
 * its enum name and parsed back with EnumFromString.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the information about a dropped crate in the fight scene
/// </summary>
public class DroppedCrateData {
    public DropManager.DropType dropType;
    public bool hasBeenCollected;
    public string itemId;
    public int bossNumber;
}
public static class DroppedCrateDataFactory {
    public static Dictionary<string,object> ToDictionary(DroppedCrateData data) {
        var dict = new Dictionary<string, object>();
        // Stores the enum by name rather than by number.
        dict[Properties.dropType] = data.dropType.ToString();
        dict[Properties.hasBeenCollected] = data.hasBeenCollected;
        dict[Properties.itemId] = data.itemId;
        dict[Properties.bossNumber] = data.bossNumber;

        return dict;
    }

    public static DroppedCrateData FromDictionary(Dictionary<string,object> dict) {
       
        // No key is required here, and the method has no null guard for dict. Each missing field
        // gets a default: an empty string for the drop type and item id, false for the collected
        // flag, and 0 for the boss number.
        var data = new DroppedCrateData();
        data.dropType = dict.GetDictionaryValue(Properties.dropType, string.Empty).EnumFromString<DropManager.DropType>() ;
        data.hasBeenCollected = dict.GetDictonaryBool(Properties.hasBeenCollected,false);
        data.itemId = dict.GetDictionaryValue(Properties.itemId, string.Empty);
        data.bossNumber = dict.GetDictionaryInt(Properties.bossNumber, 0);
        return data;
    }
    
    /// <summary>
    /// Keys of the saved dictionary. FromDictionary reads fields by these exact strings.
    /// </summary>
    public static class Properties {
        public static string dropType = "dt";
        public static string hasBeenCollected = "c";
        public static string itemId = "i";
        public static string bossNumber = "bn";
    }
}
