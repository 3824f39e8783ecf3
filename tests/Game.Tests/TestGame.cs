using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does, on a fresh save folder (or a given one), with the game's
/// server stand-in on a free port of this machine.
/// </summary>
public static class TestGame
{
    static GameServer server;
    static string usedCodes;

    public static string NewSave() => Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"))).FullName;

    public static Player Start(string save = null)
    {
        if (server == null)
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            MyHttp.baseUrl = "http://127.0.0.1:" + port + "/";
            usedCodes = Path.Combine(NewSave(), "UsedCodes.txt");
            RestartServer();
            AndroidBridge.Uid = LitJson.JsonMapper.ToObject(MyTools.loadTxt("Settings"))["phone"].ToString();
        }
        return new Player(save ?? NewSave());
    }

    /// <summary>Starts the server stand-in anew, with the redeem codes used so far in the test run.</summary>
    public static void RestartServer()
    {
        server?.Dispose();
        server = new GameServer(MyHttp.baseUrl, GameServer.DefaultData, usedCodes);
    }

    /// <summary>The title screen, with the server's first answers in.</summary>
    public static Player Title(string save = null)
    {
        var p = Start(save);
        Assert.True(p.Until(() => UnityEngine.SceneManagement.SceneManager.LoadedNames.Contains("StartHUD")));
        Assert.True(p.UntilServer(() => GameData.severTime != "01/01/2016" && GameData.mails.Count > 0));
        return p;
    }

    /// <summary>Enters level guanID with hero heroID as the map does (run settings reset, map id
    /// set), once the hero's entrance is over.</summary>
    public static Player EnterLevel(this Player p, int guanID, int heroID = 0)
    {
        GameData.heroID = heroID;
        GameData.guanID = guanID;
        GameRunSetting.reset();
        GameRunSetting.setMapID(guanID);
        LoadLevel.loadLevel("Level_0_" + guanID);
        Assert.True(p.Until(() => UnityEngine.SceneManagement.SceneManager.LoadedNames.Contains("GameHUD")));
        Assert.True(p.Until(() => GameManager.CurPigController.FSM.CurrentStateName == U_STATE.IDLE));
        return p;
    }

    /// <summary>The text of the last tip shown.</summary>
    public static string Tip() => Get<UnityEngine.UI.Text>("FrameworkInit/TipsCanvas/tips/Text").text;

    /// <summary>Runs frames until the condition holds or the seconds of game time pass.</summary>
    public static bool Until(this Player p, Func<bool> done, float seconds = 10)
    {
        for (float t = 0; t < seconds; t += Player.FrameTime)
        {
            if (done()) return true;
            p.Frames(1);
        }
        return done();
    }

    /// <summary>Runs frames until the condition holds, waiting in real time for the server.</summary>
    public static bool UntilServer(this Player p, Func<bool> done)
    {
        var clock = System.Diagnostics.Stopwatch.StartNew();
        while (!done() && clock.Elapsed.TotalSeconds < 10)
        {
            System.Threading.Thread.Sleep(10);
            p.Frames(1);
        }
        return done();
    }

    public static T Get<T>(string path) where T : Component => Player.Find(path).GetComponent<T>();
}
