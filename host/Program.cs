using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: `dotnet run --project host [--data DIR]`. Starts the game's server stand-in on
/// this machine, boots the game and reads typed commands (see README).
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string data = Path.Combine(Directory.GetCurrentDirectory(), "host", "data");
        if (!Directory.Exists(Path.Combine(Directory.GetCurrentDirectory(), "host"))) data = Path.Combine(Directory.GetCurrentDirectory(), "data");
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--data") data = args[i + 1];
        Directory.CreateDirectory(data);
        AndroidBridge.Uid = LitJson.JsonMapper.ToObject(MyTools.loadTxt("Settings"))["phone"].ToString();
        using var server = new GameServer(MyHttp.baseUrl, GameServer.DefaultData, Path.Combine(data, "UsedCodes.txt"));
        var player = new Player(data);
        Console.WriteLine(player.Run("scene"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit") break;
            string output = player.Run(line);
            if (output != "") Console.WriteLine(output);
            if (Application.QuitRequested) break;
        }
        PlayerPrefs.Save();
        return 0;
    }
}
