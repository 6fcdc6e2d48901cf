/*
 * State-machine animation for a crafted item. Its icon scales up in place, then slides and scales
 * toward the crafted-item icon of an inventory row, and on arrival it fires onAnimationFinished
 * and destroys itself. AnimateFor instantiates the prefab under the row, places it at the source
 * icon plus the prefab offset, sets speed, item and row, and then loads the sprite. Awake sets up
 * the AnimStates machine and enters Appear. Appear and MoveToTargetPos each advance a curve time
 * by deltaTime times animSpeed and change state once it passes the curve's last key.
 */
using UnityEngine;
using UnityEngine.UI;
using MonsterLove.StateMachine;
using System;
using ExtensionMethods;

public class WeaponCraftAnimation : StateBehaviour {

  public enum AnimStates {
    Appear,
    MoveToTargetPos,
    InPosition,
  }
  /// <summary>
  /// Awake sets it to 0; Appear_Enter increments it and InPosition_Enter decrements it.
  /// </summary>
  public static int NumberOfAnimationsPlaying { get; protected set; }

  public Image itemImage;
  public ItemInventoryRow inventorRow;
  public ItemListItem itemUi;

  public Vector3 positionOffset;
  public AnimationCurve appearScaleCove;
  public AnimationCurve moveToCashInPositionCurve;
  public AnimationCurve moveToCashInScaleCurve;
  float scalingUpAnimT = 0f;
  float scalingUpAnimLength;
  /// <summary>
  /// Stays -1 until MoveToTargetPos_Enter derives the real length from the longer of the two move
  /// curves.
  /// </summary>
  float moveToAnimLength = -1f;
  float moveToAnimT = 0f;
  float animSpeed;

  public event Action onAnimationFinished;

  void Awake() {
    NumberOfAnimationsPlaying = 0;
    Initialize<AnimStates>();
    ChangeState(AnimStates.Appear);
  }

  public void Refresh() {
    itemImage.sprite = ResourceDataManager.LoadSprite(itemUi.item.config.imageName);
  }


  void Appear_Enter() {
    NumberOfAnimationsPlaying++;
    scalingUpAnimLength = appearScaleCove.TimeAtLastFrame();
    scalingUpAnimT = 0f;
  }

  void Appear_Update() {
    // Snaps to full scale before switching, since the last evaluated frame can stop short of it.
    if (scalingUpAnimT > scalingUpAnimLength) {
      transform.localScale = new Vector3(1f, 1f, 1f);
      ChangeState(AnimStates.MoveToTargetPos);
    } else {
      var scaleT = appearScaleCove.Evaluate(scalingUpAnimT);
      transform.localScale = new Vector3(scaleT, scaleT, scaleT);
    }
    scalingUpAnimT += Time.deltaTime * animSpeed;
  }

  /// <summary>
  /// Read every frame, so the target follows the row's crafted icon if that icon moves.
  /// </summary>
  Vector3 moveToTargetPos {
    get {
      return inventorRow.craftedItemUi.icon.transform.position + positionOffset;
    }
  }
  void MoveToTargetPos_Enter() {
    moveToAnimLength = Mathf.Max(moveToCashInPositionCurve.TimeAtLastFrame(), moveToCashInScaleCurve.TimeAtLastFrame());
  }

  void MoveToTargetPos_Update() {
    if (moveToAnimT > moveToAnimLength) {
      transform.position = moveToTargetPos;
      ChangeState(AnimStates.InPosition);
    } else {
      var moveT = moveToCashInPositionCurve.Evaluate(moveToAnimT);
      // Lerps from the current position, not from a fixed start, so each frame covers the curve
      // value's fraction of the remaining distance; two frames at 0.5 leave a quarter. Z is then
      // forced to 0.
      transform.position = Vector3.Lerp(transform.position, moveToTargetPos, moveT);
      transform.position = new Vector3(transform.position.x, transform.position.y, 0);
      var scaleT = moveToCashInScaleCurve.Evaluate(moveToAnimT);
      transform.localScale = new Vector3(scaleT, scaleT, scaleT);
    }
    moveToAnimT += Time.deltaTime * animSpeed;
  }

  void InPosition_Enter() {
    NumberOfAnimationsPlaying--;
    if (onAnimationFinished != null) { onAnimationFinished(); }

    // Destroyed at once instead of at the end of the frame.
    DestroyImmediate(gameObject);
  }

  public static WeaponCraftAnimation AnimateFor(ItemInventoryRow row, ItemListItem _itemUi, float speed = 1f) {
    var prefab = PrefabReference.GetReference<WeaponCraftAnimation>("UI/WeaponCraft");
    var animationClone = PrefabHelper.AddChild<WeaponCraftAnimation>(prefab, row.transform);
    animationClone.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
    // Starts at the source icon, shifted by the same offset that the target position uses.
    animationClone.transform.position = _itemUi.icon.transform.position + prefab.positionOffset;
    animationClone.transform.SetAsLastSibling();

    animationClone.animSpeed = speed;
    animationClone.itemUi = _itemUi;
    animationClone.inventorRow = row;

    // Must follow the itemUi assignment, since Refresh reads the image name from that item's
    // config.
    animationClone.Refresh();

    return animationClone;
  }
}
