/*
 * Schedules and cancels local notifications through NotificationManager: AddNotification queues
 * one notification that fires after timeSpan, with a fixed title, the app icon, a fixed accent
 * color and the bell icon, and ClearAllScheduleLocalNotification cancels all of them; the other
 * methods have empty bodies and RateActive always returns true.
 */
using UnityEngine;
using System;
using Assets.SimpleAndroidNotifications;

namespace Assets.SimpleAndroidNotifications
{
    public class PushLocalNotification
    {
        public PushLocalNotification()
        {
        }
        public bool isCanPush = false;
        public bool RateActive()
        {
            return true;
        }
        public void EnableLocalNotification()
        {

        }
        public void ClearRemoteNotifications()
        {

        }
        public void UnregisterForRemoteNotifications()
        {

        }
        public void ClearAllScheduleLocalNotification()
        {
            NotificationManager.CancelAll();
        }
        public void AddNotification(string body, TimeSpan timeSpan)
        {
            NotificationManager.SendWithAppIcon(timeSpan, "Beetle.io",
            body, new Color(1, 0.3f, 0.15f), NotificationIcon.Bell);
        }
    }
}
