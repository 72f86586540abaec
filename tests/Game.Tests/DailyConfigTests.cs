using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class DailyConfigTests
{
    readonly ITestOutputHelper output;
    public DailyConfigTests(ITestOutputHelper output) { this.output = output; }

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
            info.Environment["GAME_SERVER_TIME_OFFSET_HOURS"] = hours.ToString(System.Globalization.CultureInfo.InvariantCulture);
            server = Process.Start(info);
            while (!server.StandardOutput.ReadLine().Contains("listening")) { }
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
        }
        public void Dispose()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameHost.ServerUrl);
            server.Kill();
        }
    }

    void Dump(string label)
    {
        var m = GameDataManager.Get.GameDataModel;
        output.WriteLine(label + ": CT=" + PlayerPrefs.GetString("CurrentTime") + " | LOT=" + PlayerPrefs.GetString("ListOnLineTime") + " | online=" + WEBTimeManagerScript.CurrentOnLineTime
            + " LuckyDrow=" + PlayerPrefs.GetInt("LuckyDrow", -1) + " DayLook=" + m.DayLookAdSumNum + " bubble=" + BubbleHbItem.GetBubbleHbNum
            + " tasks=" + GameDataManager.Get.GameTaskModel.everydayTask.Count + " prog=" + string.Join(",", GameDataManager.Get.GameTaskModel.everydayTask.Select(t => t.condition[0].nowAmount))
            + " onlineAward=" + UnityDoDesSingle<OnLineAward>.Get.GetresidueDegree());
    }

    static string Config(string edits)
    {
        var options = new System.Text.Json.JsonDocumentOptions { CommentHandling = System.Text.Json.JsonCommentHandling.Skip };
        var config = System.Text.Json.Nodes.JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "server", "config.json")), null, options).AsObject();
        foreach (var pair in System.Text.Json.Nodes.JsonNode.Parse(edits).AsObject().ToList())
        {
            config.Remove(pair.Key);
            if (pair.Value != null) config[pair.Key] = pair.Value.DeepClone();
        }
        string path = Path.Combine(Path.GetTempPath(), "config-" + Guid.NewGuid().ToString("N") + ".json");
        File.WriteAllText(path, config.ToJsonString());
        return path;
    }

    [Fact]
    public void Scratch2()
    {
        string wave = "{\"GatherConfig\":[{\"CreateTime\":1,\"RoldenNum\":12,\"GreenNum\":0,\"RedpacketNum\":0}]}";
        using var host = new GameHost(Config("{\"DaySpeedUpNumMax\":0,\"newGatherConfigModel\":" + System.Text.Json.JsonSerializer.Serialize(wave) + ",\"oldGatherConfigModel\":" + System.Text.Json.JsonSerializer.Serialize(wave) + "}"));
        host.SignIn();
        var grids = "UIRoot/Default/HomeMainPlane(Clone)/GatherCore/grids/";
        output.WriteLine(Engine.Screen());
        var cells = GatherCore.GameCoreDataModel.GatherDataModel.gridItemEnums;
        for (int i = 0; i < 12; i++)
            if (cells != null && cells[i] != GridItemEnum.Null) { Engine.Tap(grids + "HomeGridItem" + i); Engine.Wait(0.2f); }
        output.WriteLine(Engine.Screen());
        Engine.Tap("UIRoot/Default/HomeMainPlane(Clone)/GatherCore/interval/speed_up_button");
        output.WriteLine(Engine.Screen());
    }

    [Fact]
    public void ScratchX()
    {
        using var host = new GameHost();
        host.Start();
        var m = GameDataManager.Get.GameDataModel;
        PlayerPrefs.SetInt("LuckyDrow", 3); m.DayLookAdSumNum = 4; BubbleHbItem.GetBubbleHbNum = 5;
        UnityDoDesSingle<TaskManager>.Get.RefreshTask(new TaskArgs { sign = "play", amount = 2 });
        Engine.Wait(1.5f);
        Dump("before");
        double hours = (DateTime.Today.AddDays(1) - DateTime.Now).TotalHours + 1 / 3600.0;
        using (new ShiftedClock(hours))
        {
            System.Threading.Thread.Sleep(1500);
            Engine.Wait(1.5f);
            Dump("after");
            System.Threading.Thread.Sleep(1500);
            Engine.Wait(1.5f);
            Dump("after2");
        }
        UnityDoDesSingle<TaskManager>.Get.RefreshTask(new TaskArgs { sign = "play", amount = 2 });
        PlayerPrefs.SetInt("LuckyDrow", 3); m.DayLookAdSumNum = 4; BubbleHbItem.GetBubbleHbNum = 5;
        GameManager.Ins.NextDay();
        Engine.Wait(0.5f);
        Dump("nextday");
        output.WriteLine(Engine.Screen());
    }
}
