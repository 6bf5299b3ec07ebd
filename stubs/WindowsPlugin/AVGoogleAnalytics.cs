// Stands in for the Windows plugin's Google Analytics tracker: one log line a call.
using UnityEngine;

namespace TorriRo.WindowsPlugin
{
    public static class AVGoogleAnalytics
    {
        public static void LogEvent(string category, string action, string label, int value)
        {
            Debug.Log("AVGoogleAnalytics.LogEvent(" + category + ", " + action + ", " + label + ", " + value + ")");
        }

        public static void LogPageView(string page)
        {
            Debug.Log("AVGoogleAnalytics.LogPageView(" + page + ")");
        }
    }
}
