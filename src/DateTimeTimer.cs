using System;
using UnityEngine;

public struct SecondsTime
{
    /// <summary>
    /// 秒数
    /// </summary>
    TimeSpan seconds;
    public void SetSeconds(TimeSpan seconds =default)
    {
        this.seconds = seconds;
    }
    public override string ToString()
    {
        if (seconds.TotalDays >= 1) { return String.Format("{0}", seconds.TotalDays); }
        else { return String.Format("{0}:{1}", (int)seconds.TotalMinutes, seconds.Seconds); }
    }
}

public class DateTimeTimer
{
    public string NAME;

    /// <summary>
    /// 剩余秒数
    /// </summary>
    TimeSpan secondsTime;
    /// <summary>
    /// 恢复时间
    /// </summary>
    int recoverS;
    string PlayerPrefsKey { get { return NAME + "DateTimeTimer"; } }
    System.DateTime currTime { get { return System.DateTime.Now; } }

    System.DateTime endTime
    {
        get
        {
            string time = PlayerPrefs.GetString(PlayerPrefsKey, "");
            if (string.IsNullOrEmpty(time)) return DateTime.MinValue;
            return Convert.ToDateTime(time);
        }
        set
        {
            PlayerPrefs.SetString(PlayerPrefsKey, value.ToString());
        }
    }
    public DateTimeTimer(string name, int recoverS = 0, int day = 0, int h = 0)
    {
        this.NAME = name;
        this.recoverS = day * 24 * 60 * 60 + h * 60 * 60 + recoverS;
        UpdateCurrentTime();
    }
    public  bool UpdateCurrentTime()
    {
        if (endTime!= System.DateTime.MinValue)
        {
            secondsTime =endTime.Subtract(currTime);
            if (secondsTime.TotalSeconds > 0)
            {
                return false;
            }
        }
        return true;
    }
    public TimeSpan GetTimeSpan()
    {
        UpdateCurrentTime();
        return secondsTime;
    }
    public string GetTimeString()
    {
        UpdateCurrentTime();
        if (secondsTime.TotalDays >= 1)
        {
            return secondsTime.ToString("dd") + " days";
        }
        else
        {
            return (secondsTime < TimeSpan.Zero ? TimeSpan.Zero : secondsTime).ToString("hh\\:mm\\:ss");
        }
    }

    public void Start()
    {
        if (UpdateCurrentTime())
        {
            endTime = currTime.AddSeconds(recoverS);
        }
        else
        {
            Debug.Log("正在计时中！");
        }
    }
    public void ReStart()
    {
        endTime = currTime.AddSeconds(recoverS);
        UpdateCurrentTime();
    }
}
