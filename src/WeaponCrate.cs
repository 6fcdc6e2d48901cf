using UnityEngine;
using UnityEngine.UI;
using System;
using Core.Model;
using UnityEngine.EventSystems;

/// <summary>
/// A tappable crate holding one item id. Collecting it adds one of that item to the inventory and
/// removes the crate.
/// </summary>
public class WeaponCrate : MonoBehaviour,
  IPointerDownHandler, IPointerEnterHandler
{
  bool hasCollided = false;

  #region Drop Properties

  public string droppedItemId = string.Empty;

  #endregion

  public static WeaponCrate Drop(string weaponId) {
    WeaponCrate crate = PrefabReference.GetInstance<WeaponCrate>("UI/WeaponCrate", TaggedObjects.DropCrateRoot.transform);
    crate.droppedItemId = weaponId;

    // Random local X in -350..250 at a fixed Y of -5.
    float xPos = UnityEngine.Random.Range(-350f, 250f);
    crate.GetComponent<RectTransform>().localPosition = new Vector3(xPos , -5, 0);
    return crate;
  }

  #region Lifecycle

  public void Start() {

    AudioHelper.Play("crate_dropped");

    Poof();
  }

  #endregion

  public void Collect() {

    WeaponCollectAnimation.ShowForItem(droppedItemId, transform.position,0.5f);

    AudioHelper.Play("open_crate");
    DropManager.Instance.MarkCrateAsCollected(this);
    Item craftedItem = ItemFactory.ById(droppedItemId);
    craftedItem.AddToInventory(1, true);

    WeaponsPanel.Instance.RefreshInventory(); //weapon inventory list subscribes to inventory changed but crafted item needs to be refreshed too so icons are grayscaled and can't be clicked until player has enough
    // The caught-crates total counts only crates that have had no 2D collision.
    if (!hasCollided) {
      GameDataManager.Instance.Data.CaughtCratesTotalCount++;
    }

    Poof();

    // Inactive at once, so the pointer-down of the tap whose pointer-enter collected it finds nothing.
    gameObject.SetActive(false);
    Destroy(gameObject);

  }

  void Poof() {
    var rT = GetComponent<RectTransform>();
    PoofAnimation.Create(rT.position);
  }

  public void OnPointerDown(PointerEventData ped) {
    // Touch devices need exactly one finger, and other devices need the left mouse button held.
    bool shouldCollect = Input.touchSupported ? Input.touchCount == 1 : Input.GetMouseButton(0);
    if (shouldCollect) {
      // A tap is ignored while firing. Dragging over the crate (OnPointerEnter) collects
      // regardless.
      if (!TouchFiringManager.Instance.isFiring) {
        Collect();
      }
    }
  }

  public void OnPointerEnter(PointerEventData ped) {
    bool shouldCollect = Input.touchSupported ? Input.touchCount == 1 : Input.GetMouseButton(0);
    if (shouldCollect) {
      Collect();
    }
  }

  void OnCollisionEnter2D(Collision2D coll) {
    hasCollided = true;
  }

}
