// Stands in for the Flurry analytics plugin: an event with up to two parameter name/value pairs,
// one log line a call.
using UnityEngine;

public static class Flurry
{
    public static void TrackEvent(string eventName)
    {
        Debug.Log("Flurry.TrackEvent(" + eventName + ")");
    }

    public static void TrackEvent(string eventName, string key, string value)
    {
        Debug.Log("Flurry.TrackEvent(" + eventName + ", " + key + ", " + value + ")");
    }

    public static void TrackEvent(string eventName, string key1, string value1, string key2, string value2)
    {
        Debug.Log("Flurry.TrackEvent(" + eventName + ", " + key1 + ", " + value1 + ", " + key2 + ", " + value2 + ")");
    }
}
