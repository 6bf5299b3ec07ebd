// Stands in for the Android plugin's push and local notifications. It keeps whether push is
// registered; the registration id itself comes back later as "GcmidRegistered" on
// "TorriRo.AVNotificationManager", as the device sends it (the host sends it here).
using UnityEngine;

namespace AVAndroidInterface
{
    public static class Notifications
    {
        private static bool s_PushRegistered;

        public static void RegisterPushNotifications()
        {
            Debug.Log("Notifications.RegisterPushNotifications()");
            s_PushRegistered = true;
        }

        public static void UnregisterPushNotifications()
        {
            Debug.Log("Notifications.UnregisterPushNotifications()");
            s_PushRegistered = false;
        }

        public static bool IsPushRegistered()
        {
            Debug.Log("Notifications.IsPushRegistered() = " + s_PushRegistered);
            return s_PushRegistered;
        }

        public static void ScheduleLocalNotification(string title, string message, long secondsDelay, int id)
        {
            Debug.Log("Notifications.ScheduleLocalNotification(" + title + ", " + message + ", " + secondsDelay + ", " + id + ")");
        }

        public static void ClearAllLocalNotifications()
        {
            Debug.Log("Notifications.ClearAllLocalNotifications()");
        }
    }
}
