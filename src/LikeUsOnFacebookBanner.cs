/*
 * Banner offering gems for liking a page. The click opens the configured URL, and when the app is
 * paused right after, the gems are granted, the like is recorded, the reward animation plays and
 * the store refreshes.
 */
using UnityEngine;
using ExtensionMethods;
using UnityEngine.UI;

public class LikeUsOnFacebookBanner : MonoBehaviour {
	public Text buttonLabel;

	private bool didBackgroundFromBannerClick;

	void Start() {
		buttonLabel.text = gemsToAward.ToString();
	}

	private int gemsToAward { get { return GameConstants.Instance.GetInt("facebookLikeGems", 10); } }

	public void OnButtonClick() {
		didBackgroundFromBannerClick = true;
		Application.OpenURL(GameConstants.Instance.GetString("facebookLikeUrl", "https://www.facebook.com/examplegamepage/"));
	}

	void OnApplicationPause(bool isPaused) {
		if (isPaused && didBackgroundFromBannerClick) {
			GameDataManager.Instance.Data.IncrementGems(gemsToAward, true);
			GameDataManager.Instance.Data.HasLikedOnFb = true;
			GemsPurchasedAnimation.ShowAnimation(gemsToAward);
			StorePanel.Instance.Refresh();
		}
		// Cleared on every pause and resume, so one click awards once.
		didBackgroundFromBannerClick = false;
	}
}
