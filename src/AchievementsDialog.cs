/*
 * Publishes itself as the static Instance on Awake, which gem animations read for their target,
 * and refreshes its list when shown.
 */
using UnityEngine;

public class AchievementsDialog : Dialog {

	public static AchievementsDialog Instance;

	public Transform achievementGemCollectTarget;

	void Awake() {
		Instance = this;
	}

	void DialogShown () {
		GetComponentInChildren<AchievementsList>().Refresh();
	}

	void DialogHidden () {

	}
}
