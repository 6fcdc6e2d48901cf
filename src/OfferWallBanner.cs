using UnityEngine;

/// <summary>
/// Opens the ad service's offer wall, where the player earns gems by completing offers.
/// </summary>
public class OfferWallBanner : MonoBehaviour {

	public void OnButtonClick() {
		AudioHelper.Play("ui_click");
		RallafenAdManager.Instance.ShowOfferWall();
	}
}
