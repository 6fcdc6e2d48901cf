using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Adds new floors to a building one after another, each falling from above into its place under
/// the roof. Each landing plays the building's smoke and hit-ground effects.
/// </summary>
public class CityBuildingFloorDropAnimation : MonoBehaviour {

	public event System.Action animationFinished;

	public float dropHeight = 600f;
	public float dropTime = 0.25f;

	CityBuilding building;
	List<CityBuildingFloor> floorsToDrop;
	CityBuildingRoof finalRoof;

	public static CityBuildingFloorDropAnimation DropFloorsForBuilding(CityBuilding b, List<CityBuildingFloor> floorsToDrop, CityBuildingRoof finalRoof) {
		CityBuildingFloorDropAnimation anim = b.gameObject.AddComponent<CityBuildingFloorDropAnimation>();
		anim.building = b;
		anim.floorsToDrop = floorsToDrop;
		anim.finalRoof = finalRoof;
		return anim;
	}

	IEnumerator Start() {
		Transform floorsT = building.floorsRectT.transform;
		VerticalLayoutGroupVariableRowHeight layout = floorsT.GetComponent<VerticalLayoutGroupVariableRowHeight>();
		bool isShowing = Rendering.IsShowing(building.transform);

		if (finalRoof != null && (building.roofRectT == null || building.roofRectT.name != finalRoof.name)) {
			if (building.roofRectT != null) {
				DestroyImmediate(building.roofRectT.gameObject);
			}
			CityBuildingRoof roof = PrefabHelper.AddChild(finalRoof, floorsT);
			roof.name = finalRoof.name;
			building.roofRectT = roof.GetComponent<RectTransform>();
			Rendering.SetActiveWidgets(roof.transform, isShowing);
		}

		foreach (CityBuildingFloor floorPrefab in floorsToDrop) {
			CityBuildingFloor floor = PrefabHelper.AddChild(floorPrefab, floorsT);
			floor.name = floorPrefab.name;
			Rendering.SetActiveWidgets(floor.transform, isShowing);
			if (building.roofRectT != null) {
				building.roofRectT.SetAsLastSibling();
			}
			layout.Refresh();

			Vector3 landed = floor.transform.localPosition;
			Vector3 above = landed + new Vector3(0, dropHeight, 0);
			for (float t = 0; t < dropTime; t += Time.deltaTime) {
				floor.transform.localPosition = Vector3.Lerp(above, landed, t / dropTime);
				yield return null;
				// A rebuild (purchase or level up) during the drop destroys the floors; it also
				// sizes the building, so there is nothing left to do.
				if (floor == null) {
					Destroy(this);
					yield break;
				}
			}
			floor.transform.localPosition = landed;

			BuildingDropSmoke smoke = building.GetComponentInChildren<BuildingDropSmoke>(true);
			smoke.gameObject.SetActive(false);
			smoke.gameObject.SetActive(true);
			building.BuildingHitGround();
		}

		if (animationFinished != null) {
			animationFinished();
		}
		Destroy(this);
	}
}
