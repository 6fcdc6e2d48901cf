using UnityEngine;

/// <summary>
/// Links to the offer wall configured as offerWallUrl. With none configured the banner hides,
/// and the store layout skips it.
/// </summary>
public class OfferWallBanner : MonoBehaviour {

	private string offerWallUrl { get { return GameConstants.Instance.GetString("offerWallUrl", ""); } }

	void Awake() {
		gameObject.SetActive(!string.IsNullOrEmpty(offerWallUrl));
	}

	public void OnButtonClick() {
		AudioHelper.Play("ui_click");
		Application.OpenURL(offerWallUrl);
	}
}
