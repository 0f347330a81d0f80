using System;
using System.IO;
using UnityEngine;
using Xunit;

// The game keeps static state (Player.main, UIManager's maps), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new run of the player for one test: an empty working folder (where the save file goes), its own
/// persistent data folder, and an empty scene.
/// </summary>
public static class Sandbox
{
    public static string Enter()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.CurrentDirectory = dir;
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(dir, "persistent"));
        Host.Reset();
        PartnerServer.Start();
        return dir;
    }

    /// <summary>
    /// Starts the program in a new sandbox as the example does: the start object of scene 0, then the
    /// frames of the given time.
    /// </summary>
    public static void Launch(float seconds = 0.5f)
    {
        Enter();
        Start(seconds);
    }

    /// <summary>
    /// Starts the program in the current sandbox (after a test has laid a save file there).
    /// </summary>
    public static void Start(float seconds = 0.5f)
    {
        new GameObject("GameLaunch").AddComponent<GameLaunch>();
        Host.Run(seconds);
    }
}
