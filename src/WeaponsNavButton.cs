/*
 * Weapons nav button that reacts when a collected item lands on it: it shows a floating power
 * message, plays its hit animation and, 0.1 s later, sets a child CanvasGroup's alpha to 0.001.
 */
using UnityEngine;
using Core.Model;

public class WeaponsNavButton : NavButton {

  #region Singleton

  public static WeaponsNavButton Instance { get; protected set; }

  void Awake() {
    Instance = this;
  }

  #endregion

  public void AnimateItemCollect(ItemConfig item) {


    WeaponCollectMessage.Show(item.power, transform.position);


    GetComponent<Animation>().Play("WeaponNavButtonHit");

    CoroutineManager.DoLater(() => {
      GetComponentInChildren<CanvasGroup>().alpha = 0.001f;
    }, 0.1f);
  }
}
