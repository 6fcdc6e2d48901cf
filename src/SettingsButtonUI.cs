/*
 * Button handler that opens the settings dialog.
 */
using UnityEngine;

public class SettingsButtonUI : MonoBehaviour
{
	public void SettingsGearClicked()
	{
		DialogManager.Instance.Show(DialogManager.Dialogs.Settings);
    }
}
