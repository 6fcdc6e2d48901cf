using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Core.Model;

/// <summary>
/// A tappable crate holding one power-up. Collecting it adds the power-up (queued while that
/// power-up runs), removes the crate's save record and destroys the crate.
/// </summary>
public class PowerupCrate : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler
{
	bool hasCollided = false;

	public DropManager.DropType DropType;
	public Image icon;

	/// <summary>
	/// Random local X in -350..250 at a fixed Y of -5, like the other crates.
	/// </summary>
	public static PowerupCrate Drop(DropManager.DropType type) {
		PowerupCrate crate = PrefabHelper.AddChild(DropManager.Instance.DropCratePrefab, TaggedObjects.DropCrateRoot.transform);
		crate.DropType = type;

		float xPos = UnityEngine.Random.Range(-350f, 250f);
		crate.transform.localPosition = new Vector3(xPos, -5, 0);
		return crate;
	}

	/// <summary>
	/// Null for drop types that are not power-ups.
	/// </summary>
	PowerUp powerUp { get { return PowerUpFactory.FromRandomDropType(DropType); } }

	void Start() {
		PowerUp up = powerUp;
		if (up != null) {
			icon.sprite = up.Icon;
		}

		AudioHelper.Play("crate_dropped");
		Poof();
	}

	public void Collect() {
		AudioHelper.Play("open_crate");

		PowerUp up = powerUp;
		if (up != null) {
			up.CollectFromCrate(this);
		}
		DropManager.Instance.MarkCrateAsCollected(this);

		// Only crates tapped before any 2D collision count as caught.
		if (!hasCollided) {
			GameDataManager.Instance.Data.CaughtCratesTotalCount++;
		}

		Poof();

		// Inactive at once, so searches later this frame (the bot's) no longer find it.
		gameObject.SetActive(false);
		Destroy(gameObject);
	}

	void Poof() {
		PoofAnimation.Create(transform.position);
	}

	public void OnPointerDown(PointerEventData ped) {
		bool shouldCollect = Input.touchSupported ? Input.touchCount == 1 : Input.GetMouseButton(0);
		if (shouldCollect && !TouchFiringManager.Instance.isFiring) {
			Collect();
		}
	}

	public void OnPointerEnter(PointerEventData ped) {
		bool shouldCollect = Input.touchSupported ? Input.touchCount == 1 : Input.GetMouseButton(0);
		if (shouldCollect) {
			Collect();
		}
	}

	void OnCollisionEnter2D(Collision2D coll) {
		hasCollided = true;
	}
}
