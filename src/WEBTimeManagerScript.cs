using UnityEngine;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps the server-reported clock in PlayerPrefs, resets daily data when the date moves on, and
/// counts today's online seconds.
/// </summary>
public class WEBTimeManagerScript : MonoBehaviour
{
    
    /// <summary>
    /// Online seconds carried over from earlier sessions today. SaveOnLineTime adds this session's
    /// seconds to it, and a new day zeroes it.
    /// </summary>
    public static int LastUpLineTimerOnLine;

    /// <summary>
    /// Null until the first server time has been recorded, so callers test for null rather than for
    /// an empty string.
    /// </summary>
    public static string CurrentTime { 
        get
        {
            if (!PlayerPrefs.HasKey("CurrentTime"))
            {
                return null;
            }
            return PlayerPrefs.GetString("CurrentTime");
        }
        set { PlayerPrefs.SetString("CurrentTime", value); }

    }

    public static string LastOnLineTime
    {
        get
        {
            // The stored key differs from the property name. Renaming it would lose every saved
            // value.
            if (!PlayerPrefs.HasKey("ListOnLineTime"))
            {
                return null;
            }
            return PlayerPrefs.GetString("ListOnLineTime");
        }
        set { PlayerPrefs.SetString("ListOnLineTime", value); }
    }

    public static int CurrentOnLineTime
    {
        get { return PlayerPrefs.GetInt("CurrentOnLineTime", 0); }
        set { PlayerPrefs.SetInt("CurrentOnLineTime", value); }
    }

    private void Awake()
    {
        LastUpLineTimerOnLine = CurrentOnLineTime;
        count = 0;
    }

    private void Start()
    {
        Application.targetFrameRate = 60;
        LastUpLineTimerOnLine = CurrentOnLineTime;
        // Kept across scene loads so polling and online counting continue.
        DontDestroyOnLoad(this.gameObject);
    }
    string url1 = "https://www.baidu.com";
    float timerCD = 1;
    public string startTimer_BeiJing;
    private void Update()
    {
        // Once the counter passes timerCD (1 s), a request goes out if the network is reachable.
        // The counter restarts either way.
        if (time <= timerCD)
        {
            time += Time.deltaTime;
        }
        else
        {
            getServerTime();
            time = 0;
        }
    }
    int count;
    float time;
    int tempCount;
    public void getServerTime()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {             
            StartCoroutine(IServerTime(url1));
        }
    }

    System.Collections.IEnumerator IServerTime(string url){
            using WWW www =  new WWW(url);
            yield return www;
            if( www.isDone && string.IsNullOrEmpty(www.error) )
            {     
                System.Collections.Generic.Dictionary<string, string> responseHeaders = www.responseHeaders;
                string k = "DATE";
                string headerValue = null;
                if(responseHeaders!=null &&  responseHeaders.ContainsKey(k)){
                    responseHeaders.TryGetValue(k, out headerValue);
                }

                if (headerValue == null)
                {
                    Debug.Log("DATE is null");
                   yield break ;
                }
                RecordTime(headerValue);
            }
          
    }
    /// <summary>
    /// Turns a header date such as "ddd, dd MMM yyyy HH:mm:ss GMT" into device local time, so
    /// 16:00:00 GMT at UTC+8 becomes 00:00:00 the next day. Any parse failure returns
    /// DateTime.MinValue.
    /// </summary>
    public DateTime GMT2Local(string gmt)
    {
        DateTime _dt = DateTime.MinValue;
        try
        {
            string pattern = "";            
            if (gmt.IndexOf("+0") != -1)
            {
                gmt = gmt.Replace("GMT", "");
                pattern = "ddd, dd MMM yyyy HH':'mm':'ss zzz";
            }

            if (gmt.ToUpper().IndexOf("GMT") != -1)
            {
                pattern = "ddd, dd MMM yyyy HH':'mm':'ss 'GMT'";
            }

            if (pattern != "")
            {
                _dt = DateTime.ParseExact(gmt, pattern, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AdjustToUniversal);
                _dt = _dt.ToLocalTime();
            }
            else
            {
                _dt = Convert.ToDateTime(gmt);
            }
        }
        catch { }
        return _dt;
    }
    public  void RecordTime(string _value)
    {
        // Stored as "yyyy/M/d H:mm:ss" whatever the device culture. GetTimeSqite expects the date
        // fields first, with hour, minute and second at indexes 3 to 5.
        CurrentTime = GMT2Local(_value).ToString("yyyy/M/d H:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
        // The first time recorded in this run is the session start for online counting.
        if (count == 0)
        {
            startTimer_BeiJing = CurrentTime;
            count = 1;
        }
        // With no stored baseline (first run), the current time becomes the baseline instead of
        // triggering a reset.
        if (LastOnLineTime != null && CurrentTime != null)
        {
            IsTwoDay();
        }
        else if (LastOnLineTime == null)
        {
            LastOnLineTime = CurrentTime;
        }
        if (CurrentTime != null)
        {
            SaveOnLineTime();
        }
    }

    /// <summary>
    /// On a new day, clears online time and award count, reinitialises daily data and moves the
    /// baseline and this session's start to now. The main view is redrawn only if it is already shown.
    /// </summary>
    public void IsTwoDay()
    {
        if (WeatherSetSinginDay())
        {
            CurrentOnLineTime = 0;
            LastUpLineTimerOnLine = 0;
            startTimer_BeiJing = CurrentTime;
            OnLineTimeManagerScript.OnLineGetAwardCount = 0;
            UnityDoDesSingle<GameDataManager>.Get.EveryDataInitialization();
            LastOnLineTime = CurrentTime;
            if (GameManager.IsGoMain)
            {
                UnityDoDesSingle<GameDataManager>.Get.InitView();
            }
        }
    }

    //判断是否为第二天
    public bool WeatherSetSinginDay()
    {
        string _currentTime = CurrentTime;
        string _lastTime = LastOnLineTime;
        int[] _currentDate = GetTimeSqite(_currentTime);
        int[] _lastdate = GetTimeSqite(_lastTime);

        // Compares only the fields before the last three (hour, minute, second). Any field larger
        // than the stored one counts as a new day.
        for (int i = 0; i < _currentDate.Length-3; i++)
        {
            if (_currentDate[i] > _lastdate[i])
            {
                return true;
            }
        }
        return false;
    }

    //spilt解析数据
    private static int[] GetTimeSqite(string _str)
    {
        // Splits on space, '/' or ':'. Every piece must be numeric, or int.Parse throws.
        string pattern = @"[ ]|[/]|[:]";

        string[] str = System.Text.RegularExpressions.Regex.Split(_str, pattern);

        int[] curTime = new int[str.Length];
        for (int i = 0; i < str.Length; i++)
        {
            curTime[i] = int.Parse(str[i]);
        }
        return curTime;
    }

    private void SaveOnLineTime() {
        // Counting stops once today's total passes 30 * 60 = 1800 seconds.
        if (CurrentOnLineTime > 30 * 60)
        {
            return;
        }

        int[] currentDate = GetTimeSqite(CurrentTime);
        int[] startTime = GetTimeSqite(startTimer_BeiJing);
        int currentSec = CountSec(currentDate[3], currentDate[4], currentDate[5]);
        int startTimeSec = CountSec(startTime[3], startTime[4], startTime[5]);
        // Uses time of day only. For example, a start of 10:00:00, now 10:05:30 and 600 carried
        // seconds give 330 + 600 = 930.
        CurrentOnLineTime = currentSec - startTimeSec + LastUpLineTimerOnLine;
    }

    /// <summary>
    /// 计算总合秒
    /// </summary>
    private int CountSec(int hour, int minute, int sec)
    {
        return (hour * 60 + minute) * 60 + sec;
    }
}
