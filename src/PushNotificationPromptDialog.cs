/*
 * A one-time dialog that asks the player to enable push notifications. The "shown" flag is
 * persisted, so the prompt appears at most once, and it is skipped when a push token already
 * exists. Yes starts registration; both buttons hide the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using Core.Model;

public class PushNotificationPromptDialog : Dialog {

    public override bool ClickOutsideCloses
    {
        get { return false; }
    }

    public static bool HasBeenShown
    {
        get { return Persistence.GetBool("PnPromptHasBeenShownV2", false); }
        // Any assignment stores true and ignores the assigned value, so this setter can only raise
        // the flag.
        set { Persistence.SetBool("PnPromptHasBeenShownV2", true); }
    }

    public static void ShowIfNotYetPrompted()
    {
        // If we've already shown the dialog, don't show it again
        if (HasBeenShown)
        {
            return;
        }
        if (PushNotifHelper.HasPnToken)
        {
            return;
        }

        // The flag is stored before the dialog appears, so the dialog is never shown again even if
        // it is closed without an answer.
        HasBeenShown = true;
        DialogManager.Instance.Show(DialogManager.Dialogs.PushNotificationPrompt);
    }

    public void YesClicked()
    {
        Hide();
        PushNotifHelper.RegisterForPushNotif();
    }

    public void NoClicked()
    {
        Hide();
    }
}
