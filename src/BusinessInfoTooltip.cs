/*
 * Smaller tooltip form of the business info dialog, without the screen overlay or the dialog's own
 * show animation. Show places it at the given position and runs a scale animation instead. The
 * business must be assigned before Start calls Refresh, as Show does.
 */
using UnityEngine;
using UnityEngine.UI;
using Core.Model;
using Core.Unity.UI;

public class BusinessInfoTooltip : TooltipDialog {
	public Business business;

	public Text titleLabel;
	public Image businessIcon;
	public Text levelLabel;
	public Text earnsDescriptionLabel;
	public ProgressBarSlider progressToNextBonusSlider;
	public Text nextBonusDescriptionLabel;
	
	public string levelFormatString = "Level <color=#008FF5FF>{0}</color>";
	public string earnsFormatString = "<color=#00FF16FF>${0} / collect</color>";

	// Use this for initialization
	public void Start () {
		Refresh();
	}
	
	public override bool UseScreenOverlay {
		get {
			return false;
		}
	}

	public override bool UseShowAnimation {
		get {
			return false;
		}
	}

	public void Refresh() {
		titleLabel.text = business.config.name;
		levelLabel.text = string.Format(levelFormatString, business.upgradeLevel);

		// Tapping businesses earn per tap, and others use the collect format. string.Format fills
		// {0} with the revenue, and the interval argument appears only if the format contains {1}.
		if (business.isTapping) {
			earnsDescriptionLabel.text = business.revenueFormatted + " / tap";
		} else {
			earnsDescriptionLabel.text = string.Format(earnsFormatString, business.revenueFormatted, TimeHelper.IntervalToShortestString2(business.duration));
		}
		businessIcon.sprite = business.SpriteIcon;

		int nextLevel = LevelBasedBusinessUpgrade.GetNextUpgradeLevel(business.upgradeLevel);
		
		// Same fraction as in the full panel: current level over the next bonus level.
		progressToNextBonusSlider.value = (float)business.upgradeLevel / nextLevel;
		nextBonusDescriptionLabel.text = LevelBasedBusinessUpgrade.GetDescriptionIfNewUpgrade(nextLevel, true);
	}

	public static BusinessInfoTooltip Show(Business businessItem, Vector3 position) {
		var instance = DialogManager.Instance.Show(DialogManager.Dialogs.BusinessInfoTooltip) as BusinessInfoTooltip;
		instance.business = businessItem;
		instance.MoveTo(position);
		DialogScaleAnimation.Animate(instance.gameObject);
		return instance;
	}
}
