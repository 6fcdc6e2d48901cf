/*
 * Show opens the dialog through DialogManager, keeps the income and ammo figures, fills in the
 * labels with the time away, and starts on the toggle's "Prompt" view. Clicking watch switches to
 * "Loading", sets isWatchingAd so a click outside no longer closes the dialog, and requests a
 * rewarded video. On success the callback records the view time, which starts the cooldown, then
 * credits cash, the income totals and ammo, logs the view and hides. On failure it shows
 * "VideoNotFound" and stays open.
 */
using System;
using UnityEngine.UI;

/// <summary>
/// Offered on return instead of the idle income popup: a rewarded video pays the income earned
/// while away (already credited) a second time, and the ammo with it. Limited by a cooldown
/// stored in Persistence.
/// </summary>
public class WatchAdFor2xIdleDialog : Dialog {

	public UIContentToggle toggle;
	public Text idleIncomeLabel;
	public Text ammoIncomeLabel;
	public Text timeAwayLabel;

	bool isWatchingAd = false;
	double idleIncome;
	int ammoIncome;

	static double timeOfLastView {
		get {
			return Persistence.GetDouble("timeLast2xIdleAdView", 0);
		}
		set {
			Persistence.SetDouble("timeLast2xIdleAdView", value);
		}
	}

	public static double secondsUntilAvailable {
		get {
			double cooldown = GameConstants.Instance.GetDouble("watchAdFor2xIdleTimeBetweenOffers", 7200);
			// With a 7200-second cooldown and the last view 5000 seconds ago, this gives 2200.
			// Math.Max keeps it at 0 once the cooldown has passed.
			return Math.Max(0, cooldown - (TimeHelper.Now - timeOfLastView));
		}
	}

	public static bool IsAvailable(double timeSinceSeen) {
		if (!TutorialManager.Instance.IsTutorialOver) { return false; }
		if (!RallafenAdManager.Instance.HasRewardedVideoAd) { return false; }
		// Being away for less than watchAdFor2xIdleMinTimeAway (600 if the key is missing) rules
		// the offer out, even when the cooldown is over.
		if (timeSinceSeen < GameConstants.Instance.GetDouble("watchAdFor2xIdleMinTimeAway", 600)) { return false; }
		return secondsUntilAvailable <= 0;
	}

	public static WatchAdFor2xIdleDialog Show(double idleIncome, int ammoIncome, double timeSinceSeen) {
		WatchAdFor2xIdleDialog dialog = (WatchAdFor2xIdleDialog)DialogManager.Instance.Show(DialogManager.Dialogs.WatchAdFor2xIdle);
		dialog.idleIncome = idleIncome;
		dialog.ammoIncome = ammoIncome;
		dialog.idleIncomeLabel.text = "$" + NumberFormat.LetterSuffix(idleIncome, 2).Trim();
		dialog.ammoIncomeLabel.text = ammoIncome.ToString();
		dialog.timeAwayLabel.text = TimeHelper.IntervalToCompactString2(timeSinceSeen, TimeIntervalType.Minute);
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

		// Recorded only on success, so a failed or missing video does not start the cooldown.
		timeOfLastView = TimeHelper.Now;

		var data = GameDataManager.Instance.Data;
		data.IncrementCash(idleIncome);
		// The income counts toward the cycle and session totals as well as cash, just as earned
		// income would.
		data.BusinessIncomeThisCycle += idleIncome;
		data.BusinessIncomeThisSession += idleIncome;
		// Ammo is added only when positive, so a zero or negative figure leaves stamina alone.
		if (ammoIncome > 0) {
			data.FightSaveData.IncrementStamina(ammoIncome);
		}
		data.TotalAdsViewed++;

		PlayerTrackingManager.Instance.LogEvent("AdViewed", new System.Collections.Generic.Dictionary<string, object> {
			{ "AdViewSource", "2xIdle" }
		});

		AudioHelper.Play("cash_collected");
		CashPurchaseAnimation.Play(idleIncome);
		Hide();
	}

	void OnDestroy() {
		RallafenAdManager.Instance.CancelShowRewardedVideo();
	}

	public override bool ClickOutsideCloses {
		get {
			return !isWatchingAd;
		}
	}
}
