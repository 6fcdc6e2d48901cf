using UnityEngine;
using Core.Event;
using Core.Model;

/// <summary>
/// Parent of the city's buildings, one CityBuilding per business id. A building is rebuilt and
/// dropped in when its business is bought, and every building is rebuilt after a level up,
/// when all businesses start again.
/// </summary>
public class CityBuildingManager : MonoBehaviour {

	public static CityBuildingManager Instance { get; protected set; }

	void Awake() {
		Instance = this;
		EventDispatcher.BusinessPurchased += OnBusinessPurchased;
		EventDispatcher.PlayerCycled += OnPlayerCycled;
	}

	void OnDestroy() {
		EventDispatcher.BusinessPurchased -= OnBusinessPurchased;
		EventDispatcher.PlayerCycled -= OnPlayerCycled;
	}

	void OnBusinessPurchased(Business business) {
		foreach (CityBuilding building in GetComponentsInChildren<CityBuilding>(true)) {
			if (building.businessId == business.id) {
				building.Purchased();
			}
		}
	}

	void OnPlayerCycled() {
		foreach (CityBuilding building in GetComponentsInChildren<CityBuilding>(true)) {
			building.Purchased();
		}
	}
}
