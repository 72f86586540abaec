using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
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

    /// <summary>Loads the first scene and runs the player loop until main has opened.</summary>
    public void Start(float seconds = 8)
    {
        Engine.LoadFirstScene();
        Engine.Wait(seconds);
    }

    public void Dispose()
    {
        Engine.Reset(DataPath);
    }
}
