// The start: does only what Unity would do for the game. It sets the data folder, starts the game server stand-in
// on loopback, loads the first scene and runs the player loop until the program quits or the frame count given on
// the command line is reached. Everything after that is the game's own code.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        int maxFrames = args.Length > 0 ? int.Parse(args[0]) : int.MaxValue;

        EngineLoop.DataPath = FindDataFolder();
        GameServerStandIn.Server server = StartServer(EngineLoop.DataPath);
        try
        {
            Run(maxFrames, null);
        }
        finally
        {
            server.Stop();
        }
        Console.WriteLine(EngineLoop.QuitRequested ? "quit at frame " + EngineLoop.FrameCount : "stopped at frame " + EngineLoop.FrameCount);
        return 0;
    }

    /// <summary>
    /// Starts the game server stand-in (and its chat server) on the loopback ports that data/config.json names.
    /// </summary>
    public static GameServerStandIn.Server StartServer(string dataPath)
    {
        using JsonDocument config = JsonDocument.Parse(File.ReadAllText(Path.Combine(dataPath, "config.json")));
        string auth = config.RootElement.GetProperty("auth_server").EnumerateObject().First().Value.GetString();
        string chat = config.RootElement.GetProperty("chat_server").EnumerateObject().First().Value.GetString();

        var server = new GameServerStandIn.Server(Path.Combine(dataPath, "server", "seed.json"));
        server.Start(new Uri(auth).Port, int.Parse(chat.Substring(chat.LastIndexOf(':') + 1)));
        Console.WriteLine("game server stand-in at " + server.BaseUrl + ", chat at " + server.ChatAddress);
        return server;
    }

    /// <summary>
    /// Loads the first scene and runs frames until the game quits, maxFrames is reached or until() holds.
    /// </summary>
    public static void Run(int maxFrames, Func<bool> until)
    {
        Application.LoadLevel(0);
        while (!EngineLoop.QuitRequested && EngineLoop.FrameCount < maxFrames && (until == null || !until()))
        {
            EngineLoop.Frame();
            Player.Act();

            // the game server answers in real time: a frame with a request in flight gives it a moment
            NetworkMgr net = UnityEngine.Object.FindObjectOfType<NetworkMgr>();
            if (net != null && net.isRequestingStatus()) Thread.Sleep(1);
        }
    }

    // data/ of the repository: the working folder's, or the nearest one above the program
    static string FindDataFolder()
    {
        for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            if (File.Exists(Path.Combine(dir.FullName, "data", "config.json"))) return Path.Combine(dir.FullName, "data");
        return Path.GetFullPath("data");
    }
}
