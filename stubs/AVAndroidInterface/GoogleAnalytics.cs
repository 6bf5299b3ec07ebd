// Stands in for the Android plugin's Google Analytics tracker.
using UnityEngine;

namespace AVAndroidInterface
{
    public static class GoogleAnalytics
    {
        public static void SendEvent(string category, string action, string label, long value)
        {
            Debug.Log("GoogleAnalytics.SendEvent(" + category + ", " + action + ", " + label + ", " + value + ")");
        }

        public static void SendCurrentScreenName(string screenName)
        {
            Debug.Log("GoogleAnalytics.SendCurrentScreenName(" + screenName + ")");
        }
    }
}
