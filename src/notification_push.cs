/*
 * Starts the OneSignal SDK in Awake with an opened-notification handler, and shows incoming
 * notifications even while the app is in focus.
 */
using UnityEngine;

public class notification_push : MonoBehaviour
{
    void Awake()
    {
        OneSignal.StartInit("YOUR_ONESIGNAL_APP_ID", null).
        HandleNotificationOpened(HandleNotificationOpened).EndInit();
        OneSignal.inFocusDisplayType = OneSignal.OSInFocusDisplayOption.Notification;
        
    }

    private static void HandleNotificationOpened(OSNotificationOpenedResult result)
    {

    }


}
