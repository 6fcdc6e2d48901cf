/*
 * Badge on the weapons nav button showing how many craftable items are ready to craft; it hides
 * when none are. It recounts over ItemFactory.CraftedItems in Start and on every inventory change
 * event, then enables or disables its label and background.
 */
using UnityEngine;
using UnityEngine.UI;
using Core.Model;
using MonsterLove.StateMachine;

public class WeaponsNavAlertBadge : MonoBehaviour {
  public Text label;
  public Image bg;

  #region Singleton

  public static WeaponsNavAlertBadge Instance { get; protected set; }

  /// <summary>
  /// Whichever badge wakes last becomes the static Instance.
  /// </summary>
  void Awake() {
    Instance = this;
  }

  #endregion

  #region Lifecycle

  void Start() {
    Core.Event.EventDispatcher.ItemInventoryChanged += OnItemAddedToInventory;
    Refresh();
  }

  void OnDestroy() {
    Core.Event.EventDispatcher.ItemInventoryChanged -= OnItemAddedToInventory;
  }

  void OnItemAddedToInventory() {
    Refresh();
  }

  #endregion

  void Show() {
    label.enabled = true;
    bg.enabled = true;
  }

  void Hide() {
    label.enabled = false;
    bg.enabled = false;
  }

  void Refresh() {
    int numOfItemsReadyToCraft= 0;
    var allCraftableItems = ItemFactory.CraftedItems;
    foreach (var craftableItem in allCraftableItems) {

      if (craftableItem.isCraftReady) {
        numOfItemsReadyToCraft++;
      }
    }

    // Three ready items show "3"; zero disables the label and background instead of showing "0".
    if (numOfItemsReadyToCraft > 0) {
      label.text = numOfItemsReadyToCraft.ToString();
      Show();
    } else {
      Hide();
    }
  }
}
