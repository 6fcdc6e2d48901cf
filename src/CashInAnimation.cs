/*
 * Cash-in sequence that runs as a coroutine on an instance Play adds under the foreground canvas.
 * It turns off auto-attack, shakes buildings and plays boss deaths, then waits TimeBeforeFade,
 * hides the bosses, clears IsPlaying and calls the callback. After TimeAfterFade it creates boss
 * 10 and henchmen 1 through 9, shows the bosses and destroys itself.
 */
using UnityEngine;
using System.Collections;
using System;

public class CashInAnimation : MonoBehaviour {

	public float TimeBeforeFade;
	public float TimeAfterFade;

	System.Action callback;

	/// <summary>
	/// Static, so other code can check whether a cash-in is running; it is set at the start and
	/// cleared just before the callback.
	/// </summary>
	public static bool IsPlaying { get; protected set; }

	public static void Play(Action callbackWhenFinished) {
		CashInAnimation anim = PrefabHelper.AddChild<CashInAnimation>(PrefabReference.GetReference<CashInAnimation>("Animation/CashInAnimation"), TaggedObjects.ForegroundCanvas.transform);
		anim.callback = callbackWhenFinished;
	}

	IEnumerator Start() {
		IsPlaying = true;

		var autoAttackPowerup = Core.Model.PowerUpFactory.ByType(Core.Model.PowerUpType.AutoAttack);
		if(autoAttackPowerup.IsActivated) {
			autoAttackPowerup.Deactivate();
		}

		CityBuilding[] buildings = CityBuildingManager.Instance.GetComponentsInChildren<CityBuilding>();

		foreach(CityBuilding b in buildings) {
			b.BuildingShake();
		}

		BossCharacter[] bosses = BossManager.Instance.GetComponentsInChildren<BossCharacter>();
		foreach(BossCharacter b in bosses) {
			b.PlayDeathAnimation();
		}
		yield return new WaitForSeconds(TimeBeforeFade);
 
		BossManager.Instance.SetBossesVisible(false);

		IsPlaying = false;

		//call the calback action to change the cycle astat from behind the black layer
		if(callback != null) {
			callback();
		}

		yield return new WaitForSeconds(TimeAfterFade);

		BossManager.Instance.bossCharacterByBossNumberCreateIfMissing(10);//create hte boss so it is visible in the menu animation
		float timeBetweenHenchmen = 0.05f;
		// Each henchman found adds a 0.05-second wait, so nine found means about 0.45 seconds;
		// missing ones add no wait.
		for(int i = 1; i <= 9; i++) {
			BossCharacter hench = BossManager.Instance.bossCharacterByBossNumberCreateIfMissing(i);
			if(hench != null) {
				AudioHelper.Play("henchman_created");
				hench.Appear(true);
				yield return new WaitForSeconds(timeBetweenHenchmen);
			}
		}

		BossManager.Instance.SetBossesVisible(true);

		Destroy(gameObject);
	}

}
