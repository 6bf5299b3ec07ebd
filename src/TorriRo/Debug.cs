using UnityEngine;

namespace TorriRo
{
    public static class Debug
    {
        public static void Trace(string msg)
        {
            UnityEngine.Debug.Log(msg);
        }

        public static void Trace(string tag, string msg)
        {
            UnityEngine.Debug.Log(tag + ": " + msg);
        }

        public static void Trace(string tag, string msg, LogType type)
        {
            if (type == LogType.Warning)
            {
                UnityEngine.Debug.LogWarning(tag + ": " + msg);
            }
            else if (type == LogType.Log)
            {
                UnityEngine.Debug.Log(tag + ": " + msg);
            }
            else
            {
                UnityEngine.Debug.LogError(tag + ": " + msg);
            }
        }
    }
}
