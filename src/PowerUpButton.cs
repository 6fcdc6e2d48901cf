using UnityEngine;
using UnityEngine.UI;
using Core.Model;

/// <summary>
/// Slides in while its power-up is held or running and out otherwise. Shows the quantity and,
/// while running, the time or boosted shots left. Its click activates the power-up.
/// </summary>
public class PowerUpButton : MonoBehaviour {

	public PowerUpType powerUpType;
	public Image icon;
	public Text quantityLabel;
	public Text remainingLabel;

	public Vector3 hiddenOffset = new Vector3(-200, 0, 0);
	public float slideTime = 0.25f;

	/// <summary>
	/// True once the button has finished sliding in and stays shown.
	/// </summary>
	public bool isInPosition { get; private set; }

	private Vector3 shownPosition;
	private float slideT;

	PowerUp powerUp { get { return PowerUpFactory.ByType(powerUpType); } }

	void Start() {
		shownPosition = transform.localPosition;
		transform.localPosition = shownPosition + hiddenOffset;
		icon.sprite = powerUp.Icon;
	}

	void Update() {
		PowerUp up = powerUp;
		bool visible = up.data.quantity > 0 || up.IsActivated;

		slideT = Mathf.Clamp(slideT + (visible ? Time.deltaTime : -Time.deltaTime), 0, slideTime);
		transform.localPosition = Vector3.Lerp(shownPosition + hiddenOffset, shownPosition, slideT / slideTime);
		isInPosition = visible && slideT >= slideTime;

		quantityLabel.text = up.data.quantity.ToString();
		if (!up.IsActivated) {
			remainingLabel.text = "";
		} else if (up.data.powerUpType == PowerUpType.AmmoBooster) {
			remainingLabel.text = up.data.boostedAmmoCount.ToString();
		} else {
			remainingLabel.text = TimeHelper.IntervalToDigital(up.ActivatedTimeRemaining);
		}
	}

	public void OnClick() {
		ActivatePowerupResult result = powerUp.Activate();
		if (result.success) {
			TopMessageManager.ShowMessage(result.message);
		}
	}

	public void OnInfoClick() {
		BoostInfoPanel.Show(powerUp);
	}
}
