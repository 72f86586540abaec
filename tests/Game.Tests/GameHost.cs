using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example does: the game server stand-in on a loopback port, a fresh
/// persistentDataPath, the first scene and the player loop.
/// </summary>
public sealed class GameHost : IDisposable
{
    static Process server;
    static string serverUrl;
    public string DataPath { get; }

    public GameHost(string configFile = null)
    {
        StartServer(configFile);
        DataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        Engine.Reset(DataPath);
    }

    public static string ServerUrl => serverUrl;

    static string currentConfig;

    static GameHost()
    {
        AppDomain.CurrentDomain.ProcessExit += (s, e) => StopServer();
    }

    static void StartServer(string configFile)
    {
        if (server != null && !server.HasExited && currentConfig == configFile) return;
        StopServer();
        server = LaunchServer(configFile, null, out serverUrl);
        currentConfig = configFile;
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", serverUrl);
    }

    /// <summary>
    /// Starts the game server stand-in on a free loopback port, with another config file or a
    /// shifted clock (GAME_SERVER_TIME_OFFSET_HOURS) when given, and waits until it listens.
    /// </summary>
    public static Process LaunchServer(string configFile, double? clockOffsetHours, out string url)
    {
        int port = FreePort();
        var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
        info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "server", "GameServer.dll"));
        info.ArgumentList.Add(port.ToString());
        if (configFile != null) info.ArgumentList.Add(configFile);
        if (clockOffsetHours != null) info.Environment["GAME_SERVER_TIME_OFFSET_HOURS"] = clockOffsetHours.Value.ToString(CultureInfo.InvariantCulture);
        Process process = Process.Start(info);
        string line;
        while ((line = process.StandardOutput.ReadLine()) != null && !line.Contains("listening")) { }
        url = "http://127.0.0.1:" + port;
        return process;
    }

    /// <summary>A loopback port where nothing listens.</summary>
    public static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static void StopServer()
    {
        if (server != null && !server.HasExited) server.Kill();
        server = null;
    }

    /// <summary>
    /// Loads the first scene and runs the player loop until main has opened. Each start is a new
    /// process of the game: its static state goes back to its initial values.
    /// </summary>
    public void Start(float seconds = 8)
    {
        foreach (Type type in typeof(GameManager).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters || type.Name.StartsWith("<")) continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            if (type.TypeInitializer != null)
                unsafe { ((delegate*<void>)type.TypeInitializer.MethodHandle.GetFunctionPointer())(); }
        }
        Engine.LoadFirstScene();
        Engine.Wait(seconds);
    }

    /// <summary>
    /// A signed-in player on the home screen: a new device logs in with WeChat, then the game
    /// starts again on the same save and the player passes the real-name check.
    /// </summary>
    public void SignIn()
    {
        Start();
        const string login = "UIRoot/Default/WXLoginPlane(Clone)/";
        if (Engine.Find(login + "go/toggle").activeInHierarchy) Engine.Tap(login + "go/toggle");
        Engine.Tap(login + "login_button");
        Engine.Wait(1);
        Engine.Reset(DataPath);
        Start();
        const string check = "UIRoot/Default/AddictionPreventionPanel(Clone)/";
        Engine.Type(check + "main/name", "张三");
        Engine.Type(check + "main/code", "11010519491231002X");
        Engine.Tap(check + "main/gou");
        Engine.Tap(check + "main/queren");
        Engine.Tap(check + "win/Guan");
        Engine.Wait(1);
    }

    public void Dispose()
    {
        Engine.Reset(DataPath);
    }

    // ---- what the tests read and wait on ----

    public const string Home = "UIRoot/Default/HomeMainPlane(Clone)/";

    public static GamePlayerDataModel Model => UnityDoDesSingle<GameDataManager>.Get.GameDataModel;

    public static string Text(string path) => Engine.Find(path).GetComponent<Text>().text;

    public static bool Shown(string path) => Engine.Find(path).activeInHierarchy;

    /// <summary>The texts of the toasts on screen.</summary>
    public static string[] Tooltips() =>
        UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.transform.parent != null && t.transform.parent.name == "Tooltip(Clone)").Select(t => t.text).ToArray();

    /// <summary>Steps the player loop while real time passes (the game's Task.Delay waits), until the condition holds.</summary>
    public static void RealWait(double seconds, Func<bool> until = null)
    {
        var watch = Stopwatch.StartNew();
        while (watch.Elapsed.TotalSeconds < seconds && !(until?.Invoke() ?? false))
        {
            Thread.Sleep(100);
            Engine.Step();
        }
    }

    /// <summary>The server's config.json with some keys replaced (a null value removes the key), as a temp file.</summary>
    public static string Config(JsonObject edits)
    {
        var options = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip };
        var config = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "server", "config.json")), null, options).AsObject();
        foreach (var edit in edits.ToList())
        {
            config.Remove(edit.Key);
            if (edit.Value != null) config[edit.Key] = edit.Value.DeepClone();
        }
        string path = Path.Combine(Path.GetTempPath(), "config-" + Guid.NewGuid().ToString("N") + ".json");
        File.WriteAllText(path, config.ToJsonString());
        return path;
    }
}
