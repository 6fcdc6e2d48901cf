/*
 * Weighted item decks: each entry repeats its itemId cardCout times in the card list and PickItem
 * draws one card uniformly, so entries A×3 and B×1 give A a 3 in 4 chance. The Item property
 * resolves the id through ItemFactory.ById on every access.
 */
using System;
using System.Collections.Generic;

namespace Core.Model
{
    [Serializable]
    public class ItemDeckEntry
    {
        public string itemId;
        public int cardCout;

        public Item Item
        {
            get
            {
                return ItemFactory.ById(itemId);
            }
        }
    }

    [Serializable]
    public class ItemDeck
    {

        public string deckId;
        public List<ItemDeckEntry> deckEntries;

        public string PickItem()
        {
            var cards = GetItemIds();

            // Random.Range with int arguments excludes the maximum, so every index is in range; an
            // empty deck gives index 0 into an empty list, which throws.
            int randomIndex = UnityEngine.Random.Range(0, cards.Count);
            return cards[randomIndex];
        }

        public List<string> GetItemIds()
        {
            List<string> items = new List<string>();

            foreach (ItemDeckEntry entry in deckEntries)
            {
                for (int i = 0; i < entry.cardCout; i++)
                {
                    items.Add(entry.itemId);
                }
            }

            return items;
        }
    }
}
