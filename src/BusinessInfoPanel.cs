/*
 * Dialog that shows one business's name, icon, level, earnings per collection, collection interval
 * and progress toward the next level bonus. Show gets the dialog from DialogManager and assigns
 * the business, and Start then fills the labels through Refresh. Start runs only once per
 * component, so Refresh must be called again if business changes later.
 */
using UnityEngine;
using UnityEngine.UI;
using Core.Model;
using Core.Unity.UI;

public class BusinessInfoPanel : Dialog {
	public Business business;

	public Text titleLabel;
	public Image businessIcon;
	public Text levelLabel;
	public Text earnsDescriptionLabel;
	public Text collectDescriptionLabel;
	public Text nextBonusLabel;
	public ProgressBarSlider progressToNextBonusSlider;
	public Text bonusProgressLabel;
	public Text nextBonusDescriptionLabel;

	/// <summary>
	/// Rich-text formats in which {0} receives the upgrade level or the formatted revenue.
	/// </summary>
	public string levelFormatString = "Level <color=#008FF5FF>{0}</color>";
	public string earnsFormatString = "<color=#00FF16FF>${0} / collect</color>";

	// Use this for initialization
	public void Start () {
		Refresh();
	}
	
	public void Refresh() {
		titleLabel.text = business.config.name;
		levelLabel.text = string.Format(levelFormatString, business.upgradeLevel);
		earnsDescriptionLabel.text = string.Format(earnsFormatString, business.revenueFormatted);

		// Automated businesses collect on their own, while others only become ready to collect;
		// both use the same interval.
		if (business.isCollectionAutomated) {
			collectDescriptionLabel.text = "Automatically collects every\n" + TimeHelper.IntervalToShortestString2(business.duration);
		} else {
			collectDescriptionLabel.text = "Ready to collect every\n" + TimeHelper.IntervalToShortestString2(business.duration);
		}

		businessIcon.sprite = business.SpriteIcon;

		int nextLevel = LevelBasedBusinessUpgrade.GetNextUpgradeLevel(business.upgradeLevel);
		nextBonusLabel.text = "Next bonus at level " + NumberFormat.LetterSuffix(nextLevel, 2);
		// Float division gives the fraction toward the next bonus level: level 30 with the next
		// bonus at 50 gives 0.6, where integer division would give 0.
		progressToNextBonusSlider.value = (float)business.upgradeLevel / nextLevel;
		bonusProgressLabel.text = "Lvl " + NumberFormat.LetterSuffix(nextLevel, 2);
		nextBonusDescriptionLabel.text = LevelBasedBusinessUpgrade.GetDescriptionIfNewUpgrade(nextLevel, true);
	}

	public static BusinessInfoPanel Show(Business b) {
		var instance = DialogManager.Instance.Show(DialogManager.Dialogs.BusinessInfo) as BusinessInfoPanel;
		instance.business = b;
		return instance;
	}

	public void CloseDialog() {
		DialogManager.Instance.Hide();
	}
}
