using UnityEngine;
using System;
using ExtensionMethods;

/// <summary>
/// Pooled bullet sprite that flies from a pickup to the ammo HUD. It also tracks ammo still in
/// flight, which the HUD holds back from its displayed balance.
/// </summary>
public class AmmoCollectAnimation : MonoBehaviour {

	public float			spinSpeed;
	public AnimationCurve 	moveAnimCurve;
	public AnimationCurve 	scaleAnimCurve;
	public float			emitRadius;
	public float			emitDuration;
	public float			hudHitTime;
	public int				ammoAmountAnimating;

	private float 			t = 0;
	private Vector3 		moveTargetPos;
	private Vector3 		appearTargetPos;
	private Transform 		trans;
	private float			moveAnimLen;
	private Vector3			scale;
	private Vector3 		rotation;
	private bool			hasHitHud = false;

	/// <summary>
	/// Shared by all calls. Each ShowAnimation call adds its count, so earlier calls' ammo still held back stays.
	/// </summary>
	protected static int _ammoPendingAnimation = 0;

	void Start () {
		trans = GetComponent<Transform>();
		moveTargetPos = AmmoHUD.Instance.progressBar.transform.position;
		moveAnimLen = moveAnimCurve.TimeAtLastFrame ();
		// Rotate in one direction or the other randomly.
		rotation = new Vector3 (0, 0, UnityEngine.Random.value > 0.5f ? spinSpeed : spinSpeed * -1);
		hasHitHud = false;
	}

	void Update () {
		t += Time.deltaTime;

		scale.x = scale.y = scale.z = scaleAnimCurve.Evaluate (t);
		trans.localScale = scale;

		// Notify hud when close for flash
		transform.Rotate (rotation * Time.smoothDeltaTime);
		// Fires once per flight. Zeroing ammoAmountAnimating marks this bullet's share as arrived
		// when the HUD flashes.
		if (t >= hudHitTime && !hasHitHud) {
			hasHitHud = true;
			ammoAmountAnimating = 0;
			AmmoHUD.Instance.Hit ();
		}

		if (t <= moveAnimLen) {
			// Spawning hides the bullet, so it stays invisible until its first Update.
			Show();
			float ratio = moveAnimCurve.Evaluate (t);
			// Lerps from the current position, so the curve value acts as a per-frame fraction of
			// the remaining distance.
			trans.position = Vector3.Lerp (transform.position, moveTargetPos, ratio);
		} else {
			// The pool gets the bullet back. A spawn resets t, hasHitHud and the amount before
			// reuse.
			AmmoCollectPool.Instance.Release(this);
		}
	}

	public void Show() {
		GetComponent<UnityEngine.UI.Image>().enabled = true;
	}

	public void Hide() {
		GetComponent<UnityEngine.UI.Image>().enabled = false;
	}

	static public int TotalAmmoCollecting {
		get {
			int poolCount = AmmoCollectPool.Instance.totalAmmoCollecting;
			return poolCount + _ammoPendingAnimation;
		}
	}

	//pos = world pos, count = stamina amount, ammoObjsToSpawn = -1 = count (1 ammo per stamina by default)
	static public void ShowAnimation(Vector3 pos, int count = 1, int ammoObjsToSpawn = -1) {
		// A zero or negative count logs an error and shows nothing.
		if(count <= 0) {
			Debug.LogError("Skipping ammo collect animation for 0 value: " + count);
			return;
		}
		// For UI purposes, we want to spawn ammo objs that should follow a specific rate of ammo per spawnd ammo obj
		if (ammoObjsToSpawn < 0) {
			ammoObjsToSpawn = count;
		}
		// Ammo we should expect per each spawned bullet animation that hits the hud
		int ammoPerBulletAnimation = Mathf.FloorToInt (count / ammoObjsToSpawn);
		// This is how much of the total ammo we will give outside of the animation just so we properly give the correct
		// amount of ammo. If we have 3 bullets animating, but ammo amt is 10, ammoPerBulletAnimation = 3, but 3x3=9, so we're
		// also adding 1 extra
		int remainderAmmoAfterAnimation = count - ammoPerBulletAnimation * ammoObjsToSpawn;

		// The whole count is held back at once, so the HUD subtracts it during the 0.2s wait
		// before any bullet exists.
		_ammoPendingAnimation += count;

		CoroutineManager.DoLater(
			() => {
				AmmoCollectAnimation prefab = PrefabReference.GetReference<AmmoCollectAnimation>("UI/AmmoCollectAnimation");
				float radius = prefab.emitRadius;
				// Spawns are spaced emitDuration / objects apart, capped at 0.1s. With
				// emitDuration 1, 5 objects are 0.1s apart and 30 objects about 0.033s apart.
				float delay = Mathf.Min(prefab.emitDuration / ammoObjsToSpawn, 0.1f); // Setting a 0.1f threshold
				float rotationSpeed = prefab.spinSpeed;
				CoroutineManager.DoLater(
					() => {
						// Shows the full count, remainder included, a third of the way through
						// emitDuration.
						FadingText txt = FadingText.Show("+" + count + " ammo", pos + new Vector3(0f, 10f, 0f), Color.yellow);
						txt.AddOutline(Color.black, 3f);
						txt.label.fontSize = 75;
					},
					prefab.emitDuration / 3f
				);
				Action spawnBullet = () => {
					AmmoCollectAnimation bullet = AmmoCollectPool.Instance.GetAmmo();
					bullet.Hide();
					bullet.t = 0;
					bullet.hasHitHud = false;
					bullet.ammoAmountAnimating = ammoPerBulletAnimation;
					// Moves this bullet's share from pending to the bullet itself, clamped at
					// zero.
					_ammoPendingAnimation = Mathf.Max(0, _ammoPendingAnimation - ammoPerBulletAnimation);

					// Rotate in one direction or the other randomly.
					bullet.rotation = new Vector3 (0, 0, UnityEngine.Random.value > 0.5f ? rotationSpeed : rotationSpeed * -1);

					Vector3 rand = (UnityEngine.Random.insideUnitCircle * radius).toXYZ();
					bullet.transform.position = pos + rand;
				};
				for (int i = 0; i < ammoObjsToSpawn; i++) {
					CoroutineManager.DoLater(spawnBullet, i * delay);
				}

				// The remainder is released after the last spawn plus emitDuration. Example: 3
				// objects, 0.1s apart, emitDuration 1 gives 1.3s after the initial 0.2s.
				float doSpawnTime = ammoObjsToSpawn * delay + prefab.emitDuration;
				CoroutineManager.DoLater(
					() => {
					// Any left over ammoPendingAnimation is from any remaining ammo we were going to be sending via some bullet animation that
					// doesn't happen. Meaning, ex: 15 ammo, 5 bullet anims = 10 per anim + 5 extra spawned in the same UI event. So we remove
					// that extra amount here
					_ammoPendingAnimation = Mathf.Max(0, _ammoPendingAnimation - remainderAmmoAfterAnimation);
				}, doSpawnTime);
		}, 0.2f);
	}
}
