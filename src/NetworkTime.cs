/*
 * Keeps the static Time field updated from the Date header of a web response. Once per second,
 * DelayedUtility's loop starts a GET request. A successful response's header is converted to local
 * time by GMT2Local.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.Networking;

public class NetworkTime : MonoBehaviour
{
    public static DateTime Time;

    private void Start()
    {
        // The loop runs on the DelayedUtility singleton, so it does not stop if this object's
        // coroutines are stopped.
        DelayedUtility.Get.DelayedWhileFunc(GetTime, 1);
        DontDestroyOnLoad(gameObject);
    }

    private void GetTime()
    {
        StartCoroutine(GetNetWorkTime());
    }

    private IEnumerator GetNetWorkTime()
    {
        using UnityWebRequest www = UnityWebRequest.Get("https://www.baidu.com");
        yield return www.SendWebRequest();
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            //请求Response Headers中DATE:获取的就是服务器的时间  
            Dictionary<string, string> dict = www.GetResponseHeaders();
            string key = "DATE";
            string time = null;
            if (dict != null && dict.ContainsKey(key))
            {
                dict.TryGetValue(key, out time);
            }
            // A null header is only logged: GMT2Local then throws inside its try block and returns
            // DateTime.MinValue, which is stored.
            if (time == null)
            {
                Debug.Log("DATE is null");
            }
            Time = GMT2Local(time);
        }

    }

    public DateTime GMT2Local(string gmt)
    {
        DateTime dt = DateTime.MinValue;
        try
        {
            string pattern = "";
            // Text carrying a "+0" offset has "GMT" removed and is parsed with an offset pattern;
            // the check below then no longer finds "GMT".
            if (gmt.IndexOf("+0") != -1)
            {
                gmt = gmt.Replace("GMT", "");
                pattern = "ddd, dd MMM yyyy HH':'mm':'ss zzz";
            }
            if (gmt.ToUpper().IndexOf("GMT") != -1)
            {
                pattern = "ddd, dd MMM yyyy HH':'mm':'ss 'GMT'";
            }
            // Text matching neither pattern falls back to Convert.ToDateTime under the current
            // culture, and any parse failure leaves DateTime.MinValue.
            if (pattern != "")
            {
                // AdjustToUniversal yields UTC, and ToLocalTime then converts to the device's
                // local time.
                dt = DateTime.ParseExact(gmt, pattern, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal);
                dt = dt.ToLocalTime();
            }
            else
            {
                dt = Convert.ToDateTime(gmt);
            }
        }
        catch
        {
        }
        return dt;
    }
}
