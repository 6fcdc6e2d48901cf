/*
 * Weapons panel that refreshes its inventory list when shown and passes player strength to a
 * spinning label while active. Awake registers the singleton and points the canvas at the UI
 * camera.
 */
using UnityEngine;
using UnityEngine.UI;
using Core.Model;
using Core.Event;
using ConfigModule.Model;

public class WeaponsPanel : MonoBehaviour {

  public SpinValueLabel playerStrengthLabel;


  #region Singleton

  public static WeaponsPanel Instance { get; protected set; }

  void Awake() {
    Instance = this;
    GetComponent<Canvas>().worldCamera = TaggedObjects.UICamera;
  }

  #endregion

  #region Actions

  void scrollToTop() {
    GetComponentInChildren<ScrollRect>().normalizedPosition = new Vector2(0, 1);
  }

  #endregion

  bool hasBeenShown;
  void OnPanelShow() {
    // Scrolls to the top only on the first show; later shows keep the scroll position.
    if (!hasBeenShown) {
      scrollToTop();
    }
    hasBeenShown = true;
    RefreshInventory(force:true);
  }

  public void RefreshInventory(bool force = false) {
    // Without force the refresh is skipped while the panel is inactive. OnPanelShow forces it, so
    // a hidden panel catches up when opened.
    if (force || PanelManager.Instance.IsPanelActive("WeaponsPanel")) {
      GetComponentInChildren<WeaponInventoryList>().Refresh();
    }
  }

  #region Lifecycle

  /// <summary>
  /// Starting at -1 makes the first active frame set the label; after that, TargetValue is written
  /// only when the strength changes.
  /// </summary>
  double strengthWhenLabelLastUpdated = -1;
  void Update() {
    if (!PanelManager.Instance.IsPanelActive("WeaponsPanel")) { return; }

    double heroStrength = FightDataManager.Instance.PlayerStrength;

    if (heroStrength != strengthWhenLabelLastUpdated) {
      playerStrengthLabel.TargetValue = heroStrength;
      strengthWhenLabelLastUpdated = heroStrength;
    }
  }

  #endregion
}
