/*
 * Dialog that lists attributions. Its title and message properties pass straight through to its
 * labels, and its button handlers open the license and sound-source pages in the browser.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttributionDialog : Dialog {

	public Text titleLabel;
	public Text messageLabel;

	public string Message {
		get {
			return messageLabel.text;
		}
		set {
			messageLabel.text = value;
		}
	}

	public string Title {
		get {
			return titleLabel.text;
		}
		set {
			titleLabel.text = value;
		}
	}

	public void openCCDetails() {
		Application.OpenURL("https://creativecommons.org/licenses/by/3.0/us/");
	}

	public void openM4A1Details() {
		Application.OpenURL("http://soundbible.com/1804-M4A1-Single.html");
	}

	public void openGarandDetails() {
		Application.OpenURL("http://soundbible.com/1547-M1-Garand-Single.html");
	}

	public void openLevelUpExplosion() {
		Application.OpenURL("http://soundbible.com/1847-Bunker-Buster-Missile.html");
	}

	/// <summary>
	/// Opens the dialog through DialogManager, casts the result to this type and fills in its title
	/// and message before returning it.
	/// </summary>
	static public AttributionDialog Show(string title, string message) {
		AttributionDialog dlgInst = (AttributionDialog)DialogManager.Instance.Show (DialogManager.Dialogs.AttributionDialog);
		dlgInst.Title = title;
		dlgInst.Message = message;
		return dlgInst;
	}
}
