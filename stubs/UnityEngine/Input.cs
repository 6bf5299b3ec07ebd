// Stands in for UnityEngine.Input: touches and key presses of the current frame, which the host
// feeds before a PlayerLoop.Step and which are cleared at the end of that frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        private static Touch[] s_Touches = new Touch[0];
        private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        public static int touchCount
        {
            get { return s_Touches.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])s_Touches.Clone(); }
        }

        public static Touch GetTouch(int index)
        {
            return s_Touches[index];
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return s_KeysDown.Contains(key);
        }

        public static void SetTouches(params Touch[] touches)
        {
            s_Touches = (Touch[])touches.Clone();
        }

        public static void PressKey(KeyCode key)
        {
            s_KeysDown.Add(key);
        }

        internal static void EndFrame()
        {
            s_Touches = new Touch[0];
            s_KeysDown.Clear();
        }
    }
}
