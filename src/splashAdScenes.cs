/*
 * Loads and shows a splash ad by calling static methods of a Java helper class. Each call is
 * wrapped in an AndroidJavaRunnable and posted through the activity's runOnUiThread, so the Java
 * code runs on the Android UI thread.
 */
using UnityEngine;
using UnityEngine.UI;

public class splashAdScenes 
{
    public static void ShowSplash(AndroidJavaObject active)
    {
        AndroidJavaRunnable showSplash = delegate ()
        {
            AndroidJavaObject m_jo = new AndroidJavaClass("com.test.ad.demo.SplashAdShowTool");

          
            m_jo.CallStatic("ShowSpl", active);
        };
        active.Call("runOnUiThread", showSplash);
    }

    public static void LoadSplash(AndroidJavaObject active)
    {
        AndroidJavaRunnable loadSplash = delegate ()
        {
            AndroidJavaObject m_jo = new AndroidJavaClass("com.test.ad.demo.SplashAdShowTool");
            m_jo.CallStatic("Load", active);
        };
        active.Call("runOnUiThread", loadSplash);
    }
}
