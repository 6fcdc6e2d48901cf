/*
 * Flies a collected item's icon along an arc from where it was picked up to the weapons nav
 * button. On arrival it hands off to WeaponsNavButton.AnimateItemCollect and destroys itself.
 * ShowForItem instantiates the prefab and sets target, speed, item and sprite; Start records the
 * start point and curve lengths. Update waits out delayTime, then advances a curve time each
 * frame. X follows one curve for the whole flight, while Y rises to the arc top with one curve and
 * falls to the target with another.
 */
using System;
using Core.Model;
using UnityEngine;
using UnityEngine.UI;
using ExtensionMethods;

public class WeaponCollectAnimation : MonoBehaviour {

  /// <summary>
  /// Incremented in Start and decremented when a flight ends, so it counts instances currently in
  /// flight.
  /// </summary>
  public static int NumberOfAnimationsPlaying { get; protected set; }

  public ItemConfig item;
  public Image itemImage;

  public AnimationCurve moveToInventoryScaleCurve;
  public float delayTime;
  public AnimationCurve moveToTopOfArcYCurve;
  public AnimationCurve moveToInventoryCurveY;
  public AnimationCurve moveToInventoryCurveX;
  float moveToTopOfArcYCurveAnimLength;
  float moveToAnimLength;
  float moveToAnimT = 0f;
  public float arcHeight = 250f;
  float animSpeed;

  float topOfArcYPos;
  double startTime;
  Vector3 moveStartPos;
  Vector3 moveToTargetPos;

  public event Action onAnimationFinished;

  void Start() {

    NumberOfAnimationsPlaying++;
    startTime = TimeHelper.Now;
    moveStartPos = transform.position;
    // The arc top is a fixed height above the start, so Y goes from the start to the top, then
    // from the top to the target.
    topOfArcYPos = moveStartPos.y + arcHeight;
    moveToTopOfArcYCurveAnimLength = moveToTopOfArcYCurve.TimeAtLastFrame();

    // The flight ends only after the longest of the X, Y and scale curves, so none of them is cut
    // short.
    moveToAnimLength = Mathf.Max(moveToInventoryCurveX.TimeAtLastFrame(), moveToInventoryScaleCurve.TimeAtLastFrame(),moveToInventoryCurveY.TimeAtLastFrame());
  }

  void Update() {

    // The delay is measured from Start on TimeHelper.Now, but after it the curve time advances by
    // Time.deltaTime scaled by animSpeed.
    if (TimeHelper.Now < startTime + delayTime) {
      return;
    }

    // Snaps exactly to the target, since the last evaluated frame can stop short of it.
    if (moveToAnimT > moveToAnimLength) {
       transform.position = moveToTargetPos;
 
      NumberOfAnimationsPlaying--;
      if (onAnimationFinished != null) { onAnimationFinished(); }
      WeaponsNavButton.Instance.AnimateItemCollect(item);

      Destroy(gameObject);
    } else {
      var moveX = moveToInventoryCurveX.Evaluate(moveToAnimT);
      float newX = Mathf.Lerp(moveStartPos.x, moveToTargetPos.x, moveX);
      float newY;

      float moveY = 0;
      // The rise curve's own length decides the switch. All curves share one time, so the fall
      // curve is read from that switch time onward, not from 0: with a rise length of 0.4, the
      // fall curve is read from 0.4 to the end.
      if (moveToAnimT <= moveToTopOfArcYCurveAnimLength) {
        moveY = moveToTopOfArcYCurve.Evaluate(moveToAnimT);
        newY = Mathf.Lerp(moveStartPos.y, topOfArcYPos, moveY);
      } else {
        moveY = moveToInventoryCurveY.Evaluate(moveToAnimT);
        newY = Mathf.Lerp(topOfArcYPos, moveToTargetPos.y, moveY);
      }

      transform.position = new Vector3(newX,newY,transform.position.z);

      float scale = moveToInventoryScaleCurve.Evaluate(moveToAnimT);
      transform.localScale = new Vector3(scale,scale,scale);

    }

    // Runs on every frame after the delay, including the finishing one.
    moveToAnimT += Time.deltaTime * animSpeed;
  }

  // Statics

  public static WeaponCollectAnimation ShowForItem(string itemId, Vector3 position, float speed = 1f) {
    Vector3 targetPosition = NavButtons.Instance.weaponsButton.transform.position;
    return ShowForItem(itemId, position, targetPosition, speed);
  }

  public static WeaponCollectAnimation ShowForItem(string itemId, Vector3 position, Vector3 targetPosition, float speed = 1f) {
    var itemConfig = ItemConfigFactory.ById(itemId);

    var prefab = PrefabReference.GetReference<WeaponCollectAnimation>("UI/WeaponCollect");
    var animationClone = PrefabHelper.AddChild<WeaponCollectAnimation>(prefab, TaggedObjects.WeaponCollectRoot);
    // Starts almost invisible; the first animated frame sets the scale from the scale curve.
    animationClone.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
    animationClone.transform.position = position;
    animationClone.transform.SetAsLastSibling();

    // Set right after instantiation so that Start and Update can read them; the target and speed
    // have no other source.
    animationClone.moveToTargetPos = targetPosition;
    animationClone.animSpeed = speed;
    animationClone.item = itemConfig;
    animationClone.itemImage.sprite = ResourceDataManager.LoadSprite(itemConfig.imageName);

    return animationClone;
  }
}
