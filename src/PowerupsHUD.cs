using UnityEngine;
using Core.Model;

/// <summary>
/// Holds one PowerUpButton per power-up type, making any that are missing from the prefab.
/// </summary>
public class PowerupsHUD : MonoBehaviour {

	public static PowerupsHUD Instance { get; protected set; }

	public PowerUpButton PowerUpButtonPrefab;

	void Awake() {
		Instance = this;
	}

	void Start() {
		foreach (PowerUpType type in PowerUpFactory.AllTypes) {
			if (findUiForPowerUp(type) == null) {
				PowerUpButton button = PrefabHelper.AddChild(PowerUpButtonPrefab, transform);
				button.name = type + "Button";
				button.powerUpType = type;
			}
		}
	}

	/// <summary>
	/// Null until the button for that type exists.
	/// </summary>
	public PowerUpButton findUiForPowerUp(PowerUpType type) {
		foreach (PowerUpButton button in GetComponentsInChildren<PowerUpButton>(true)) {
			if (button.powerUpType == type) {
				return button;
			}
		}
		return null;
	}
}
