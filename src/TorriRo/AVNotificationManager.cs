using UnityEngine;
using TorriRo;
using System;
using System.Text;
using AVAndroidInterface;
using SimpleJSON;

namespace TorriRo
{
    /// <summary>
    /// Manages push and local notifications through the Android bridge on a Singleton component.
    /// Push registration is asynchronous: CreateInstanceRegisterForPush asks the bridge, and
    /// GcmidRegistered later stores the ID and the current bundle version in AVPrefs. IsRegistered
    /// needs the bridge to report registration, a stored ID, and a stored version equal to the
    /// current one, so a new app version counts as unregistered until it registers again. Handlers
    /// for opening from a notification parse the JSON payload for a trace and log an analytics
    /// event.
    /// </summary>
    public class AVNotificationManager : Singleton<AVNotificationManager>
    {
        /// <summary>
        /// Read as times of day, the start 19:00 is later than the end 10:00, so the window runs
        /// across midnight.
        /// </summary>
        public static TimeSpan NotificationSuppressionStartTime = new TimeSpan(19, 00, 0);
        public static TimeSpan NotificationSuppressionEndTime = new TimeSpan(10, 00, 0);

        /// <summary>
        /// Set when a push request is sent and cleared when the ID arrives in GcmidRegistered.
        /// </summary>
        bool waitingOnRegistration;

        public void Prepare()
        {
            RegisterLocalNotifications();
        }

        public static bool IsRegistered ()
        {
            // All three checks must pass; a missing ID or a version saved by an older build
            // returns false.
            return AVAndroidInterface.Notifications.IsPushRegistered() && hasGcmRegistrationId() && hasRegisteredOnThisVersion();
        }

        public static void RegisterLocalNotifications ()
        {
        }

        public static void RegisterPushNotifications ()
        {
            // Runs on the singleton instance because the request renames its GameObject and sets
            // instance state.
            Instance.CreateInstanceRegisterForPush ();
        }

        public static void UnregisterPushNotifications ()
        {
            string gcmid = AVPrefs.GetString("avnotifications.registrationid", string.Empty);
            // With no stored ID there is nothing to unregister, so the bridge is not called.
            if (string.IsNullOrEmpty(gcmid))
                return;

            AVAndroidInterface.Notifications.UnregisterPushNotifications();
            AVPrefs.SetString("avnotifications.registrationid", string.Empty);
            // The stored version is cleared too, so hasRegisteredOnThisVersion also fails until a
            // new registration.
            AVPrefs.SetString("avnotifications.registeredversion", string.Empty);
            AVPrefs.Save();
        }

        /// <summary>
        /// Schedules for the local notification to go off
        /// </summary>
        /// <param name="title">message title</param>
        /// <param name="message">message</param>
        /// <param name="secondsDelay">seconds from now</param>
        /// <param name="identifier">id</param>
        public static void ScheduleLocalNotification (string title, string message, long secondsDelay, int identifier)
        {
            // secondsDelay counts from the moment of scheduling; identifier is passed through to
            // the bridge unchanged.
            AVAndroidInterface.Notifications.ScheduleLocalNotification(title, message, secondsDelay, identifier);
        }

        public static void ClearAllLocalNotifications ()
        {
            AVAndroidInterface.Notifications.ClearAllLocalNotifications();
        }

 
        static bool hasGcmRegistrationId()
        {
            string gcmid = AVPrefs.GetString("avnotifications.registrationid", string.Empty);
            return !string.IsNullOrEmpty(gcmid);
        }

        static bool hasRegisteredOnThisVersion()
        {
            string registeredversion = AVPrefs.GetString("avnotifications.registeredversion", string.Empty);
            // An empty or missing stored version counts as not registered on this version.
            if (string.IsNullOrEmpty(registeredversion))
                return false;
            else
                return registeredversion == CurrentBundleVersion.version;

        }


        public void CreateInstanceRegisterForPush ()
        {   
            gameObject.name = "TorriRo.AVNotificationManager";

            waitingOnRegistration = true;
            AVAndroidInterface.Notifications.RegisterPushNotifications();

            TorriRo.Debug.Trace ("Waiting for Push Token response.");
        }

        /// <summary>
        /// Stores the ID and the current bundle version together and saves, so both checks in
        /// IsRegistered pass afterwards.
        /// </summary>
        void GcmidRegistered (string gcmid)
        {
            TorriRo.Debug.Trace("GCMID Registered: " + gcmid);
            AVPrefs.SetString("avnotifications.registrationid", gcmid);
            AVPrefs.SetString("avnotifications.registeredversion", CurrentBundleVersion.version);
            AVPrefs.Save();

            instance = null;
            if (waitingOnRegistration)
                waitingOnRegistration = false;
        }


        public static string ByteArrayToString (byte[] ba)
        {
            // Each byte becomes two lowercase hex digits, so the capacity is twice the length. For
            // example, {0x0A, 0xFF} gives "0aff", and an empty array gives an empty string.
            StringBuilder hex = new StringBuilder(ba.Length * 2);
            foreach (byte b in ba)
                hex.AppendFormat("{0:x2}", b);
            return hex.ToString();
        }

        void Update ()
        {
        }


        void OnOpenFromLocalNotification (string data)
        {
            // The parsed node is used only for the trace line.
            JSONNode jsonNode = JSON.Parse(data);
            
            Debug.Trace ("Local Notification JSON: " + jsonNode);


            // The raw payload string, not the parsed JSON, becomes the event label.
            GA.Event(GAFlag.Notifications, "LocalNotification", data, 0);

        }

        void OnOpenFromRemoteNotification (string data)
        {
            JSONNode jsonNode = JSON.Parse(data);
            
            Debug.Trace ("Remote Notification JSON: " + jsonNode);

            // Same flow as the local handler, but with the RemoteNotification action name.
            GA.Event(GAFlag.Notifications, "RemoteNotification", data, 0);
        }

    }
}
