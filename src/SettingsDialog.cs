/*
 * Settings dialog that shows the app version with a "v" prefix and opens support mail or the
 * attribution dialog.
 */
using DarkTonic.MasterAudio;
using Core.IAP;
using UnityEngine;
using UnityEngine.UI;

public class SettingsDialog : Dialog
{
	public Text versionLabel;
	
	public void Start()
	{
		versionLabel.text = "v" + App.Instance.Version;
	}
	
	public void SupportClicked()
	{
		// The mail subject carries the app version and player id, with its spaces pre-encoded as
		// %20.
		var url = "mailto:support@rallafen.com?subject=Tap%20Mafia%20Help%20v" + App.Instance.Version + "%20id:%20" + GameDataManager.Instance.Data.PlayerId;
		Application.OpenURL(url);
	}
	
	public void ShowAttributionDialog()
	{
		DialogManager.Instance.Show(DialogManager.Dialogs.AttributionDialog);
	}
}
