/*
 * Crate that drops at a random spot and awards one skill point when tapped. Drop creates it under
 * DropCrateRoot, and Start plays the drop sound and a poof. Collect adds the point, tells
 * DropManager, plays the collect animation and destroys the crate.
 */
using UnityEngine;
using UnityEngine.EventSystems;


using ExtensionMethods;

using DarkTonic.MasterAudio;

using DG.Tweening;

public class SkillPointCrate : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler
{
	private bool hasCollided;
	
	public static SkillPointCrate Drop()
	{
		var drop = PrefabReference.GetInstance<SkillPointCrate>("UI/SkillPointCrate", TaggedObjects.DropCrateRoot.transform);
		
		//RECTTRANSFORM!
		var relX = UnityEngine.Random.Range(-350f, 250f);
		// x is picked between -350 and 250 relative to the drop root.
		drop.GetComponent<RectTransform>().localPosition = new Vector3(relX, -5, 0);
		return drop;
	}
	
	public void Start()
	{
		AudioHelper.Play("crate_dropped");
		Poof();
	}
	
	public void Collect()
	{
		AudioHelper.Play("open_crate");
		
		SkillPointCollectAnimation.ShowAnimation(transform.position);
		GameDataManager.Instance.Data.SkillsData.SkillPointBalance += 1;
		
		DropManager.Instance.MarkCrateAsCollected(this);
		
		// Only crates tapped before any 2D collision sets hasCollided count toward
		// CaughtCratesTotalCount.
		if (!hasCollided)
		{
			GameDataManager.Instance.Data.CaughtCratesTotalCount += 1;
		}
		
		Poof();
		
		Destroy(this.gameObject);
	}
	
	private void Poof()
	{
		var rect = this.GetComponent<RectTransform>();
		PoofAnimation.Create(rect.position);
	}

	public void OnPointerDown(PointerEventData ped)
	{
		// With touch input exactly one finger must be down; otherwise the left mouse button must
		// be held. Taps are ignored while TouchFiringManager reports firing.
		var isTouched = Input.touchSupported
			? Input.touchCount == 1
			: Input.GetMouseButton(0);
		
		if (isTouched && !TouchFiringManager.Instance.isFiring)
		{
			Collect();
		}
	}
	
	public void OnPointerEnter(PointerEventData ped)
	{
	}

	private void OnCollisionEnter2D(Collision2D coll)
	{
		hasCollided = true;
	}
}
