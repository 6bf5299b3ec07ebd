// Stands in for the Windows plugin's Utility: its debug output, one log line a call.
using UnityEngine;

namespace TorriRo.WindowsPlugin
{
    public static class Utility
    {
        public static void DebugLog(string tag, string message)
        {
            Debug.Log("Utility.DebugLog(" + tag + ", " + message + ")");
        }
    }
}
