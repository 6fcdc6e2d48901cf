/*
 * Turns "itemDecks" into ItemDeck objects whose deckEntries come from a nested ParseList through
 * ItemDeckEntryFactory, and stores them on ItemDecksPrefab. Entries lacking "deckId" give null,
 * and a null outer list fails the parse.
 */
using Core.Model;

public class ItemDeckConfigParser : GameConfigSectionParser {

	public override string configDictionaryKey {
		get { return "itemDecks"; }
	}

	public override bool Parse()
	{
		var decks = DataFactoryHelper.ParseList(dataObject, dict => !dict.ContainsKey("deckId") ? null : new ItemDeck {
			deckId = dict.GetDictionaryValue("deckId"),
			deckEntries = DataFactoryHelper.ParseList(dict.GetDictionaryList<object>("deckEntries"), ItemDeckEntryFactory.FromDictionary)
		});
		if (decks == null) {
			return false;
		}

		var holder = ItemDecksPrefab.Instance;
		holder.Decks = decks;
		SetPrefabDirty(holder);

		return true;
	}
}
