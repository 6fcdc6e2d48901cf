/*
 * Drives the ammo HUD each frame: a balance label that leaves out ammo still flying in, a recharge
 * countdown and fill bar while below max stamina, and a bump-and-flash effect started by Hit. It
 * publishes itself as the static Instance on Awake so collect animations can reach it.
 */
using UnityEngine;
using UnityEngine.UI;
using ExtensionMethods;

public class AmmoHUD : MonoBehaviour {

	public SpinValueLabel 	balanceLabel;
	public Image			progressBar;
	public GameObject		moreInRoot;
	public Text				moreInLabel;
	public RectTransform 	hitRectT;
	public AnimationCurve	hitYPosCurve;
	public AnimationCurve	hitFlashCurve;
	public Image			hitOverlay;

	private double balanceLastChange = -1;
	private double countdownTimeLastChange = -1;
	private double timeHit;
	private float hitAnimLen;
	private Vector2 balanceLabelPos;
	private Vector2 hitRectTBasePos;
	private Color overlayColor;
	private int ammoCollectingLastFrame;

	static public AmmoHUD Instance { get; protected set; }

	void Awake() {
		Instance = this;
	}

	void Start () {
		balanceLabelPos = balanceLabel.GetComponent<RectTransform>().anchoredPosition;
		hitRectTBasePos = hitRectT.anchoredPosition;
		hitAnimLen = hitYPosCurve.TimeAtLastFrame ();
		overlayColor = Color.white;
		overlayColor.a = 0.01f;
	}

	void Update () {
		int ammoCollecting = AmmoCollectAnimation.TotalAmmoCollecting;
		FightDataManager fdMgr = FightDataManager.Instance;
		// Ammo still counted by AmmoCollectAnimation is subtracted, so stamina already granted
		// appears only as its bullets arrive.
		double totalBalance = fdMgr.fightGameData.StaminaBalance - ammoCollecting;
		if (totalBalance != balanceLastChange) {
			balanceLastChange = totalBalance;
			balanceLabel.TargetValue = totalBalance;
		}

		if (ammoCollectingLastFrame != ammoCollecting) {
			// When collecting starts from zero, the label snaps without animation to the total
			// that excludes incoming ammo.
			if (ammoCollectingLastFrame <= 0 && ammoCollecting > 0) {
				balanceLabel.TargetValueNoAnimation = totalBalance;
			}
			ammoCollectingLastFrame = ammoCollecting;
		}

		if(fdMgr.isAtMaxStamina) {
			moreInRoot.SetActive (false);
			progressBar.fillAmount = 1;
			balanceLabelPos.y = 45f;
		} else {
			moreInRoot.SetActive (true);
			balanceLabelPos.y = 55f;
			var newSeconds = fdMgr.staminaRechargeTimedEvent.secondsUntilNextCount;
			if (countdownTimeLastChange != newSeconds) {
				// Adds one second to the displayed countdown; the text and bar fill update only
				// when the seconds value changes.
				double adjustedSeconds = newSeconds + 1;
				moreInLabel.text = TimeHelper.IntervalToDigital (adjustedSeconds) + "s";
				progressBar.fillAmount = (float)(totalBalance / fdMgr.maxStamina);
				countdownTimeLastChange = newSeconds;
			}
		}

		balanceLabel.GetComponent<RectTransform> ().anchoredPosition = balanceLabelPos;

		if (isHitAnimating) {
			hitRectT.anchoredPosition = new Vector2(hitRectTBasePos.x, hitRectTBasePos.y + hitYPosCurve.Evaluate (timeSinceHit));
			overlayColor.a = hitFlashCurve.Evaluate (timeSinceHit);
			hitOverlay.color = overlayColor;
		} else {
			hitRectT.anchoredPosition = hitRectTBasePos;
			overlayColor.a = 0.01f;
			hitOverlay.color = overlayColor;
		}
	}

	float timeSinceHit {
		get {
			return (float)(TimeHelper.Now - timeHit);
		}
	}

	bool isHitAnimating {
		get {
			return timeSinceHit <= hitAnimLen;
		}
	}

	public void Hit() {
		// A hit during a running effect is ignored rather than restarting it, so a burst of
		// bullets gives one bump per curve length.
		if (!isHitAnimating) {
			timeHit = TimeHelper.Now;
		}
	}
}
