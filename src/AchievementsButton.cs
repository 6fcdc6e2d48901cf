/*
 * Each frame shows a badge with the unclaimed achievement count when it is above zero and hides it
 * at zero; the button action opens the achievements dialog.
 */
using UnityEngine;
using UnityEngine.UI;

using Core.Model;

public class AchievementsButton : MonoBehaviour {

	// UI
	public Text badgeLabel;
	public GameObject badgeRoot;

	// DATA
	private int _achievementsCountLastUpdate = -1;

	void Update() {
		int unclaimedCount = AchievementManager.Instance.UnclaimedAchievementsCount;
		if (unclaimedCount > 0) {
			if (!badgeRoot.activeInHierarchy) {
				badgeRoot.SetActive(true);
			}

			if (unclaimedCount != _achievementsCountLastUpdate) {
				badgeLabel.text = unclaimedCount.ToString();
			}
		} else if (badgeRoot.activeInHierarchy) {
			badgeRoot.SetActive(false);
		}
	}

	public void ShowAchievementsDialog() {
		DialogManager.Instance.Show(DialogManager.Dialogs.AchievementsDialog);
	}
}
