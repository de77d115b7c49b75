/*
 * Test helpers, plus a switch that makes xUnit run tests one at a time because they share the
 * static Host and engine state. Scene starts a local news server on first use, rebuilds the menu
 * scene for a given platform, finds objects by name, runs frames until a condition holds and
 * captures console output.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

internal static class Scene
{
    /// <summary>
    /// This runs once, before Scene is first used, and blocks until port 11000 accepts a
    /// connection, so that tests start only after the server listens.
    /// </summary>
    static Scene()
    {
        Server.Address = "127.0.0.1";
        new Thread(() => NewsServer.Main(new[] { "Line of the day", "New in this version" })) { IsBackground = true }.Start();
        while (!Connects()) Thread.Sleep(20);
    }

    private static bool Connects()
    {
        try { using (new TcpClient("127.0.0.1", 11000)) return true; }
        catch (SocketException) { return false; }
    }

    /// <summary>A new start of the player with the menu scene, its news server on this machine.</summary>
    public static void Menu(RuntimePlatform platform = RuntimePlatform.WindowsEditor, Action before = null)
    {
        Host.Reset();
        if (before != null) before();
        Application.platform = platform;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests");
        Directory.CreateDirectory(Application.persistentDataPath);
        MenuScene.Build();
        Host.Frame(0.02f);
    }

    public static T Find<T>(string name) where T : Component
    {
        return Named(name).GetComponent<T>();
    }

    /// <summary>The scene object of that name, active or not.</summary>
    public static GameObject Named(string name)
    {
        return Host.Objects.FirstOrDefault(g => g.name == name);
    }

    /// <summary>Runs frames until the condition holds, for five seconds at most.</summary>
    public static bool Until(Func<bool> condition)
    {
        // 250 tries with a 20 ms sleep each make the five seconds; each try also advances the game
        // by 0.02 s.
        for (var i = 0; i < 250 && !condition(); i++)
        {
            Thread.Sleep(20);
            Host.Frame(0.02f);
        }
        return condition();
    }

    public static string Capture(Action action)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(TextWriter.Synchronized(log));
        // The finally restores the previous console writer even when the action throws.
        try { action(); } finally { Console.SetOut(old); }
        return log.ToString();
    }
}
