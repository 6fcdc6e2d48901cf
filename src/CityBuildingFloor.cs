/*
 * Floor piece that caches its RectTransform and nearest parent CityBuilding in Awake and reports
 * its rect height; it also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CityBuildingFloor : MonoBehaviour {

	public RectTransform rectT;
	public CityBuilding building;
	
	void Awake()
	{
		rectT = GetComponent<RectTransform>();
		building = GetComponentInParent<CityBuilding>();
	}

	public float height
	{
		get 
		{
			return rectT.rect.height;
		}
	}
}
