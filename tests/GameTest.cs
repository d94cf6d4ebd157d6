using System;
using System.IO;
using StandIn;
using UnityEngine;
using Xunit;

// The engine is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh world with a data folder of its own; Restart keeps the folder, as a new run of the game would.
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", DataPath);
        Engine.Reset();
    }

    protected void Restart() { Engine.Reset(); }

    // Loads the main menu as the game starts and runs its first frames.
    protected MainMenu StartMenu()
    {
        Engine.RegisterScene(0, MenuScene.Build);
        Engine.LoadScene(0);
        Engine.Frames(2);
        return MenuScene.Menu;
    }

    public virtual void Dispose()
    {
        Engine.Reset();
        if (Directory.Exists(DataPath)) Directory.Delete(DataPath, true);
    }
}
