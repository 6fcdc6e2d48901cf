/*
 * Treats Escape, the Android back button, as closing the last active dialog, or opening the exit
 * dialog when none is open.
 */
using UnityEngine;

public class AndroidBackButtonManager : MonoBehaviour
{
	public void Update()
	{
		var back = Input.GetKeyDown(KeyCode.Escape);
		if(back) {
			if(DialogManager.Instance.LastActiveDialog != null) {
				DialogManager.Instance.Hide();
			} else {
				DialogManager.Instance.Show(DialogManager.Dialogs.ExitAppDialog);
			}
		}
	}
}
