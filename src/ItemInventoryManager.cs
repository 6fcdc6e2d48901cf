/*
 * Keeps two lists derived from ItemFactory.AllItems: OwnedItems, holding items with a positive
 * quantity, and AllCraftedItems. The owned list is rebuilt on Awake, on a cycle, on a config
 * update and on an inventory change. The crafted list is rebuilt only on Awake and on a config
 * update.
 */
using UnityEngine;
using System.Collections.Generic;
using Core.Model;
using Core.Event;

public class ItemInventoryManager : MonoBehaviour
{
    public List<Item> OwnedItems = new List<Item>();
    public List<Item> AllItems = new List<Item>();
    public List<Item> AllCraftedItems = new List<Item>();

    public static ItemInventoryManager Instance = null;

    private void Awake()
    {
        Instance = this;

        EventDispatcher.PlayerCycled += OnPlayerCycled;
        EventDispatcher.GameConfigUpdated += OnGameConfigUpdated;
        EventDispatcher.ItemInventoryChanged += OnItemAddedToInventory;

        InvalidateCache();
        UpdateCraftedItems();
    }

    /// <summary>
    /// Unsubscribes so the static events stop calling handlers on a destroyed instance.
    /// </summary>
    private void OnDestroy()
    {
        EventDispatcher.PlayerCycled -= OnPlayerCycled;
        EventDispatcher.GameConfigUpdated -= OnGameConfigUpdated;
        EventDispatcher.ItemInventoryChanged -= OnItemAddedToInventory;
    }

    private void OnGameConfigUpdated()
    {
        // invalidate the caches
        InvalidateCache();
        UpdateCraftedItems();
    }

    private void OnPlayerCycled()
    {
        InvalidateCache();
    }

    private void OnItemAddedToInventory()
    {
        InvalidateCache();
    }

    /// <summary>
    /// Rebuilds OwnedItems from scratch rather than only clearing it. Clearing first keeps items
    /// whose quantity dropped to 0 from staying in the list.
    /// </summary>
    private void InvalidateCache()
    {
        OwnedItems.Clear();
        List<Item> allItems = ItemFactory.AllItems;
        foreach (Item curItem in allItems)
        {            
            if (curItem.data.quantityOwned > 0)
            {
                OwnedItems.Add(curItem);
            }
        }
    }

    private void UpdateCraftedItems()
    {
        AllCraftedItems.Clear();
        List<Item> allItems = ItemFactory.AllItems;
        foreach (Item curItem in allItems)
        {
            if (curItem.isCrafted)
            {
                AllCraftedItems.Add(curItem);
            }
        }
    }
}
