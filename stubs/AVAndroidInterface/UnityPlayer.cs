// Stands in for the Android player's UnityPlayer.UnitySendMessage: how every native answer reaches
// the game, as a message with one string argument to the GameObject of that name.
using UnityEngine;

namespace AVAndroidInterface
{
    public static class UnityPlayer
    {
        public static void UnitySendMessage(string objectName, string method, string arg)
        {
            string call = "UnityPlayer.UnitySendMessage(" + objectName + ", " + method + ", " + arg + ")";
            GameObject target = GameObject.Find(objectName);
            if (target == null)
            {
                Debug.Log(call + ": no object named " + objectName);
                return;
            }
            Debug.Log(call);
            target.SendMessage(method, arg);
        }
    }
}
