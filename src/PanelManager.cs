using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Switches between the panels below it, found by GameObject name ("Businesses", "Upgrades",
/// "WeaponsPanel", "StorePanel"). Hidden panels stay active; only their Canvas is turned off.
/// </summary>
public class PanelManager : MonoBehaviour {
	public static bool Verbose = false;

	public static PanelManager Instance { get; protected set; }

	string activePanel;

	void Awake() {
		Instance = this;
	}

	public bool IsPanelActive(string panelName) {
		return activePanel == panelName;
	}

	public void Show(string panelName) {
		if (Verbose) Debug.Log("PanelManager.Show " + panelName);
		activePanel = panelName;
		foreach (Transform child in transform) {
			var canvas = child.GetComponent<Canvas>();
			if (canvas != null) {
				canvas.enabled = child.name == panelName;
			}
		}
		transform.Find(panelName).SendMessage("OnPanelShow", SendMessageOptions.DontRequireReceiver);
	}

	public void ShowBusiness() {
		Show("Businesses");
	}

	public void ShowUpgrades() {
		Show("Upgrades");
	}

	public void ShowWeapons() {
		Show("WeaponsPanel");
	}

	public void ResetAllScrolls() {
		foreach (var scroll in GetComponentsInChildren<ScrollRect>(true)) {
			scroll.StopMovement();
			scroll.normalizedPosition = new Vector2(0, 1);
		}
	}
}
