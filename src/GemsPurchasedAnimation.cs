/*
 * Plays the gem-reward effect: a static entry point waits briefly, then shows a floating message
 * and spawns gem sprites around a point above the centre anchor, staggered in time. Each gem
 * scales by one curve and spins while closing in on a HUD target by a second curve. It tells the
 * target to play its hit reaction once at hudHitTime and destroys itself when the move curve ends.
 */
using UnityEngine;
using ExtensionMethods;
using System;

public class GemsPurchasedAnimation : MonoBehaviour {
	public float spinSpeed;
	public Color messageColor;

	public AnimationCurve moveAnimCurve;
	public AnimationCurve scaleAnimCurve;

	public float emitRadius;
	public float emitDuration;
	public float hudHitTime;

	private float t;

	private Vector3 moveTargetPos;
	private Vector3 appearTargetPos;

	private Transform trans;
	private float moveAnimLen;
	private float totalAnimLen;

	private bool hasHitHud;

	private Vector3 scale;

	private Vector3 rotation;

	private HittableUI targetHud;

	void Start() {
		trans = GetComponent<Transform>();

		// Gems fly to the store panel's own target when that panel is open, otherwise to the store
		// nav button.
		if (PanelManager.Instance.IsPanelActive("StorePanel")) {
			targetHud = PanelManager.Instance.GetComponentInChildren<StorePanel>().GemPurchasedTarget;
		} else  {
			targetHud = NavButtons.Instance.storeButton.GetComponent<HittableUI>();
		}

		moveTargetPos = targetHud.hitRectT.position;

		moveAnimLen = moveAnimCurve.TimeAtLastFrame();

		rotation = new Vector3(0f, 0f, UnityEngine.Random.value > 0.5f ? spinSpeed : spinSpeed * -1f);

		hasHitHud = false;
	}
	
	// Update is called once per frame
	void Update () {
		t += Time.deltaTime;

		scale.x = scale.y = scale.z = scaleAnimCurve.Evaluate(t);
		trans.localScale = scale;

		transform.Rotate(rotation * Time.smoothDeltaTime);

		if (t >= hudHitTime && !hasHitHud) {
			hasHitHud = true;
			targetHud.Hit();
		}

		if (t <= moveAnimLen) { // just moving towards the target hud
			Show();

			float ev = moveAnimCurve.Evaluate(t);
			// Lerp starts from the current position, so each frame covers fraction ev of the
			// remaining distance; with ev at 0.5, a gem 100 units away is 50 away after one frame.
			trans.position = Vector3.Lerp(transform.position, moveTargetPos, ev);

		} else {
			Destroy(gameObject);
		}
	}

	public void Show() {
		GetComponent<UnityEngine.UI.Image>().enabled = true;
	}

	public void Hide() {
		GetComponent<UnityEngine.UI.Image>().enabled = false;
	}

	/// <summary>
	/// With no sprite count given, one sprite is spawned per gem, so 5 gives the message "+5 gems"
	/// and five sprites.
	/// </summary>
	public static void ShowAnimation(int count, int gemObjsToShow = -1) {
		if (gemObjsToShow < 0) {
			gemObjsToShow = count;
		}
		ShowAnimation("+" + count + " gems", gemObjsToShow);
	}

	public static void ShowAnimation(string messageToShow, int gemObjsToShow) {
		CoroutineManager.DoLater(() => {
			var Prefab = PrefabReference.GetReference<GemsPurchasedAnimation>("UI/GemsPurchasedAnimation");

			float emitRadius = Prefab.emitRadius;
			// Spacing is capped at 0.1s: an emitDuration of 1.5 over 10 gems gives 0.15, cut to
			// 0.1, so the last gem spawns 0.9s in.
			float emitDelay = Mathf.Min(Prefab.emitDuration / gemObjsToShow, 0.1f);

			float spinSpeed = Prefab.spinSpeed;

			Vector3 spawnPos = SceneRoot.Instance.centerAnchor.transform.position + new Vector3(0f, 100f, 0f);

			CoroutineManager.DoLater(() => {
				var fText = FadingText.Show(messageToShow, spawnPos + new Vector3(0f, 10f, 0f), Prefab.messageColor);
				fText.AddOutline(Color.black, 3f);
				fText.label.fontSize = 75;
			}, Prefab.emitDuration / 3f);

			Action add = () => {
				var obj = PrefabHelper.AddChild(Prefab, AmmoCollectPool.Instance.transform);
				obj.Hide();
				obj.t = 0f;
				obj.hasHitHud = false;
				obj.rotation = new Vector3(0f, 0f, UnityEngine.Random.value > 0.5f ? spinSpeed : spinSpeed * -1f);

				Vector3 offset = (UnityEngine.Random.insideUnitCircle * emitRadius).toXYZ();
				
				obj.transform.position = spawnPos + offset;
			};

			for (int i = 0; i < gemObjsToShow; ++i) {
				CoroutineManager.DoLater(add, i * emitDelay);
			}

		}, 0.2f);
	}
}
