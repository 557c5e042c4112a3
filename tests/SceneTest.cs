/*
 * Shared base for the scene tests. A module initializer finds a free loopback port, writes two
 * accounts with time windows relative to now into a temp file, starts GameServer and publishes its
 * URL in two environment variables. Each test then resets the static login state in the
 * constructor and tears its scene down in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zensator.DinoDungeonExplorer;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests. The engine's state is global: each test builds its scene, runs frames and
/// destroys the scene afterwards. One stand-in game server on a free port serves them all; the
/// settings point NetworkManager at it before NetworkManager is first touched.
/// </summary>
public abstract class SceneTest : IDisposable
{
    public static GameServer Server;
    /// <summary>
    /// Computed once at load as a time of day two hours ahead. It serves as kim's startTime and as
    /// the expected shutdown start in NetworkTests.
    /// </summary>
    public static readonly string WindowStart = DateTime.Now.AddHours(2).ToString("HH:mm");

    [ModuleInitializer]
    internal static void StartServer()
    {
        // Binding to port 0 lets the OS choose a free port, and stopping the listener releases it
        // for the server.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string accounts = Path.GetTempFileName();
        // Kim's window runs from +2h to +3h, which excludes now. Late's runs from -1h to +1h,
        // which contains now.
        string Time(int hours) => DateTime.Now.AddHours(hours).ToString("HH:mm");
        File.WriteAllText(accounts, $@"[
            {{ ""loginId"": ""kim"", ""password"": ""1234"", ""uuid"": ""uuid-kim"", ""userNo"": ""7"", ""isGuest"": false, ""startTime"": ""{WindowStart}"", ""endTime"": ""{Time(3)}"" }},
            {{ ""loginId"": ""late"", ""password"": ""1234"", ""uuid"": ""uuid-late"", ""userNo"": ""9"", ""isGuest"": false, ""startTime"": ""{Time(-1)}"", ""endTime"": ""{Time(1)}"" }}
        ]");
        Server = GameServer.Start(port, accounts);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:" + port);
        // The main and temporary URLs name the same server, so both connection paths are counted
        // in one Hits table.
        Environment.SetEnvironmentVariable("GAME_TEMP_SERVER_URL", "http://127.0.0.1:" + port);
    }

    protected SceneTest()
    {
        // These statics outlive each test, so every new test instance starts logged out as
        // "uuid-kim".
        NetworkManager.uuid = "uuid-kim";
        NetworkManager.userNo = null;
        NetworkManager.isLogin = NetworkManager.isLoginning = false;
        DdInventorySlot.Selected = null;
    }

    public void Dispose()
    {
        foreach (GameObject root in Scene.Roots)
            UnityEngine.Object.Destroy(root);
        Scene.Roots.Clear();
        if (SingletonDonDestoryMono<NetworkManager>.HasInstance)
            UnityEngine.Object.Destroy(NetworkManager.Instance.gameObject);
        // Unity carries out Destroy at the end of a frame, so one frame runs to remove the roots
        // before the next test.
        EngineLoop.Frame();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            EngineLoop.Frame();
    }

    /// <summary>Runs frames until done, as network replies arrive.</summary>
    protected static void RunUntil(Func<bool> done)
    {
        var clock = Stopwatch.StartNew();
        while (!done())
        {
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10), "timed out");
            EngineLoop.Frame();
            // Sleeping yields to the server's threads so replies can arrive between frames.
            Thread.Sleep(1);
        }
    }

    protected static void Click(string path) => Scene.Find(path).GetComponent<Button>().onClick.Invoke();

    /// <summary>
    /// Paths are counted with the "/api/" prefix, and a path never requested counts as 0.
    /// </summary>
    protected static int Hits(string path) => Server.Hits.GetValueOrDefault("/api/" + path);
}
