// Stand-in for the Simple Android Notifications plugin (Assets.SimpleAndroidNotifications), the
// device's local notifications. Nothing is shown here: each notification scheduled or cancelled is
// printed as one Debug.Log line.
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon
    {
        Bell,
    }

    public static class NotificationManager
    {
        public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            Debug.Log("Notification scheduled in " + delay + ": " + title + ": " + message);
        }

        public static void CancelAll()
        {
            Debug.Log("Notifications cancelled: all");
        }
    }
}
