// Stands in for the Android player's UnityPlayer.UnitySendMessage: how every native answer reaches
// the game, as a message with one string argument to the GameObject of that name.
using UnityEngine;

namespace AVAndroidInterface
{
    public static class UnityPlayer
    {
        public static void UnitySendMessage(string objectName, string method, string arg)
        {
            GameObject target = GameObject.Find(objectName);
            if (target == null)
            {
                Debug.Log("UnityPlayer.UnitySendMessage(" + objectName + ", " + method + ", " + arg + "): no object named " + objectName);
                return;
            }
            Debug.Log("UnityPlayer.UnitySendMessage(" + objectName + ", " + method + ", " + arg + ")");
            target.SendMessage(method, arg);
        }
    }
}
