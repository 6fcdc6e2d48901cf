/*
 * Puts the gem reward on a button that opens a follow page, then awards those gems, marks the
 * follow done, plays the gem animation and refreshes the store when the app is paused after that
 * click.
 */
using UnityEngine;
using UnityEngine.UI;

public class FollowUsOnTwitterBanner : MonoBehaviour {
	public Text buttonLabel;

	private bool didBackgroundFromBannerClick;

	void Start() {
		buttonLabel.text = gemsToAward.ToString();
	}

	private int gemsToAward { get { return GameConstants.Instance.GetInt("twitterFollowGems", 10); } }

	public void OnButtonClick() {
		didBackgroundFromBannerClick = true;
		Application.OpenURL(GameConstants.Instance.GetString("twitterFollowUrl", "https://twitter.com/examplegame"));
	}

	/// <summary>
	/// The flag is cleared on every call, so only a pause that directly follows a click awards the
	/// gems, once per click.
	/// </summary>
	void OnApplicationPause(bool isPaused) {
		if (isPaused && didBackgroundFromBannerClick) {
			GameDataManager.Instance.Data.IncrementGems(gemsToAward, true);
			GameDataManager.Instance.Data.HasFollowedOnTwitter = true;
			GemsPurchasedAnimation.ShowAnimation(gemsToAward);
			StorePanel.Instance.Refresh();
		}
		didBackgroundFromBannerClick = false;
	}
}
