using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

/// <summary>
/// 连续签到
/// </summary>
public class ContinuousSignIn
{
    /// <summary>
    /// Maps the signed-day count to that day's cash: counts 0–8 give 5 and counts 9–15 give 50.
    /// DayHaveNum reads counts past 15 as 15.
    /// </summary>
    public static Dictionary<int, int> MoneyToDay = new Dictionary<int, int> {
        {0,5 },
        { 1, 5 },
        { 2, 5 },
        { 3, 5 },
        { 4, 5 },
        { 5, 5 },
        { 6, 5 },
        { 7, 5 },
        { 8, 5 },
        { 9, 50 },
        { 10, 50 },
        { 11, 50 },
        { 12, 50 },
        { 13, 50 },
        { 14, 50 },
        { 15, 50 },
    };
    /// <summary>
    /// 签到天数
    /// </summary>
    public static int SignDay=0;
    /// <summary>
    /// Goes through the Tool converters, and setting it also replaces lateSignTime.
    /// </summary>
    public static long LateSignTimeLong { get => Tool.ConvertDateTimeToLong(lateSignTime); set => lateSignTime = Tool.ConvertLongToDateTime(value); }

    /// <summary>
    /// 最近签到时间
    /// </summary>
    public static DateTime lateSignTime=DateTime.MinValue;

    public static Action SignEvent;

    /// <summary>
    /// 当天可得 现金
    /// </summary>
    /// <returns></returns>
    public static int DayHaveNum()
    {
        return MoneyToDay[Math.Min(SignDay, MoneyToDay.Count - 1)];
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public static void Init()
    {
        // The streak resets only when more than two full days have passed since the last sign, and
        // this check runs only in Init.
        if (DateTime.Now.Subtract(lateSignTime).TotalDays > 2)
        {
            SignDay = 0;
        }
        
    }

    /// <summary>
    /// 签到
    /// </summary>
    /// <returns></returns>
    public static bool Sign()
    {
        // A day here is a rolling 24 hours, not a calendar day. For example, signing at 23:00
        // blocks signing again until 23:00 the next day.
        if (DateTime.Now.Subtract(lateSignTime).TotalDays < 1)
        {
            Tooltip.ShowTooltip("今天已经签到过了");
            return false;
        }
        SignDay++;
        // The time is set before the upload so that the upload carries both the new time and the
        // new count.
        lateSignTime = DateTime.Now;
        UploadingGameData();
        SignEvent?.Invoke();
        return true;
    }

    /// <summary>
    /// 当天是否是签到
    /// </summary>
    /// <returns></returns>
    public static bool DayIsSign()
    {
        return  DateTime.Now.Subtract(lateSignTime).TotalDays < 1;
    }

    private static void UploadingGameData()
    {
        /*显示连续签到状态*/
        JsonData jdata = new JsonData();
        jdata["SignLastTime"] = LateSignTimeLong.ToString();
        jdata["SignNum"] = SignDay;
        HttpTool.Get.UploadingGameData(jdata);
    }

    public static string GetDes()
    {

        return string.Format("提现5元，需要连续签到10天\n当签到：{0} / 10", SignDay);
    }
}
