using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using LitJson;
using UnityEngine;
using Xunit;

/// <summary>The daily reset, the remote config and the analytics.</summary>
public class DailyConfigTests : IDisposable
{
    const string Home = "UIRoot/Default/HomeMainPlane(Clone)/";
    static string DefaultConfig => Path.Combine(AppContext.BaseDirectory, "server", "config.json");

    /// <summary>
    /// A second server stand-in whose clock is shifted (GAME_SERVER_TIME_OFFSET_HOURS); while it
    /// lives the game's addresses point at it, so the game reads its Date header.
    /// </summary>
    sealed class ShiftedClock : IDisposable
    {
        readonly Process server;

        public ShiftedClock(double hours)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "server", "GameServer.dll"));
            info.ArgumentList.Add(port.ToString());
            info.Environment["GAME_SERVER_TIME_OFFSET_HOURS"] = hours.ToString(CultureInfo.InvariantCulture);
            server = Process.Start(info);
            string line;
            while ((line = server.StandardOutput.ReadLine()) != null && !line.Contains("listening")) { }
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameHost.ServerUrl);
            server.Kill();
        }
    }

    /// <summary>The server's config.json with some keys replaced (a null value removes the key), as a temp file.</summary>
    static string Config(JsonObject edits)
    {
        var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip };
        var config = JsonNode.Parse(File.ReadAllText(DefaultConfig), null, options).AsObject();
        foreach (var edit in edits.ToList())
        {
            config.Remove(edit.Key);
            if (edit.Value != null) config[edit.Key] = edit.Value.DeepClone();
        }
        string path = Path.Combine(Path.GetTempPath(), "config-" + Guid.NewGuid().ToString("N") + ".json");
        File.WriteAllText(path, config.ToJsonString());
        return path;
    }

    /// <summary>
    /// Engine.Reset stands for a new process, but the game's statics outlive it: the config
    /// receivers get the default config back, and GatherCore forgets that a daily reset ran (else
    /// the next test's login repeats it before the main scene exists).
    /// </summary>
    public void Dispose()
    {
        InitConfigTool.Init(typeof(InitConfigAttribute), JsonMapper.ToObject(File.ReadAllText(DefaultConfig)));
        typeof(GatherCore).GetField("isDailyReset", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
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
    public void NextDayDealsFreshDailyTasks()
    {
        using var host = new GameHost();
        host.Start();
        UnityDoDesSingle<TaskManager>.Get.RefreshTask(new TaskArgs { sign = "play", amount = 2 });

        GameManager.Ins.NextDay();

        Assert.Equal(new int[8], EverydayProgress());
    }

    [Fact]
    public void ServedSpeedUpCapStopsTheSpeedUp()
    {
        // One wave of twelve gold cells, and no speed-ups a day.
        string wave = "{\"GatherConfig\":[{\"CreateTime\":15,\"RoldenNum\":12,\"GreenNum\":0,\"RedpacketNum\":0}]}";
        using var host = new GameHost(Config(new JsonObject
        {
            ["DaySpeedUpNumMax"] = 0, ["newGatherConfigModel"] = wave, ["oldGatherConfigModel"] = wave
        }));
        host.SignIn();
        for (int i = 0; i < 12; i++)
            Engine.Tap(Home + "GatherCore/grids/HomeGridItem" + i);
        Engine.Wait(0.5f);

        Assert.Equal("0", Engine.Find(Home + "GatherCore/interval/speed_up_button/speed_up_num_text").GetComponent<UnityEngine.UI.Text>().text);
        Engine.Tap(Home + "GatherCore/interval/speed_up_button");
        Assert.Contains("今日超级加速以达到上限！", Engine.Screen());
        Assert.NotEqual(0, GatherCore.GameCoreDataModel.NextHatchTime);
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
        Engine.Tap(Home + "onelineAward");
        Engine.Wait(2);
        for (int i = 0; i < 8; i++)
            Engine.Tap(Home + "ContinuousClick/ContinuousClickHB/ContinuousClickHBBut");

        Assert.Contains(TalkingDataGA.Events, e => e.StartsWith("OnEvent report_rewardad_show_new_user {appcode="));
        Assert.Contains("SNCCShow standin_sn_reward_100220,15,REWARD_VIDEO", com.solrezo.x1.x1Tool.Reports);
        Assert.Contains("SNCCTopOnShow 15,REWARD_VIDEO,sn_reward_100220,standin_sn_reward_100220,30", com.solrezo.x1.x1Tool.Reports);
        Assert.Contains("Event ContinuousClicksRedNum", Umeng.Analytics.Events);
    }
}
