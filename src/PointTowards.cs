using UnityEngine;

/// <summary>
/// Turns its object about z to face a world position over a given time.
/// </summary>
public class PointTowards : MonoBehaviour {

	/// <summary>
	/// Added to the aim angle, for art that does not point along +x.
	/// </summary>
	public float angleOffset;

	public bool isPointingAtTarget { get; private set; }

	float fromAngle;
	float toAngle;
	float turnTime;
	float elapsed;

	/// <summary>
	/// Zero or fewer seconds turn at once.
	/// </summary>
	public void PointAtPosition(Vector3 worldPos, float seconds) {
		Vector3 dir = worldPos - transform.position;
		toAngle = Mathf.Atan2(dir.y, dir.x) * Mathf.Rad2Deg + angleOffset;
		fromAngle = transform.localEulerAngles.z;
		turnTime = seconds;
		elapsed = 0;
		isPointingAtTarget = seconds <= 0;
		if (isPointingAtTarget) {
			setAngle(toAngle);
		}
	}

	void Update() {
		if (isPointingAtTarget) {
			return;
		}
		elapsed += Time.deltaTime;
		float t = Mathf.Clamp01(elapsed / turnTime);
		setAngle(Mathf.LerpAngle(fromAngle, toAngle, t));
		isPointingAtTarget = t >= 1;
	}

	void setAngle(float z) {
		transform.localEulerAngles = new Vector3(0, 0, z);
	}
}
