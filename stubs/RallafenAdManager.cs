// Stand-in for the game's rewarded-video ad wrapper (the ad network can't be had): a video is always available and is reported watched to the end on the next frame; the offer wall only logs that it would open.
using System;
using UnityEngine;

public class RallafenAdManager
{
	public static bool Verbose = false;

	private static RallafenAdManager instance;

	public static RallafenAdManager Instance {
		get {
			if (instance == null) {
				instance = new RallafenAdManager();
			}
			return instance;
		}
	}

	/// <summary>
	/// The callback of the video being shown; null when none is, or when it was cancelled.
	/// </summary>
	private Action<bool> pendingCallback;

	public bool HasRewardedVideoAd {
		get { return true; }
	}

	public void ShowRewardedVideo(Action<bool> didWatch) {
		if (Verbose) Debug.Log("RallafenAdManager: showing a rewarded video");
		pendingCallback = didWatch;
		CoroutineManager.DoNextFrame(() => {
			if (!ReferenceEquals(pendingCallback, didWatch)) {
				return;
			}
			pendingCallback = null;
			didWatch(true);
		});
	}

	public void CancelShowRewardedVideo() {
		pendingCallback = null;
	}

	public void ShowOfferWall() {
		Debug.Log("RallafenAdManager: the offer wall would open");
	}

	/// <summary>
	/// The advertising id: made up once and kept on this machine.
	/// </summary>
	public static string GetAdId() {
		string adId = PlayerPrefs.GetString("RallafenAdManager.adId", string.Empty);
		if (adId == string.Empty) {
			adId = Guid.NewGuid().ToString();
			PlayerPrefs.SetString("RallafenAdManager.adId", adId);
			PlayerPrefs.Save();
		}
		return adId;
	}
}
