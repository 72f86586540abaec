using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using UnityEngine;
using Xunit;
using static GameHost;

/// <summary>The daily reset, the remote config and the analytics.</summary>
public class DailyConfigTests
{

    /// <summary>
    /// A second server stand-in whose clock is shifted (GAME_SERVER_TIME_OFFSET_HOURS); while it
    /// lives the game's addresses point at it, so the game reads its Date header.
    /// </summary>
    sealed class ShiftedClock : IDisposable
    {
        readonly Process server;

        public ShiftedClock(double hours)
        {
            server = GameHost.LaunchServer(null, hours, out string url);
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameHost.ServerUrl);
            server.Kill();
        }
    }

    static int[] EverydayProgress() =>
        GameDataManager.Get.GameTaskModel.everydayTask.Select(t => t.condition[0].nowAmount).ToArray();

    [Fact]
    public void ServerClockPassingMidnightStartsANewDay()
    {
        // A phone set to a 12-hour locale ("2:35:08 PM").
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
        try
        {
            PassMidnight();
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    static void PassMidnight()
    {
        using var host = new GameHost();
        host.Start();
        // Today's counts: wheel spins used, a bubble packet, ads, online awards, "play" task progress.
        PlayerPrefs.SetInt("LuckyDrow", 3);
        BubbleHbItem.GetBubbleHbNum = 5;
        GameDataManager.Get.GameDataModel.DayLookAdSumNum = 4;
        OnLineTimeManagerScript.OnLineGetAwardCount = 2;
        UnityDoDesSingle<TaskManager>.Get.RefreshTask(new TaskArgs { sign = "play", amount = 2 });
        Engine.Wait(1.5f);
        Assert.Contains(2, EverydayProgress());

        // The server's clock now reads two seconds past the coming midnight.
        double hours = (DateTime.Today.AddDays(1) - DateTime.Now).TotalHours + 2 / 3600.0;
        using (new ShiftedClock(hours))
            Engine.Wait(1.5f);

        Assert.StartsWith(DateTime.Today.AddDays(1).ToString("yyyy/M/d ", CultureInfo.InvariantCulture), WEBTimeManagerScript.CurrentTime);
        Assert.Equal(20, PlayerPrefs.GetInt("LuckyDrow"));
        Assert.Equal(0, BubbleHbItem.GetBubbleHbNum);
        Assert.Equal(0, GameDataManager.Get.GameDataModel.DayLookAdSumNum);
        Assert.Equal(0, OnLineTimeManagerScript.OnLineGetAwardCount);
        // The online time counts from the new day's start, not from the session's time of day.
        Assert.InRange(WEBTimeManagerScript.CurrentOnLineTime, 0, 60);
        Assert.Equal(new int[8], EverydayProgress());
    }

    [Fact]
    public void ServerAskingForARestartRestartsTheApp()
    {
        using var host = new GameHost(Config(new JsonObject { ["needReStartApp"] = 1 }));
        host.Start();
        int restarts = com.unity3d.player.UnityPlayerActivity.Restarts;
        UnityDoDesSingle<HttpTool>.Get.RefreshReStartApp();
        Engine.Wait(3);
        Assert.Equal(restarts + 1, com.unity3d.player.UnityPlayerActivity.Restarts);
        Assert.Equal(1, PlayerPrefs.GetInt("needReStartApp"));
    }

    [Fact]
    public void NextDayDealsFreshDailyTasks()
    {
        using var host = new GameHost();
        host.Start();
        UnityDoDesSingle<TaskManager>.Get.RefreshTask(new TaskArgs { sign = "play", amount = 2 });

        GameManager.Ins.NextDay();

        Assert.Equal(new int[8], EverydayProgress());
    }

    [Fact]
    public void ConfigWithoutTheFeedKeysStillReachesEveryReceiver()
    {
        using var host = new GameHost(Config(new JsonObject { ["adFeed"] = null, ["adFeedNum"] = null, ["NewUserRedPacket"] = 777 }));
        host.SignIn();
        Assert.Equal(777, GameManager.OneHBAward);
    }

    [Fact]
    public void AnalyticsReachUmengTalkingDataAndX1()
    {
        using var host = new GameHost();
        Umeng.Analytics.Events.Clear();
        TalkingDataGA.Events.Clear();
        com.solrezo.x1.x1Tool.Reports.Clear();
        host.SignIn();
        string token = GameDataManager.Get.GameDataModel.Token;

        // The login starts each SDK with the server's group as the channel and the user id.
        Assert.Contains("StartWithAppKeyAndChannelId UMENG_APP_KEY default", Umeng.Analytics.Events);
        Assert.Contains("OnStart YOUR_TD_APP_ID default", TalkingDataGA.Events);
        Assert.Contains("SNCCLOGIN", com.solrezo.x1.x1Tool.Reports);
        Assert.Contains("SNCCSetUserId " + token, com.solrezo.x1.x1Tool.Reports);

        // A rewarded video (the home online red packet) and the eight-tap red packet.
        var log = new StringWriter();
        TextWriter stderr = Console.Error;
        Console.SetError(log);
        try
        {
            Engine.Tap(Home + "onelineAward");
            Engine.Wait(2);
        }
        finally { Console.SetError(stderr); }
        for (int i = 0; i < 8; i++)
            Engine.Tap(Home + "ContinuousClick/ContinuousClickHB/ContinuousClickHBBut");

        Assert.Contains(TalkingDataGA.Events, e => e.StartsWith("OnEvent report_rewardad_load {appcode="));
        Assert.Contains(TalkingDataGA.Events, e => e.StartsWith("OnEvent report_rewardad_show_new_user {appcode="));
        // The server hears the view under the same network placement id as a click.
        Assert.Matches("\"evt_type\":\"view\",\"ad_type\":1,\"platform\":\"[^\"]*\",\"slotid\":\"standin_sn_reward_100220\"", log.ToString());
        Assert.Contains("SNCCShow standin_sn_reward_100220,15,REWARD_VIDEO", com.solrezo.x1.x1Tool.Reports);
        Assert.Contains("SNCCTopOnShow 15,REWARD_VIDEO,sn_reward_100220,standin_sn_reward_100220,30", com.solrezo.x1.x1Tool.Reports);
        Assert.Contains("Event ContinuousClicksRedNum", Umeng.Analytics.Events);
    }
}
