/*
 * Button handler that opens the stats dialog.
 */
using UnityEngine;

public class StatsButton : MonoBehaviour
{
	public void ShowStatsDialog()
	{
		DialogManager.Instance.Show(DialogManager.Dialogs.StatsDialog);
    }
}
