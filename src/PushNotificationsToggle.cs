/*
 * Shows and flips the push notification option. Refresh runs every frame, so the label and the
 * crossed-out image follow changes made elsewhere, such as a finished registration.
 */
using UnityEngine;
using Core.Model;
using UnityEngine.UI;

public class PushNotificationsToggle : MonoBehaviour 
{
    public Image ghostbuster;
    public Text label;

    void Start()
    {
        Refresh();
    }

    void Update()
    {
        Refresh();
    }

    private void Refresh()
    {
        GameData data = GameDataQuery.Data;
        if (data.GameOptions.PushNotificationsEnabled)
        {
            // The overlay image is visible only while notifications are off.
            ghostbuster.enabled = false;
            label.text = "Notifications: On";
        }
        else
        {
            ghostbuster.enabled = true;
            label.text = "Notifications: Off";
        }
    }

    public void Toggle()
	{
        AudioHelper.Play("ui_click");
        GameData data = GameDataQuery.Data;
        if (!data.GameOptions.PushNotificationsEnabled)
        {
            // Without a token, switching on starts registration and leaves the option unchanged
            // here; it is only set to true directly when a token already exists.
            if (!PushNotifHelper.HasPnToken)
            {
                PushNotifHelper.RegisterForPushNotif();
            }
            else
            {
                data.GameOptions.PushNotificationsEnabled = true;
            }
        }
        else
        {
            data.GameOptions.PushNotificationsEnabled = false;
        }
    }
}
