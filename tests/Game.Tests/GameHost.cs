using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using UnityEngine;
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

    static void StartServer(string configFile)
    {
        if (server != null && !server.HasExited && currentConfig == configFile) return;
        StopServer();
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        string dll = Path.Combine(AppContext.BaseDirectory, "server", "GameServer.dll");
        var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, UseShellExecute = false };
        info.ArgumentList.Add(dll);
        info.ArgumentList.Add(port.ToString());
        if (configFile != null) info.ArgumentList.Add(configFile);
        server = Process.Start(info);
        string line;
        while ((line = server.StandardOutput.ReadLine()) != null && !line.Contains("listening")) { }
        serverUrl = "http://127.0.0.1:" + port;
        currentConfig = configFile;
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", serverUrl);
        AppDomain.CurrentDomain.ProcessExit += (s, e) => StopServer();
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
}
