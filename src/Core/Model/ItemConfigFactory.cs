/*
 * Looks up item configurations held by ItemConfigPrefab.Instance. InvalidateCache builds a map
 * from business id to that business's items, and ByBusinessId reads only that map, so
 * InvalidateCache must have run before the first ByBusinessId call or the null map throws. ById
 * and AllItems read the prefab list directly, and FromDictionary builds one ItemConfig from raw
 * data.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Core.Model
{
	public static class ItemConfigFactory
	{
		public static Dictionary<string, List<ItemConfig>> ItemConfigsByBusinessId;

		/// <summary>
		/// Rebuilds the map from the current prefab list, reusing the existing dictionary after
		/// clearing it; call it again whenever the prefab's items change, or lookups return stale
		/// lists.
		/// </summary>
		public static void InvalidateCache()
		{
			if(ItemConfigsByBusinessId == null)
			{
				ItemConfigsByBusinessId = new Dictionary<string, List<ItemConfig>>();
			}

			ItemConfigsByBusinessId.Clear();

			List<ItemConfig> configs = ItemConfigPrefab.Instance.Items;

			foreach(ItemConfig config in configs)
			{
				if(!ItemConfigsByBusinessId.ContainsKey(config.businessId))
				{
					ItemConfigsByBusinessId[config.businessId] = new List<ItemConfig>();
				}

				ItemConfigsByBusinessId[config.businessId].Add(config);
			}
		}

		public static ItemConfig ById(string id)
		{
			// Linear search that returns the first item whose id matches; an unknown id logs a
			// warning and returns null.
			ItemConfig retVal = ItemConfigPrefab.Instance.Items.Find(i => i.id == id);
			if(retVal == null)
			{
				Debug.LogWarning("Attempt to lookup unknown ItemConfig by id '" + id + "'");
			}
			return retVal;
		}

		public static List<ItemConfig> AllItems
		{
			get
			{
				return ItemConfigPrefab.Instance.Items;
			}
		}

		/// <summary>
		/// Returns a new list each call, so callers can change it without touching the map. Items
		/// filed under "all" are appended to every other business's list: a business with 2 items
		/// plus 3 under "all" gives 5. Asking for "all" itself returns just those 3, so the
		/// recursion stops after one level.
		/// </summary>
		public static List<ItemConfig> ByBusinessId(string businessId)
		{
			List<ItemConfig> retVal;

			if(ItemConfigsByBusinessId.ContainsKey(businessId))
			{
				retVal = new List<ItemConfig>(ItemConfigsByBusinessId[businessId]);
			}
			else
			{
				retVal = new List<ItemConfig>();
			}

			if(businessId != "all")
			{
				retVal.AddRange(ByBusinessId("all"));
			}

			return retVal;
		}

		/// <summary>
		/// Returns null when the dictionary is null or lacks id, name or image; the other fields
		/// fall back to defaults, such as power 1.0 and gemCost 5.
		/// </summary>
		public static ItemConfig FromDictionary(Dictionary<string, object> dict)
		{
			// determine validity of the dictionary
			if (dict == null
				|| !dict.ContainsKey("id")
				|| !dict.ContainsKey("name")
				|| !dict.ContainsKey("image"))
			{
				return null;
			}

			return new ItemConfig()
			{
				// set the item fields
				id = DataFactoryHelper.GetDictionaryValue(dict, "id", string.Empty),
				name = DataFactoryHelper.GetDictionaryValue(dict, "name", string.Empty),
				businessId = DataFactoryHelper.GetDictionaryValue(dict, "businessId", string.Empty),
				profitMultiplier = DataFactoryHelper.GetDictionaryDouble(dict, "profitMultiplier", 0),
				costMultiplier = DataFactoryHelper.GetDictionaryDouble(dict, "costMultiplier", 0),
				speedMultiplier = DataFactoryHelper.GetDictionaryDouble(dict, "speedMultiplier", 0),
				imageName = DataFactoryHelper.GetDictionaryValue(dict, "image", string.Empty),
				description = DataFactoryHelper.GetDictionaryValue(dict, "description", string.Empty),
				power = DataFactoryHelper.GetDictionaryDouble (dict, "power", 1.0f),
				powerPct = DataFactoryHelper.GetDictionaryDouble (dict, "powerPct", 0f),
				craftedDeckId = DataFactoryHelper.GetDictionaryValue(dict, "craftedDeckId", string.Empty),
				sortOrder = DataFactoryHelper.GetDictionaryInt(dict, "sortOrder", 0),
				gemCost = DataFactoryHelper.GetDictionaryInt(dict, "gemCost", 5)
			};
		}
	}
}
