/*
 * Keeps one ItemInventoryRow per craftable item and stacks the rows: rows that can craft or are
 * crafting come first, then the rest by config sortOrder. Start creates the rows once and caches
 * each by item id; Refresh then recomputes the order, refreshes every row and moves it into place.
 * Refresh runs again on player cycling, on game config updates and whenever a row finishes
 * crafting. An item added to inventory refreshes only that item's row. InventoryRowData carries
 * each item's sort inputs and its resulting index.
 */
using UnityEngine;
using Core.Model;
using System.Collections.Generic;
using System;

[Serializable]
public class InventoryRowData {
  public Item craftedItem;
  public bool isCrafting;
  public int index;

  /// <summary>
  /// Readiness comes from the item itself, while isCrafting is copied from its row.
  /// </summary>
  public bool CanCraft {
    get {
      return craftedItem.isCraftReady;
    }
  }
}

public class WeaponInventoryList : MonoBehaviour {
  public ItemInventoryRow itemInventoryRowPrefab;
  public float inventoryRowHeight;
  int rowsReadyToCraft;

  Dictionary<string, ItemInventoryRow> craftedItemRowLookup = new Dictionary<string, ItemInventoryRow>();

  #region Lifecycle

  /// <summary>
  /// Rows must exist before Refresh, which updates only rows it can find; the three subscriptions
  /// are removed in OnDestroy.
  /// </summary>
  void Start() {
    InitRowItems();

    Refresh();
    Core.Event.EventDispatcher.PlayerCycled += OnPlayerCycled;
    Core.Event.EventDispatcher.ItemAddedToInventory += OnItemAddedToInventory;
    Core.Event.EventDispatcher.GameConfigUpdated += GameConfigUpdated;
  }

  void OnDestroy() {
    Core.Event.EventDispatcher.PlayerCycled -= OnPlayerCycled;
    Core.Event.EventDispatcher.ItemAddedToInventory -= OnItemAddedToInventory;
    Core.Event.EventDispatcher.GameConfigUpdated -= GameConfigUpdated;
  }

  /// <summary>
  /// Refreshes only the matching row's contents, without reordering the list.
  /// </summary>
  void OnItemAddedToInventory(Item item, int qty) {
    var row = FindItemInventoryFrowFromItem(item);
    if (row != null) {
      row.Refresh();
    }
  }

  #endregion

  void OnPlayerCycled() {
    Refresh();
  }

  void GameConfigUpdated() {
    Refresh();
  }

  void OnRowFinishedCrafting(Item craftedItem) {
    Refresh();
  }

  #region Properties

  public List<InventoryRowData> GetInventoryRowData() {
    var rowDataList = new List<InventoryRowData>();
    var allCraftableItems = ItemFactory.CraftedItems;
    foreach (var craftableItem in allCraftableItems) {
      var row = FindItemInventoryFrowFromItem(craftableItem);
      // When no row exists for an item yet, isCrafting is false.
      bool isCrafting = row != null && row.isCrafting;

      rowDataList.Add(new InventoryRowData {
        craftedItem = craftableItem,
        isCrafting = isCrafting
      });
    }

    rowsReadyToCraft = 0;
    rowDataList.Sort((a, b) => {

      bool aIsCraftingOrReady = a.CanCraft || a.isCrafting;
      bool bIsCraftingOrReady = b.CanCraft || b.isCrafting;

      if (aIsCraftingOrReady || bIsCraftingOrReady) { rowsReadyToCraft++; }


      // Any ready or crafting row sorts before any other row. Inside each group sortOrder rises,
      // so two ready rows with sortOrder 3 and 1 end up as 1, 3.
      if (aIsCraftingOrReady && !bIsCraftingOrReady) { return -1; }
      if (!aIsCraftingOrReady && bIsCraftingOrReady) { return 1; }

      int value1 = a.craftedItem.config.sortOrder;
      int value2 = b.craftedItem.config.sortOrder;
      return value1.CompareTo(value2);
    });

    // The index is the row's place after sorting, and Refresh turns it into the row's y position.
    for (int i = 0; i < rowDataList.Count; i++) {
      rowDataList[i].index = i;
    }

    return rowDataList;
  }

  public ItemInventoryRow FindItemInventoryFrowFromItem(Item item) {

    // Cached rows come from InitRowItems; the child scan is a fallback that matches on
    // itemIdsInRow.
    if (craftedItemRowLookup.ContainsKey(item.id)) {
      return craftedItemRowLookup[item.id];
    }

    var inventoryRows = GetComponentsInChildren<ItemInventoryRow>();
    foreach (var row in inventoryRows) {
      bool itemIsInRow = row.itemIdsInRow != null && row.itemIdsInRow.Contains(item.id);
      if (itemIsInRow) { return row; }
    }

    return null;
  }

  #endregion

  public void Refresh() {
    var rowDataList = GetInventoryRowData();
    foreach (var rowData in rowDataList) {
      var row = FindItemInventoryFrowFromItem(rowData.craftedItem);
      if (row != null) {
        row.Refresh();
        // Index 2 with an inventoryRowHeight of -120 puts the row at y -240, so the sign of the
        // height sets the stacking direction.
        row.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, rowData.index * inventoryRowHeight);
      } 
    }
  }

  void InitRowItems() {
    var rowDataList = GetInventoryRowData();
    foreach (var rowData in rowDataList) {
      // Rows are created in sorted order but only placed by the Refresh that follows in Start.
      var newRow = PrefabHelper.AddChild<ItemInventoryRow>(itemInventoryRowPrefab, transform);
      newRow.craftedItem = rowData.craftedItem;
      newRow.finishedCrafting += OnRowFinishedCrafting;
      craftedItemRowLookup[rowData.craftedItem.id] = newRow;
    }
  }
}
