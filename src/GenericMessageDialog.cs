/*
 * Simple titled message box whose Title and Message properties read and write its two Text labels
 * directly. The static Show opens it through DialogManager and fills both, and OK plays a click
 * and hides it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GenericMessageDialog : Dialog {

    public Text titleLabel;
	public Text messageLabel;

	public string Message {
        get { return messageLabel.text; }

        set {
            messageLabel.text = value;
        }
    }

    public string Title {
        get { return titleLabel.text; }

        set {
            titleLabel.text = value;
        }
    }

	public void OnOkClicked() {
		AudioHelper.Play("ui_click");
		Hide();
	}

    public static GenericMessageDialog Show(string title, string message) {
		GenericMessageDialog dialog = (GenericMessageDialog)DialogManager.Instance.Show(DialogManager.Dialogs.GenericMessageDialog);
        dialog.Title = title;
		dialog.Message = message;
        return dialog;
    }
}
