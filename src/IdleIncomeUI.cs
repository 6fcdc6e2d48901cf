/*
 * Reports offline earnings. When the double-reward ad dialog is available for the time away, that
 * dialog takes over; otherwise this banner shows the formatted amount, plays its show animation
 * and hides itself after four seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using Core;
using Core.Model;

public class IdleIncomeUI : MonoBehaviour {
	public Text incomeValueLabel;

	public float hiddenScreenX;
	public float visibleScreenX;

	public static IdleIncomeUI Instance { get; protected set; }

	void Awake() {
		Instance = this;
	}

	public void Show(double idleIncome, int ammoIncome, double timeSinceSeen) {
		if (WatchAdFor2xIdleDialog.IsAvailable(timeSinceSeen)) {
			WatchAdFor2xIdleDialog.Show(idleIncome, ammoIncome, timeSinceSeen);
		} else {
			incomeValueLabel.text = NumberFormat.LetterSuffix(idleIncome, 2);
			CoroutineManager.DoLater(Hide, 4f);
			GetComponent<Animation>().Play("IdleIncomeShow", PlayMode.StopAll);
		}
	}

	public void Hide() {
		GetComponent<Animation>().Play("IdleIncomeHide", PlayMode.StopAll);
	}
}
