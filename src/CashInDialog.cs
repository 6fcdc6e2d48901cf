using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level-up dialog. Shows what the next level brings and how far net worth is from it.
/// Levels up at once when eligible, otherwise offers the missing cash.
/// </summary>
public class CashInDialog : Dialog {

	public Text levelLabel;
	public Text multiplierLabel;
	public Text progressLabel;
	public Text timeLeftLabel;
	public Button levelUpButton;

	void Update() {
		var cycle = GameCycleManager.Instance;
		levelLabel.text = "" + (cycle.CycleNumber + 2);
		multiplierLabel.text = "x" + NumberFormat.LetterSuffix(cycle.ProfitMultiplierIncreaseNextCycle, 2).Trim();
		progressLabel.text = "$" + NumberFormat.LetterSuffix(GameDataManager.Instance.Data.NetWorth, 2).Trim() + " / $" + cycle.CycleNetWorthRequirementFormatted.Trim()
			+ " (" + Mathf.FloorToInt((float)Math.Min(1, cycle.CycleNetWorthProgress) * 100) + "%)";

		// TimeUntilCycleEligible is 0 once eligible and MaxValue while nothing earns income.
		double timeLeft = cycle.TimeUntilCycleEligible;
		timeLeftLabel.text = (timeLeft <= 0 || timeLeft == double.MaxValue) ? "" : TimeHelper.IntervalToCompactString2(timeLeft, TimeIntervalType.Second);
	}

	public void OnLevelUpClicked() {
		if (CashInAnimation.IsPlaying) {
			return;
		}
		if (GameCycleManager.Instance.IsEligibleToCycle) {
			DialogManager.Instance.HideAll();
			GameCycleManager.Instance.DoCycle();
			AudioHelper.Play("cashed_in");
		} else {
			PurchaseCashTooltip.Show(levelUpButton.transform.position);
		}
	}
}
