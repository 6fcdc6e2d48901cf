/*
 * Show opens the dialog and writes ammoReward into its label. Clicking watch switches to "Loading"
 * and blocks closing by clicking outside until the ad manager calls back. Success adds the reward
 * as stamina, counts and logs the ad, plays the collect animation from the label and hides.
 * Failure shows "VideoNotFound". Unlike the idle dialog, availability has no cooldown.
 */
using UnityEngine;
using UnityEngine.UI;
using Core.Model;

/// <summary>
/// Offers ammo for watching a rewarded video: a share of the max ammo plus the AmmoFromAds skill.
/// </summary>
public class WatchAdForAmmoDialog : Dialog {

	public UIContentToggle toggle;
	public Text ammoRewardLabel;

	bool isWatchingAd = false;

	public static bool IsAvailable {
		get {
			return RallafenAdManager.Instance.HasRewardedVideoAd;
		}
	}

	public static WatchAdForAmmoDialog Show() {
		WatchAdForAmmoDialog dialog = (WatchAdForAmmoDialog)DialogManager.Instance.Show(DialogManager.Dialogs.WatchAdForAmmo);
		dialog.ammoRewardLabel.text = dialog.ammoReward.ToString();
		dialog.toggle.Show("Prompt");
		return dialog;
	}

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

		// ammoReward is recomputed on every read, so it is taken once here and the stamina and
		// animation use the same number.
		int ammo = ammoReward;
		GameDataManager.Instance.Data.FightSaveData.IncrementStamina(ammo);
		GameDataManager.Instance.Data.TotalAdsViewed++;

		PlayerTrackingManager.Instance.LogEvent("AdViewed", new System.Collections.Generic.Dictionary<string, object> {
			{ "AdViewSource", "Ammo" }
		});

		AudioHelper.Play("stamina_collected");
		AmmoCollectAnimation.ShowAnimation(ammoRewardLabel.transform.position, ammo, Mathf.Min(30, ammo));
		Hide();
	}

	void OnDestroy() {
		RallafenAdManager.Instance.CancelShowRewardedVideo();
	}

	int ammoReward {
		get {
			// With staminaAwardPerAdView 0.25 and maxStamina 60, this gives 15 before the
			// AmmoFromAds skill's increase is added. A missing key gives the full max stamina.
			int reward = Mathf.RoundToInt(GameConstants.Instance.GetFloat("staminaAwardPerAdView", 1) * FightDataManager.Instance.maxStamina);
			return reward + SkillFactory.BySkillType(SkillTypes.AmmoFromAds).CurrentValueIncreaseInt;
		}
	}

	public override bool ClickOutsideCloses {
		get {
			return !isWatchingAd;
		}
	}
}
