/*
 * Static bridge to Java methods on the current Android activity, which is fetched from UnityPlayer
 * once and cached. Each public method calls one activity method with fixed or passed arguments. It
 * relies on AndroidJavaClass, so it only works in an Android player.
 */
using UnityEngine;

public class RangersAppLog
{
    private static AndroidJavaObject activity;
    public static AndroidJavaObject GetActivity()
    {
        if (activity == null)
        {
            //unity此处调用java中的静态变量
            AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            //unity此处获取UnityPlayer中currentActivity对象
            activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return activity;
    }
    //初始化
    public static void Init(string id, string packgename)
    {
        GetActivity().Call("initRangersA", new object[] { id, packgename });
    }
    //注册调用
    public static void EventRegister()
    {
        GetActivity().Call("EventRegister", new object[] { "wechat", true });
    }
    //付费调用
    public static void EventPurchase()
    {
        GetActivity().Call("EventPurchase", new object[] { "gift", "flower", "008", 1, "wechat", "¥", true, 1 });
    }

}
