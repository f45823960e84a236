using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh install: a new engine, timer, sound and save folder.
public abstract class GameTest : IDisposable
{
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid());

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataPath);
        Fresh();
    }

    // A new run of the program: what is saved stays.
    protected static void Fresh()
    {
        typeof(SaveData).GetField("instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        AdMob.Instance._isFirstLoaded = false;
        Engine.Reset();
        Engine.SceneBuilder = Scenes.Build;
    }

    public void Dispose()
    {
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }
}
