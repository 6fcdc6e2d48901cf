using UnityEngine;

/// <summary>
/// Asked on the back key when no dialog is open. GameDataManager saves on quit.
/// </summary>
public class ExitAppDialog : Dialog {

	public void OnYesClicked() {
		Application.Quit();
	}

	public void OnNoClicked() {
		Hide();
	}
}
