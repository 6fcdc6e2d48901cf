using UnityEngine;
using UnityEngine.UI;
using Core.Model;

/// <summary>
/// Offers some minutes of income for watching a rewarded video, raised by the CashFromAds skill.
/// </summary>
public class WatchAdForCashDialog : Dialog {

	public UIContentToggle toggle;
	public Text cashRewardLabel;

	bool isWatchingAd = false;

	/// <summary>
	/// Fixed when the dialog is shown, so the reward paid is the one the label offered.
	/// </summary>
	double cashReward;

	public static bool IsAvailable {
		get {
			return RallafenAdManager.Instance.HasRewardedVideoAd;
		}
	}

	public static WatchAdForCashDialog Show() {
		WatchAdForCashDialog dialog = (WatchAdForCashDialog)DialogManager.Instance.Show(DialogManager.Dialogs.WatchAdForCash);
		dialog.cashReward = CurrentCashReward;
		dialog.cashRewardLabel.text = "$" + NumberFormat.LetterSuffix(dialog.cashReward, 2).Trim();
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

		GameDataManager.Instance.Data.IncrementCash(cashReward);
		GameDataManager.Instance.Data.TotalAdsViewed++;

		PlayerTrackingManager.Instance.LogEvent("AdViewed", new System.Collections.Generic.Dictionary<string, object> {
			{ "AdViewSource", "Cash" }
		});

		AudioHelper.Play("cash_collected");
		CashPurchaseAnimation.Play(cashReward);
		Hide();
	}

	void OnDestroy() {
		RallafenAdManager.Instance.CancelShowRewardedVideo();
	}

	/// <summary>
	/// watchAdForCashIncomeMinutes (default 10) minutes of profit times (1 + skill bonus). With no
	/// profit yet the random-drop floor is paid instead.
	/// </summary>
	static double CurrentCashReward {
		get {
			double cash = GameConstants.Instance.GetFloat("watchAdForCashIncomeMinutes", 10) * IdleIncomeManager.Instance.ProfitPerMinute;
			cash *= 1 + SkillFactory.BySkillType(SkillTypes.CashFromAds).CurrentValueIncrease;
			if (cash <= 0) {
				cash = GameConstants.Instance.GetFloat("minimumCashDropFromRandom", 1000f);
			}
			return cash;
		}
	}

	public override bool ClickOutsideCloses {
		get {
			return !isWatchingAd;
		}
	}
}
