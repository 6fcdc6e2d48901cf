/*
 * Opens whichever dialog is chosen in DialogToShow when clicked.
 */
using UnityEngine;

public class ShowDialogButton : MonoBehaviour
{
	public DialogManager.Dialogs DialogToShow;
	
	public void OnClick()
	{
		DialogManager.Instance.Show(DialogToShow);
	}
}
