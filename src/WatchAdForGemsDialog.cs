/*
 * Dialog that offers gems for watching a rewarded video. Show opens it through DialogManager and
 * writes the reward into the label templates. The watch button starts the video, and the callback
 * either shows an error state or grants the reward, logs the view, stores the view time and
 * closes. IsAvailable uses that stored time to space offers apart. The dialog cannot be closed by
 * clicking outside while a video is running.
 */
using UnityEngine.UI;
using Core.Model;

public class WatchAdForGemsDialog : Dialog {

  #region Components

  public UIContentToggle toggle;

  #endregion

  #region Vars

  /// <summary>
  /// True from the button press until the ad callback runs; ClickOutsideCloses reads it.
  /// </summary>
  bool isWatchingAd = false; 

  #endregion

  #region Labels

  public Text promptDescriptionLabel;

  #region Title

  public Text titleLabel;

  #endregion

  #endregion

  #region Callbacks

  public void OnWatchAdButtonClicked() {
    toggle.Show("Loading");
    isWatchingAd = true;
    RallafenAdManager.Instance.ShowRewardedVideo(DidWatchAdCallback);
  }

  void DidWatchAdCallback(bool success) {
    isWatchingAd = false;
    if (!success) {
      toggle.Show("VideoNotFound");
      return;
    }

    // Stored only after a successful view, so a failed or missing video does not restart the
    // IsAvailable cooldown.
    timeOfLastView = TimeHelper.Now;

    PlayerTrackingManager.Instance.LogEvent("AdViewed", new System.Collections.Generic.Dictionary<string, object> { 
      { "AdViewSource", "Gems" }
    });

    AudioHelper.Play("gem_collect");
    // The second argument is capped at 35: a reward of 50 passes 50 and 35.
    GemsPurchasedAnimation.ShowAnimation(gemReward, UnityEngine.Mathf.Min(gemReward,35));
    GameDataManager.Instance.Data.IncrementGems(gemReward, areFree: true);
    GameDataManager.Instance.Data.TotalAdsViewed++;
    Hide();
  }

  #endregion

  #region Actions

  #region Data

  static double timeOfLastView {
    get {
      return Persistence.GetDouble("timeLastAdForGemsView", 0);
    }
    set {
      Persistence.SetDouble("timeLastAdForGemsView", value);
    }
  }

  #endregion

  #region Calculations

  static double timeSinceLastView {
    get {
      return TimeHelper.Now - timeOfLastView; 
    }
  }

  #endregion

  public static bool IsAvailable {
    get {
      if (GameCycleManager.Instance.CycleNumber < 1) { return false; }
      if (!RallafenAdManager.Instance.HasRewardedVideoAd) { return false; }
      // The default gap is 120 when the constant is unset. With no stored view the saved time is
      // 0, so the elapsed time equals TimeHelper.Now.
      if (timeSinceLastView < GameConstants.Instance.GetDouble("watchAdForGemsTimeBetweenOffers", 120)) { return false; }

      return true;
    }
  }

  public static WatchAdForGemsDialog Show() {
    WatchAdForGemsDialog dialog = (WatchAdForGemsDialog)DialogManager.Instance.Show(DialogManager.Dialogs.WatchAdForGems);
    // Each label's own text serves as the format template, so a {0} placeholder becomes the
    // reward.
    dialog.promptDescriptionLabel.text = string.Format(dialog.promptDescriptionLabel.text, dialog.gemReward);
    dialog.titleLabel.text = string.Format(dialog.titleLabel.text, dialog.gemReward);
    dialog.toggle.Show("Prompt");
    return dialog;
  }


  #endregion

  #region Lifecycle

  void OnDestroy() {
    RallafenAdManager.Instance.CancelShowRewardedVideo();
  }

  #endregion

  #region Properties

  /// <summary>
  /// Recomputed on every read as the per-view constant (default 5) plus the GemsFromAds skill
  /// bonus, e.g. 5 + 2 = 7. The labels, the animation and the granted gems each read it separately.
  /// </summary>
  int gemReward {
    get {
      int reward = GameConstants.Instance.GetInt("gemRewardPerAdView", 5);

      var gemsFromAdsSkill = SkillFactory.BySkillType(SkillTypes.GemsFromAds);

      int gemBonus = gemsFromAdsSkill.CurrentValueIncreaseInt;
      reward += gemBonus;

      return reward;
    }
  }

  public override bool ClickOutsideCloses {
    get {
      return !isWatchingAd;
    }
  }

  #endregion
}
