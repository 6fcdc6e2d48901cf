/*
 * Navigation button for one named panel. Each frame it disables itself and swaps to its selected
 * icon while that panel is active, and a click plays a sound and opens the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class NavButton : MonoBehaviour {
	public string panel;

	public GameObject defaultIcon;
	public GameObject selectedIcon;

	private Button button;
	private bool isSelected;

	void Start() {
		button = GetComponent<Button>();
	}

	void Update() {
		isSelected = PanelManager.Instance.IsPanelActive(panel);

		button.interactable = !isSelected;

		defaultIcon.SetActive(!isSelected);
		selectedIcon.SetActive(isSelected);
	}

	public void OnClick() {
		bool tutorialOver = TutorialManager.Instance.IsTutorialOver;

		// While the tutorial runs with the cash-only limit, only the store panel opens; other
		// buttons show an error text instead.
		if (!tutorialOver && TutorialManager.Instance.LimitToOnlyCashPurchase) {
			if ("StorePanel" != panel) {
				FadingText.Show(GameConstants.Instance.GetString("tutorialInvalidAction", "Finish tutorial first"), transform.position + new Vector3(100f, 0f, 0f), UIColors.Instance.ErrorMessageColor);
				return;
			}
		}

		AudioHelper.Play("nav_button");
		PanelManager.Instance.Show(panel);
	}
}
