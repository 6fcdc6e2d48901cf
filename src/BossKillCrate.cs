/*
 * Boss reward crate: Drop places it at a random x under the drop root, and Start shows the boss
 * icon with a sound and a poof. A qualifying press collects it, granting the boss deck's items and
 * a share of max stamina before the crate removes itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using System.Collections.Generic;
using Core.Model;

public class BossKillCrate : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler {
	public int bossNumber;
	public Image bossIcon;

	static public BossKillCrate Drop(int bossNumber) {
		BossKillCrate inst = PrefabReference.GetInstance<BossKillCrate>("UI/BossKillCrate", TaggedObjects.DropCrateRoot.transform);
		inst.bossNumber = bossNumber;
		// The x position is drawn from -350 up to 250 in local units, with y fixed at -5.
		float randX = Random.Range (-350f, 250f);
		inst.transform.GetComponent<RectTransform>().localPosition = new Vector3(randX, -5, 0);
		return inst;
	}

	public void Start() {
		BossConfig config = BossConfigFactory.ByBossNumber (bossNumber);
		bossIcon.sprite = ResourceDataManager.LoadSprite (config.imageName);
		AudioHelper.Play ("crate_dropped");
		Poof ();
	}

	public void Collect() {
		AudioHelper.Play ("open_crate");
		BossConfig config = BossConfigFactory.ByBossNumber (bossNumber);
		ItemDeck deck = ItemDeckFactory.ByDeckId (config.itemDeckId);
		List<string> itemIds = deck.GetItemIds ();

		float delayPer = 0.15f;

		float animDuration = 0.5f;
		for (int i = 0; i < itemIds.Count; i++) {
			string itemId = itemIds [i];
			WeaponCollectAnimation itemEffect = WeaponCollectAnimation.ShowForItem (itemId, transform.position, animDuration);
			// Item effects start 0.15 s apart, so the fourth item begins at 0.45 s; each item is
			// added to inventory once.
			itemEffect.delayTime = delayPer*i;

			Item item = ItemFactory.ById (itemId);
			item.AddToInventory (1, true);
		}

		// Stamina is the constant's share (1 if unset) of max stamina, so 0.5 of 100 gives 50,
		// shown with at most 30 bullet objects.
		int amount = Mathf.RoundToInt (GameConstants.Instance.GetFloat ("staminaAwardPerBossCrate", 1) * FightDataManager.Instance.maxStamina);
		int emittedObjs = Mathf.Min (30, amount);
		AmmoCollectAnimation.ShowAnimation (transform.position, amount, emittedObjs);
		GameDataManager.Instance.Data.FightSaveData.IncrementStamina (amount);

		DropManager.Instance.MarkCrateAsCollected (this);
		Poof ();
		Destroy (gameObject);
	}

	void Poof() {
		RectTransform rt = GetComponent<RectTransform> ();
		PoofAnimation.Create (rt.position, null);
	}

	public void OnPointerDown(PointerEventData ped) {
		// Collects only on a single touch, or a held left mouse button where touch is unsupported,
		// and never while firing.
		bool inputTriggered = Input.touchSupported ? Input.touchCount == 1 : Input.GetMouseButton (0);
		if (inputTriggered && !TouchFiringManager.Instance.isFiring) {

			Collect ();

		}
	}

	public void OnPointerEnter(PointerEventData ped) {
		
	}

}
