// Stand-in for com.unity3d.player.UnityPlayer (Unity's Android player, Java side): the current
// activity and UnitySendMessage, by which Java code calls a method on a named GameObject.
using UnityEngine;

namespace com.unity3d.player
{
    public static class UnityPlayer
    {
        public static UnityPlayerActivity currentActivity = new UnityPlayerActivity();

        public static void UnitySendMessage(string goName, string method, string arg)
        {
            GameObject go = GameObject.Find(goName);
            if (go == null)
            {
                Debug.LogWarning("UnitySendMessage: object " + goName + " not found");
                return;
            }
            go.SendMessage(method, arg);
        }
    }
}
