/*
 * Flies one reward gem in two timed phases. It first eases outward to a random point appearRadius
 * away in the screen plane, then eases to the achievements dialog's collect target. It spins
 * through an added Rotates component, is scaled by its own curve throughout, and destroys itself
 * once both curve lengths have passed.
 */
using UnityEngine;
using ExtensionMethods;

public class AchievementGemAnimation : MonoBehaviour {

	public float			spinSpeed;
	public AnimationCurve 	moveAnimCurve;
	public AnimationCurve 	appearAnimCurve;
	public AnimationCurve 	scaleAnimCurve;
	public float			appearRadius;

	private float 			t = 0;
	private Vector3 		moveTargetPos;
	private Vector3 		appearTargetPos;
	private Transform 		trans;
	private float			appearAnimLen;
	private float			moveAnimLen;
	private float			totalAnimLen;
	private Vector3			scale;

	void Start () {
		trans = GetComponent<Transform>();
		moveTargetPos = AchievementsDialog.Instance.achievementGemCollectTarget.position;
		Vector3 rand = new Vector3 (Random.Range (-1.0f, 1.0f), Random.Range (-1.0f, 1.0f), 0).normalized;
		appearTargetPos = transform.position + rand * appearRadius;
		Rotates rotator = gameObject.AddComponent<Rotates> ();
		rotator.rotation = new Vector3 (0, 0, spinSpeed);

		appearAnimLen = appearAnimCurve.TimeAtLastFrame();
		moveAnimLen = moveAnimCurve.TimeAtLastFrame ();
		// Phase bounds are the last key times of the two curves, and the gem is destroyed once
		// their sum is exceeded.
		totalAnimLen = moveAnimLen + appearAnimLen;
	}

	void Update () {
		t += Time.deltaTime;

		scale.x = scale.y = scale.z = scaleAnimCurve.Evaluate (t);
		trans.localScale = scale;

		if (t <= appearAnimLen) {
			// Lerps from the current position rather than a fixed start, so a curve value of 0.5
			// covers half the remaining distance in that frame.
			trans.position = Vector3.Lerp (transform.position, appearTargetPos, appearAnimCurve.Evaluate (t));
		} else if (t <= totalAnimLen) {
			trans.position = Vector3.Lerp (transform.position, moveTargetPos, moveAnimCurve.Evaluate (t - appearAnimLen));
		} else {
			DestroyImmediate (gameObject);
		}
	}
}
