using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class Tool
{
    static AndroidJavaObject activity;
    internal static AndroidJavaObject GetActivity()
    {
        if (activity is null)
        {
            var unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }
        return activity;
    }

    public static IEnumerator DelayedOpenGo(GameObject go, float delayedtime)
    {
        yield return new WaitForSeconds(delayedtime);
        go.SetActive(true);
    }
    public static IEnumerator DelayedAction(Action action, float delayedtime)
    {
        yield return new WaitForSeconds(delayedtime);
        action?.Invoke();
    }

    public static void Shark()
    {
        Debug.Log("zhendongle ");
        var unityPlayer = new AndroidJavaClass("com.solrezo.install.GetAppTool");
        unityPlayer.CallStatic("SharkVibrator", GetActivity());

    }

    public static void Zhuanwenjian(string str)
    {
        StringBuilder sb = new StringBuilder();
        foreach (var i in str.Split('\n'))
        {
            var a = i.Split(',');
            Debug.Log(a.Length);
            if (a.Length < 2) continue;
            sb.AppendLine(string.Format("[Remark(\"{0}\")]\n/// <summary>{1}\n///</summary>\n{2}, ", a[1], a[1], a[0]));

        }
        Debug.Log(sb);
    }

    /// <summary>
    /// 转换RMB
    /// </summary>
    /// <param name="hb">服务器金币字段</param>
    /// <returns>转换出来RMB数值</returns>
    public static float ConvertRMB(float hb)
    {

        return float.Parse((Mathf.Floor((float)(hb * 0.0001) * 100) / 100 * 1000 / 1000).ToString());
    }
    /// <summary>
    /// 转换时间，传进来秒，转换为分秒
    /// </summary>
    public static string TimeConversion(float num)
    {
        return string.Format("{0}:{1}", (int)((float)num / 60), ((int)num % 60).ToString("00"));
    }

    public static int GetAppSumNum()
    {
        var unityPlayer = new AndroidJavaClass("com.solrezo.install.GetAppTool");
        return unityPlayer.CallStatic<int>("GetAllAppNum", GetActivity());
    }

    public static string GetAppDevice_id()
    {
        var unityPlayer = new AndroidJavaClass("com.solrezo.install.GetAppTool");
        return unityPlayer.CallStatic<string>("GetDevice_id", GetActivity());
    }
    public static string GetAppImei_id()
    {
        var unityPlayer = new AndroidJavaClass("com.solrezo.install.GetAppTool");
        var s = unityPlayer.CallStatic<string>("GetImei", GetActivity());
        if (s == null) s = "";
        return s;
    }
    public static string GetAppImei1_id()
    {
        var unityPlayer = new AndroidJavaClass("com.solrezo.install.GetAppTool");
        var s = unityPlayer.CallStatic<string>("GetImei1", GetActivity());
        if (s == null) s = "";
        return s;
    }
    public static string GetAppOaid()
    {
        var unityPlayer = new AndroidJavaClass("com.solrezo.install.GetAppTool");
        return unityPlayer.CallStatic<string>("GetOaid", GetActivity());
    }
    public static string GetChannelName()
    {
        var unityPlayer = new AndroidJavaClass("com.solrezo.install.GetAppTool");
        var s = unityPlayer.CallStatic<string>("GetchannelName", GetActivity());
        if (string.IsNullOrEmpty(s)) return "无渠道";
        return s;
    }

    /// <summary>
    /// 目标点设备
    /// </summary>
    public static string getProductUserAgent()
    {
        var unityPlayer = new AndroidJavaClass("com.solrezo.install.GetAppTool");
        return unityPlayer.CallStatic<string>("getProductUserAgent", GetActivity());
    }
    public static string getSystemModel()
    {
        var unityPlayer = new AndroidJavaClass("com.solrezo.install.GetAppTool");
        return unityPlayer.CallStatic<string>("getSystemModel");
    }
    /// <summary>
    /// 获取时间戳
    /// </summary>
    public static double GetTimeStamp()
    {
        // 当地时区
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        double timeStamp = (DateTime.Now - startTime).TotalSeconds; //相差秒数
        return timeStamp;
    }
    /// <summary>
    /// 转化一个时间戳为DateTime
    /// </summary>
    /// <param name="timeStamp">时间戳</param>
    public static DateTime ConvertLongToDateTime(long timeStamp)
    {
        DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
        long lTime = long.Parse(timeStamp + "0000000");
        TimeSpan toNow = new TimeSpan(lTime);
        return dateTimeStart.Add(toNow);
    }
    /// <summary>
    /// DateTime时间格式转换为秒级时间戳
    /// </summary>
    public static long ConvertDateTimeToLong(DateTime dateTime)
    {
        DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)); // 当地时区
        TimeSpan toNow = dateTime.Subtract(dateTimeStart);
        return Convert.ToInt64(toNow.TotalSeconds);
    }
}
