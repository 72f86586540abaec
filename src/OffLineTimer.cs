using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 网络时间与离线时长: Off 记下下线时间, Up 上线时给出离线了多久
/// </summary>
public class OffLineTimer : UnityDoDesSingle<OffLineTimer>
{
    const string OffLineTimeKey = "OffLineTime";
    const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

    /// <summary>
    /// quan.suning.com/getSysTime.do 的返回
    /// </summary>
    [Serializable]
    public class WebTime
    {
        public string sysTime2;
    }

    /// <summary>
    /// 最近一次取到的时间
    /// </summary>
    private DateTime currTime = DateTime.Now;

    /// <summary>
    /// Reads an HTTP Date header (e.g. "Tue, 01 Jun 2021 08:00:00 GMT") as local time;
    /// DateTime.MinValue when it cannot be read.
    /// </summary>
    public static DateTime GMT2Local(string gmt)
    {
        DateTime time;
        return DateTime.TryParse(gmt, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out time) ? time : DateTime.MinValue;
    }

    /// <summary>
    /// 获取网络时间: 先取苏宁时间, 失败再取百度的 Date 头, 都失败用本机时间
    /// </summary>
    public IEnumerator GetCurrtime(Action<DateTime> onTime)
    {
        DateTime time = DateTime.MinValue;
        WWW www = new WWW("http://quan.suning.com/getSysTime.do");
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            try
            {
                time = Convert.ToDateTime(JsonUtility.FromJson<WebTime>(www.text).sysTime2);
            }
            catch (Exception)
            {
            }
        }
        if (time == DateTime.MinValue)
        {
            WWW baiduwww = new WWW("https://www.baidu.com");
            yield return baiduwww;
            string date;
            if (string.IsNullOrEmpty(baiduwww.error) && baiduwww.responseHeaders != null && baiduwww.responseHeaders.TryGetValue("DATE", out date))
            {
                time = GMT2Local(date);
            }
        }
        currTime = time == DateTime.MinValue ? DateTime.Now : time;
        onTime?.Invoke(currTime);
    }

    /// <summary>
    /// 上线: 取网络时间, 回调离线时长 (TimeSpan, 没有下线记录时为 0)
    /// </summary>
    public void Up(Action<object> onOffline)
    {
        StartCoroutine(GetCurrtime(now =>
        {
            string offTime = PlayerPrefs.GetString(OffLineTimeKey, "");
            TimeSpan offline = string.IsNullOrEmpty(offTime) ? TimeSpan.Zero : now - DateTime.ParseExact(offTime, TimeFormat, CultureInfo.InvariantCulture);
            onOffline?.Invoke(offline);
        }));
    }

    /// <summary>
    /// 下线: 记下最近取到的时间
    /// </summary>
    public void Off()
    {
        PlayerPrefs.SetString(OffLineTimeKey, currTime.ToString(TimeFormat, CultureInfo.InvariantCulture));
    }
}
