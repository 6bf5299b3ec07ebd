/*
 * Component that logs incoming local and remote notification payloads and records each as a
 * Notifications analytics event, with the raw payload as its label.
 */
using UnityEngine;

public class NotificationReciver : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Writes a log line on start, then calls the static RequestInfo.
		Debug.Log( "Asking:" );
		RequestInfo();
	}

    public static void RequestInfo()
    {
    }
	void ReciveLocalNotification(string data)
	{
		Debug.Log( "Unity: ReciveLocalNotification " + data );
        GA.Event(GAFlag.Notifications, "Local", data, 0);
	}

	void ReciveRemoteNotification(string data)
	{
		Debug.Log( "Unity: ReciveRemoteNotification " + data );
        GA.Event(GAFlag.Notifications, "Remote", data, 0);
	}
}
