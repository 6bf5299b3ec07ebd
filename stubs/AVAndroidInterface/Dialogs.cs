// Stands in for the Android plugin's native dialogs. Open dialogs stack up, the newest on top: it
// is the one shown (CurrentTitle, CurrentMessage) and the one Answer closes. A yes/no box answers
// through UnityPlayer.UnitySendMessage(objectName, method, "true" or "false"); a message box just closes.
using System.Collections.Generic;
using UnityEngine;

namespace AVAndroidInterface
{
    public static class Dialogs
    {
        private static readonly Stack<(string Title, string Message, string ObjectName, string Method)> s_Open =
            new Stack<(string Title, string Message, string ObjectName, string Method)>();

        public static string CurrentTitle
        {
            get { return s_Open.Count > 0 ? s_Open.Peek().Title : null; }
        }

        public static string CurrentMessage
        {
            get { return s_Open.Count > 0 ? s_Open.Peek().Message : null; }
        }

        public static void ShowMessageBox(string title, string message)
        {
            Debug.Log("Dialogs.ShowMessageBox(" + title + ", " + message + ")");
            s_Open.Push((title, message, null, null));
        }

        public static void ShowYesNoBox(string title, string message, string objectName, string method)
        {
            Debug.Log("Dialogs.ShowYesNoBox(" + title + ", " + message + ", " + objectName + ", " + method + ")");
            s_Open.Push((title, message, objectName, method));
        }

        // The one call that writes no log line: MenuPlay asks it every frame.
        public static bool IsShowingDialog()
        {
            return s_Open.Count > 0;
        }

        // The player's answer to the newest open dialog (host side).
        public static void Answer(bool yes)
        {
            if (s_Open.Count == 0)
            {
                Debug.Log("Dialogs.Answer(" + yes + "): no dialog open");
                return;
            }
            (string Title, string Message, string ObjectName, string Method) dialog = s_Open.Pop();
            Debug.Log("Dialogs.Answer(" + yes + ") to " + dialog.Title);
            if (dialog.ObjectName != null)
            {
                UnityPlayer.UnitySendMessage(dialog.ObjectName, dialog.Method, yes ? "true" : "false");
            }
        }
    }
}
