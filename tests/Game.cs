using System;
using System.IO;
using EngineHost;
using LudoPlayer;
using LudoServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the player does: one server stand-in for the run, the scene list, the typed commands.</summary>
public static class Game
{
    public static readonly ServerHost Server;
    public static Commands Player = new Commands();

    static Game()
    {
        Server = ServerHost.Start(0, 0);
        Environment.SetEnvironmentVariable("LUDO_SERVER", "http://127.0.0.1:" + Server.HttpPort);
        Environment.SetEnvironmentVariable("LUDO_RELAY", "127.0.0.1:" + Server.RelayPort);
        SceneList.Load(Path.Combine(AppContext.BaseDirectory, "scenes.txt"));
    }

    /// <summary>A fresh device: no prefs, the named scene (the start scene by default) built.</summary>
    public static void Start(string scene = null)
    {
        Runner.Reset();
        Player = new Commands();
        Runner.LoadSceneNow(scene ?? SceneList.FirstScene);
    }

    /// <summary>A fresh device, logged in through the login scene as a new player the server holds with these coins.</summary>
    public static string LogIn(string mobile, int special, int win = 0)
    {
        string id = "USER" + mobile;
        lock (Server.Store)
            Server.Store.Players[id] = new LudoServer.Player
            {
                Id = id, Name = "Player " + mobile, Phone = mobile, Email = "", ReferCode = "RF" + mobile,
                Password = "1234", Special = special, Win = win
            };
        Start();
        UntilScene("login");
        Run("type mobile " + mobile);
        Run("type password 1234");
        Run("click login loginadd");
        UntilScene("prize_open");
        return id;
    }

    public static string Run(string command) { return Player.Run(command); }

    public static void Until(Func<bool> condition, float seconds = 30f)
    {
        Assert.True(Runner.RunUntil(condition, seconds), "timed out in scene " + Runner.CurrentScene + "; errors: " + string.Join("; ", Runner.Errors));
    }

    public static void UntilScene(string scene) { Until(() => Runner.CurrentScene == scene); }

    public static string Text(string obj)
    {
        GameObject go = Runner.FindAny(obj);
        Assert.NotNull(go);
        return go.GetComponent<Text>().text;
    }

    public static bool Active(string obj)
    {
        GameObject go = Runner.FindAny(obj);
        return go != null && go.activeInHierarchy;
    }
}
