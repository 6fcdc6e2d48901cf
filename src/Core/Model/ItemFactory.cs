using System.Collections.Generic;

namespace Core.Model
{
    public class ItemFactory
    {

        // note: this "factory" uses a private Dictionary to cache every Item
        // object that is constructed.  This produces a "safe" behavior when
        // the ById factory method is called.  If the ById function is
        // called with a string id, the underlying dictionary will be queried
        // for any entry.  If a match is found, it will be returned.  Otherwise
        // a new item object is constructed and returned.  In both cases,
        // it will guarantee that every caller will receive the SAME pointer.
        // THIS IS ABSOLUTELY CRITICAL since it allows us to persist the state
        // of this Item to GameDataManager.

        private static Dictionary<string, Item> _itemDictionary = new Dictionary<string, Item>();

        /// <summary>
        /// Returns the one cached Item for this id. A new Item is built and cached only when
        /// ItemConfigFactory knows the id. Unknown ids return null and are not cached, so each
        /// later call repeats the config lookup.
        /// </summary>
        public static Item ById(string id)
        {

            if (_itemDictionary.ContainsKey(id))
            {
                return _itemDictionary[id];
            }

            Item item = null;

            ItemConfig config = ItemConfigFactory.ById(id);
            if (config != null)
            {
                item = new Item(id);
            }

            // add it to the cache!
            if (item != null)
            {
                _itemDictionary[id] = item;
            }

            return item;
        }


        /// <summary>
        /// Drops the cached Items, which hold the save data they were made from.
        /// </summary>
        public static void InvalidateCache()
        {
            _itemDictionary.Clear();
        }


        /// <summary>
        /// Builds a new list on every access, in prefab order. An entry is null when ById finds no
        /// config for a listed id.
        /// </summary>
        public static List<Item> AllItems
        {
            get
            {
                var items = new List<Item>();

                var configItems = ItemConfigPrefab.Instance.Items;
                foreach (var configItem in configItems)
                {
                    Item item = ById(configItem.id);
                    items.Add(item);
                }

                return items;
            }
        }


        public static List<Item> OwnedItems
        {
            get
            {
                return ItemInventoryManager.Instance.OwnedItems;
            }
        }

        public static List<Item> CraftedItems
        {
            get
            {
                return ItemInventoryManager.Instance.AllCraftedItems;
            }
        }

    }
}
