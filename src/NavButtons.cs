using UnityEngine;

/// <summary>
/// The row of NavButton tabs at the bottom of the screen.
/// </summary>
public class NavButtons : MonoBehaviour {
	public static NavButtons Instance { get; protected set; }

	public WeaponsNavButton weaponsButton;
	public StoreNavButton storeButton;

	void Awake() {
		Instance = this;
	}

	public void SelectButtonFromPanelName(string panelName) {
		foreach (var button in GetComponentsInChildren<NavButton>(true)) {
			bool isSelected = button.panel == panelName;
			button.defaultIcon.SetActive(!isSelected);
			button.selectedIcon.SetActive(isSelected);
		}
	}
}
