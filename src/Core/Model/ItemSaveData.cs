/*
 * Tracks how many of each item the player owns, keyed by item id in GameData, and converts entries
 * to and from the save dictionary.
 */
using System;
using System.Collections.Generic;
using Core.Manager.Item;

namespace Core.Model
{
	[Serializable]
	public class ItemSaveData
	{
		public string id;
		public int quantityOwned;
		
		public ItemSaveData(string _id) { 
			id = _id;
		}
	}

	public static class ItemSaveDataFactory
	{
		/// <summary>
		/// Creates the entry on the first request and returns the instance stored in the live
		/// GameData, so changing its quantity changes the save state directly.
		/// </summary>
		public static ItemSaveData ById(string id)
		{
			// get our saved data
			var gameData = GameDataManager.Instance.Data;

			// make sure we have this save data
			if(!gameData.ItemSaveData.ContainsKey(id))
				gameData.ItemSaveData[id] = new ItemSaveData(id);

			// return by reference
			return gameData.ItemSaveData[id];
		}
		
		public static class Properties 
		{
			public static string id     = "id";
			public static string quantity = "qty";
		}

		public static Dictionary<string, object> ToDictionary(ItemSaveData data)
		{
			var dict = new Dictionary<string, object>();
			
			dict[Properties.id] = data.id;
			dict[Properties.quantity] = data.quantityOwned;

			return dict;
		}

		public static ItemSaveData FromDictionary(Dictionary<string, object> dict)
	    {
	    	// Both keys are required, otherwise null is returned. The id is taken with ToString
	    	// and the quantity defaults to 0.
	    	if(dict == null || !dict.ContainsKey(Properties.id) || !dict.ContainsKey(Properties.quantity))
	    		return null;
	
	    	return new ItemSaveData(dict[Properties.id].ToString())
	    	{
	    		quantityOwned = DataFactoryHelper.GetDictionaryInt(dict, Properties.quantity, 0)
	    	};
	    }
	}
}
