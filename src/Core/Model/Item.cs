/*
 * Runtime wrapper pairing an item's static ItemConfig with its persisted ItemSaveData, providing
 * computed weapon power, inventory changes, gem purchase and crafting from a deck of ingredient
 * items. The constructor resolves the config first and then loads the save data by the config's
 * id, so the config must exist; ItemFactory.ById constructs an Item only after confirming that.
 * Inventory additions go through AddToInventory, which raises the inventory events that Purchase
 * and Craft also rely on.
 */
using System;
using System.Collections.Generic;

using Core.Model;
using Core.Event;

using UnityEngine;

namespace Core.Model
{
    [Serializable]
    public class Item
    {
        public ItemConfig config;
        public ItemSaveData data;

        public Item(string id)
        {
            // If this lookup yields null, the config.id dereference in initData throws.
            config = ItemConfigFactory.ById(id);
            initData();
        }

        public string id
        {
            get { return config.id; }
        }

        void initData()
        {
            data = ItemSaveDataFactory.ById(config.id);
        }

        public double power
        {
            get
            {
                
                double basePower = config.power;
                if (GameDataManager.Instance.Data.NumDamageMultipliersPurchased > 0)
                {
                    // The doubling applies once however many multipliers were bought. Example:
                    // power 10, one or more multipliers and a skill increase of 0.5 give 10 × 2 ×
                    // 1.5 = 30.
                    basePower *= 2;
                }


                Skill skill = SkillFactory.BySkillType(SkillTypes.WeaponDamage);

                basePower *= (1 +
                              skill.CurrentValueIncrease
                             );

                return basePower;
            }
        }


        public void AddToInventory(int qty, bool triggerInventoryChangedEvent=true)
        {
            // The quantity changes even when events are suppressed, and qty is not range-checked;
            // the added event fires before the general changed event.
            data.quantityOwned += qty;
            if (triggerInventoryChangedEvent)
                EventDispatcher.TriggerItemAddedToInventory(this, qty);

            if (triggerInventoryChangedEvent)
                EventDispatcher.TriggerItemInventoryChanged();
        }

        public bool isCrafted
        {
            get
            {
                return config.isCrafted;
            }
        }

        public bool isCraftReady
        {
            get
            {
                if (!isCrafted) return false;

                List<Item> neededItems = GetItemsNeededToCraft();

                bool hasAll = true;

                foreach (Item item in neededItems)
                {
                    // Only one unit of each needed item is required; a missing or empty deck gives
                    // an empty list, so hasAll stays true.
                    if (item.data.quantityOwned <= 0)
                        hasAll = false;
                }

                return hasAll;
            }
        }

        public int gemCostToPurchase
        {
            get
            {
                return this.config.gemCost;
            }
        }

        public bool Purchase()
        {
            if (GameDataManager.Instance.Data.GemsBalance < gemCostToPurchase)
                return false;

            // Inventory is credited and its events raised before the gem balance is decremented.
            AddToInventory(1);
            GameDataManager.Instance.Data.DecrementGems(gemCostToPurchase);
            PlayerTrackingManager.Instance.LogEvent("GemsSpent", new Dictionary<string, object>{
                { "GemsSpentOn", config.name },
                { "NumGemsSpent", gemCostToPurchase },
                { "IsWeapon", true}
            });
            return true;
        }

        public bool Craft()
        {
            if (!isCraftReady) return false;

            List<Item> neededItems = GetItemsNeededToCraft();

            foreach (Item item in neededItems)
            {
                // Each listed ingredient loses one unit, and the guard keeps counts from going
                // below zero.
                if (item.data.quantityOwned > 0)
                    item.data.quantityOwned--;
            }

            AddToInventory(1);

            return true;
        }

        public List<Item> GetItemsNeededToCraft()
        {
            List<Item> items = new List<Item>();

            if (!isCrafted)
                return items;

            ItemDeck deck = ItemDeckFactory.ByDeckId(config.craftedDeckId);
            if (deck == null)
                return items;


            foreach (ItemDeckEntry entry in deck.deckEntries)
            {
                Item item = entry.Item;
                if (item != null)
                    items.Add(item);
            }

            return items;
        }

    }
}
