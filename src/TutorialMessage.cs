using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Tutorial hint that bobs between its position and that position plus a drift.
/// </summary>
public class TutorialMessage : MonoBehaviour {
	public Text messageLabel;
	public Vector3 driftDelta = new Vector3(0, -30, 0);
	public float driftPeriod = 1f;

	Vector3 origin;
	Vector3 drift;
	float elapsed;

	public void ShowAtPosition(Vector3 worldPos, Vector3 drift) {
		origin = worldPos;
		this.drift = drift;
		elapsed = 0;
		transform.position = worldPos;
	}

	void Update() {
		elapsed += Time.deltaTime;
		float phase = (elapsed / driftPeriod) % 2f;
		transform.position = origin + drift * (phase > 1f ? 2f - phase : phase);
	}
}
