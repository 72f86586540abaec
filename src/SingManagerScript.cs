/*
 * Keeps the check-in state in PlayerPrefs: the number of claimed days and the last claim time as a
 * string. WeatherSinginDay decides whether a new claim day has come by splitting the current and
 * last times on spaces, slashes and colons into numbers and comparing them.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

//签到管理器
public class SingManagerScript : WEBTimeManagerScript
{
    /// <summary>
    /// 签到次数
    /// </summary>
    public static int SingInNumber
    {
        get
        {
            // A missing key reads as 0 without being written.
            if (!PlayerPrefs.HasKey("SingInNumber"))
            {
                return 0;
            }

            return PlayerPrefs.GetInt("SingInNumber");
        }
        set { PlayerPrefs.SetInt("SingInNumber", value); }
    }

    //被签到时间
    public static string LastSingInTime
    {
        get
        {
            // Null until the first claim stores a time.
            if (!PlayerPrefs.HasKey("LastSingInTime"))
            {
                Debug.Log("当前时间未初始化");
                return null;
            }

            return PlayerPrefs.GetString("LastSingInTime");
        }
        set { PlayerPrefs.SetString("LastSingInTime", value); }
    }

    /// <summary>
    /// Callers test SingInNumber == 0 first, because Regex.Split throws on the null last time that
    /// exists before any claim.
    /// </summary>
    public static bool WeatherSinginDay()
    {
        var currentTime = GetTimeSqite(CurrentTime);

        var LastSingInTime2 = GetTimeSqite(LastSingInTime);

        // The last three numbers are left out, so for a six-part time only the first three are
        // compared; the result is true as soon as any compared number of the current time is
        // larger than the same number of the last claim.
        for (int i = 0; i < currentTime.Length - 3; i++)
        {
            if (currentTime[i] > LastSingInTime2[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// int.Parse throws on any non-numeric piece, including the empty piece that two adjacent
    /// separators produce.
    /// </summary>
    private static int[] GetTimeSqite(string _str)
    {
        string strSplit = "[ ]|[/]|[:]";
        string[] strNum = Regex.Split(_str, strSplit);
        int[] _intArray = new int[strNum.Length];
        for (int i = 0; i < strNum.Length; i++)
        {
            _intArray[i] = int.Parse(strNum[i]);
        }

        return _intArray;
    }
}
