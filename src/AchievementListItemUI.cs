/*
 * Shows one achievement's title, icon, gem reward, level, description and progress in a list row.
 * On collect it spawns gem animations, claims the achievement and has the parent list redraw.
 */
using UnityEngine;
using UnityEngine.UI;
using Core.Model;

public class AchievementListItemUI : MonoBehaviour {

	public Achievement achievement;

	// UI
	public Text				titleLabel;
	public Text				descriptionLabel;
	public Image			iconImage;
	public Button 			collectButton;
	public Text 			achievementLevelLabel;
	public Text  			gemRewardLabel;
	public Image 			progressBar;
	public AchievementGemAnimation achievementGemPrefab;
	public Color			buttonColorWhenActive;
	public Color			buttonColorInactive;

	public void Refresh() {
		titleLabel.text = achievement.achievementConfig.title;
		iconImage.sprite = achievement.IconSprite;
		gemRewardLabel.text = "+" + achievement.achievementConfig.gemReward;
		achievementLevelLabel.text = "Level " + achievement.saveData.collectedLevel;
		descriptionLabel.text = achievement.description;

		// Only an unclaimed achievement gets a usable, highlighted collect button; otherwise the
		// button is disabled and tinted inactive.
		if (achievement.IsUnclaimed) {
			collectButton.interactable = true;
			collectButton.GetComponent<Image>().color = buttonColorWhenActive;
		} else {
			collectButton.interactable = false;
			collectButton.GetComponent<Image>().color = buttonColorInactive;
		}

		progressBar.fillAmount = achievement.progress;
	}

	// Button Actions
	public void OnCollectClick() {
		// Spawns one gem animation per reward gem, parented to the dialog manager's transform and
		// placed at the button, so a reward of 5 spawns 5.
		for (int i = 0; i < achievement.achievementConfig.gemReward; i++) {
			AchievementGemAnimation gem_obj = PrefabHelper.AddChild<AchievementGemAnimation>(achievementGemPrefab, DialogManager.Instance.transform);
			gem_obj.transform.position = collectButton.transform.position;
		}

		AudioHelper.Play("cash_collected");
		achievement.Claim();

		// Refreshing the parent list re-sorts it, so the claimed row moves below the unclaimed
		// ones.
		GetComponentInParent<AchievementsList>().Refresh();
	}
}
