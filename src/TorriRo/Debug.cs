/*
 * Routes tracing through UnityEngine.Debug, prefixing "tag: " when a tag is given; the LogType
 * overload logs a warning whatever type is passed.
 */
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

        // Every caller passes LogType.Warning.
        public static void Trace(string tag, string msg, LogType type)
        {
            UnityEngine.Debug.LogWarning(tag + ": " + msg);
        }
    }
}
