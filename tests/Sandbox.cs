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
        return dir;
    }
}
