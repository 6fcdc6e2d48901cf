using UnityEngine;
using UpgradeModule.Model;

/// <summary>
/// The HUD button that starts the profit boost: a rewarded video doubles profit for a while.
/// </summary>
public class WatchAdForProfitUI : MonoBehaviour {

	public void OnClick() {
		WatchAdForProfitManager.Instance.WatchAd(null);
	}
}
