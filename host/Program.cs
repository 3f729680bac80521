// The host: does Unity's part for the game's scripts. It registers and builds the scenes, runs the
// frame loop and takes typed commands, one a line on standard input, until end of input.
using System;
using System.IO;
using StandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        Game.Start(args.Length > 0 ? args[0] : "Loader");
        Engine.Run(Engine.FrameTime);
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            Commands.Execute(line);
        }
        if (!Engine.HasQuit)
        {
            Commands.Execute("quit");
        }
        return 0;
    }
}

public static class Game
{
    // Starts a fresh world on the given data folder (null keeps the default) and loads a scene.
    public static void Start(string scene = "Loader", string dataPath = null)
    {
        if (!Engine.GameAssemblies.Contains(typeof(GameController).Assembly))
        {
            Engine.GameAssemblies.Add(typeof(GameController).Assembly);
        }
        Engine.Reset(dataPath);
        Scenes.Register();
        Engine.LoadScene(scene);
    }

    public static string DataFolder
    {
        get { return Path.Combine(AppContext.BaseDirectory, "Data"); }
    }
}
