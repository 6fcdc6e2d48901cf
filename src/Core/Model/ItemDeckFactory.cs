/*
 * Finds item decks by deck id in ItemDecksPrefab.Instance and builds single deck entries from raw
 * dictionaries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Core.Model
{
	public class ItemDeckFactory
	{
		public ItemDeckFactory ()
		{
		}

		/// <summary>
		/// Returns the first deck with a matching id, or null after logging a warning.
		/// </summary>
		public static ItemDeck ByDeckId(string deckId)
		{
			ItemDeck retVal = ItemDecksPrefab.Instance.Decks.Find(d => d.deckId == deckId);
			if(retVal == null)
			{
				Debug.LogWarning("Attempt to reference deck by invalid id: " + deckId);
			}
			return retVal;
		}
	}

	public class ItemDeckEntryFactory
	{
		public ItemDeckEntryFactory()
		{

		}

		/// <summary>
		/// Returns null when itemId is missing or empty; a missing card count defaults to 1.
		/// </summary>
		public static ItemDeckEntry FromDictionary(Dictionary<string, object> dict)
		{
			ItemDeckEntry retVal = null;

			string itemId = DataFactoryHelper.GetDictionaryValue(dict, "itemId", string.Empty);

			if (!string.IsNullOrEmpty(itemId))
			{
				retVal = new ItemDeckEntry();

				retVal.itemId = itemId;

				retVal.cardCout = DataFactoryHelper.GetDictionaryInt(dict, "cards", 1);
			}

			return retVal;
		}
	}
}
