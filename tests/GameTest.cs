// Test support: each test starts a fresh world on a fresh data folder and drives the host.
using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using StandIn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Directory.CreateTempSubdirectory("snake-test").FullName;

    protected static GameController G
    {
        get { return GameController.Instance; }
    }

    protected void Start(string scene = "Loader")
    {
        Game.Start(scene, DataPath);
    }

    // Starts at the loader and waits for the home screen.
    protected void Launch()
    {
        Start();
        Do("wait 6");
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Execute(line);
        }
    }

    // Runs until the condition holds, at most the given simulated seconds.
    protected static bool RunUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0f; t < seconds && !condition(); t += Engine.FrameTime)
        {
            Engine.Frame();
        }
        return condition();
    }

    // The player data as it was last saved.
    protected static PlayerData Saved()
    {
        return JsonUtility.FromJson<PlayerData>(ObscuredPrefs.GetString("PlayerData"));
    }

    public virtual void Dispose()
    {
        Exception[] thrown = Engine.Exceptions.ToArray();
        Engine.Reset();
        Directory.Delete(DataPath, true);
        Assert.Empty(thrown);
    }
}
