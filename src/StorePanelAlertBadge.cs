/*
 * Badge whose label and background show each frame exactly when the tap business can afford its
 * next upgrade.
 */
using Core.Model;
using UnityEngine;
using UnityEngine.UI;

public class StorePanelAlertBadge : MonoBehaviour
{
	public Text label;
	public Image bg;

	private void Show()
	{
		label.enabled = true;
		bg.enabled = true;
	}

	private void Hide()
	{
		label.enabled = false;
		bg.enabled = false;
	}

	private void Refresh()
	{
		if (BusinessFactory.TapBusiness.canAffordUpgrade)
		{
			Show();
		}
		else
		{
			Hide();
		}
	}

	void Update()
	{
		Refresh();
	}
}
