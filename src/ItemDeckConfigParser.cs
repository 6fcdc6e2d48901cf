using System.Collections.Generic;
using Core.Model;
using UnityEngine;

public class ItemDeckConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "itemDecks"; }
	}

	public override bool Parse()
	{
		var list = dataObject as List<object>;
		if (list == null) {
			return false;
		}

		var decks = new List<ItemDeck>();
		foreach (var entry in list) {
			var dict = entry as Dictionary<string, object>;
			if (dict == null || !dict.ContainsKey("deckId")) {
				Debug.LogWarning("Skipping invalid item deck: " + JsonHelper.Serialize(entry));
				continue;
			}

			var deck = new ItemDeck {
				deckId = dict.GetDictionaryValue("deckId"),
				deckEntries = new List<ItemDeckEntry>()
			};

			foreach (var entryObject in dict.GetDictionaryList<object>("deckEntries")) {
				var entryDict = entryObject as Dictionary<string, object>;
				var deckEntry = entryDict == null ? null : ItemDeckEntryFactory.FromDictionary(entryDict);
				if (deckEntry == null) {
					Debug.LogWarning("Skipping invalid entry of item deck " + deck.deckId + ": " + JsonHelper.Serialize(entryObject));
					continue;
				}

				deck.deckEntries.Add(deckEntry);
			}

			decks.Add(deck);
		}

		var holder = ItemDecksPrefab.Instance;
		holder.Decks = decks;
		SetPrefabDirty(holder);

		return true;
	}
}
