using UnityEngine;

/// <summary>
/// The "Upgrades" panel under PanelManager, holding the BusinessUpgradesList.
/// </summary>
public class UpgradesPanel : MonoBehaviour {
	void Awake() {
		GetComponent<Canvas>().worldCamera = TaggedObjects.UICamera;
	}
}
