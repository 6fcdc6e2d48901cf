/*
 * Holds per-power-up counters, such as owned and queued quantity and activation history, stored in
 * GameData by power-up type. ByType hands out the live entry and creates it on first use. The
 * factory writes and reads the short-keyed dictionary form used in the save.
 */
using System;
using System.Collections.Generic;
using Core.Manager.Pm;

namespace Core.Model
{
	[Serializable]
	public class PowerUpSaveData
	{
		public PowerUpType powerUpType;
		public double timeLastActivated;
		public int quantity;
		public int queuedQuantity;
		public int totalTimesActivated;
		/// <summary>
		/// Not set by the constructor, so new entries start at 0.
		/// </summary>
		public int highestLevelActivated;
		public int boostedAmmoCount;
		public int boostedAmmoCountWhenActivated;

		public PowerUpSaveData(PowerUpType _powerUpType) { 
			powerUpType = _powerUpType;
			quantity = 0;
			queuedQuantity = 0;
			// -1 means never activated. FromDictionary uses the same -1 when the key is missing,
			// so an entry without it also reads as never activated.
			timeLastActivated = -1;
			totalTimesActivated = 0;

			boostedAmmoCount = 0;
			boostedAmmoCountWhenActivated = 0;
		}
	}

	public static class PowerUpSaveDataFactory
	{
		/// <summary>
		/// Because entries are created lazily, a type that was never saved still returns a zeroed
		/// entry, and that entry is then added to the save.
		/// </summary>
		public static PowerUpSaveData ByType(PowerUpType powerUpType)
		{
			// get our saved data
			var gameData = GameDataManager.Instance.Data;

			// make sure we have this save data
			if(!gameData.PowerUpSaveData.ContainsKey(powerUpType))
				gameData.PowerUpSaveData[powerUpType] = new PowerUpSaveData(powerUpType);

			// return by reference
			return gameData.PowerUpSaveData[powerUpType];
		}
		
		public static class Properties 
		{
			public static string powerUpType   = "upType";
			public static string quantity   = "qty";
			public static string queuedQuantity   = "qQty";
			public static string timeLastActivated   = "activatedTs";
			public static string totalTimesActivated = "activatedCt";
			public static string highestLevelActivated = "highestLvl";
			public static string boostedAmmoCount = "bAc";
			public static string boostedAmmoCountWhenActivated = "bAcWa";
		}

		public static Dictionary<string, object> ToDictionary(PowerUpSaveData data)
		{
			var dict = new Dictionary<string, object>();
			
			// The type is written as its enum name and parsed back with EnumFromString, so
			// renaming a PowerUpType member changes which saved entries match it.
			dict[Properties.powerUpType] = data.powerUpType.ToString();
			dict[Properties.quantity] = data.quantity;
			dict[Properties.timeLastActivated] = data.timeLastActivated;
			dict[Properties.totalTimesActivated] = data.totalTimesActivated;
			dict[Properties.highestLevelActivated] = data.highestLevelActivated;
			dict[Properties.queuedQuantity] = data.queuedQuantity;
			dict[Properties.boostedAmmoCount] = data.boostedAmmoCount;
			dict[Properties.boostedAmmoCountWhenActivated] = data.boostedAmmoCountWhenActivated;

			return dict;
		}

		public static PowerUpSaveData FromDictionary(Dictionary<string, object> dict)
	    {
	    	// Type and quantity are required. All other fields fall back to 0, except the
	    	// activation time, which falls back to -1.
	    	if(dict == null || !dict.ContainsKey(Properties.powerUpType) || !dict.ContainsKey(Properties.quantity))
	    		return null;

	    	PowerUpType powerUpType = DataFactoryHelper.EnumFromString<PowerUpType>(dict[Properties.powerUpType].ToString());

	    	return new PowerUpSaveData(powerUpType)
	    	{
	    		quantity = DataFactoryHelper.GetDictionaryInt(dict, Properties.quantity, 0),
	    		queuedQuantity = DataFactoryHelper.GetDictionaryInt(dict, Properties.queuedQuantity, 0),
	    		timeLastActivated = DataFactoryHelper.GetDictionaryDouble(dict, Properties.timeLastActivated, -1),
	    		totalTimesActivated = DataFactoryHelper.GetDictionaryInt(dict, Properties.totalTimesActivated, 0),
	    		highestLevelActivated = DataFactoryHelper.GetDictionaryInt(dict, Properties.highestLevelActivated, 0),
	    		boostedAmmoCount = DataFactoryHelper.GetDictionaryInt(dict, Properties.boostedAmmoCount, 0),
	    		boostedAmmoCountWhenActivated = DataFactoryHelper.GetDictionaryInt(dict, Properties.boostedAmmoCountWhenActivated, 0)
	    	};
	    }
	}
}
