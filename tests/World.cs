using System;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

// A clean world for each test: a fresh data folder and stand-in server, no objects left, the
// scripts' statics as a new play starts them.
public abstract class World : IDisposable
{
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected World()
    {
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
        Environment.SetEnvironmentVariable("GAMESPARKS_SERVER_DIR", null);
        Environment.SetEnvironmentVariable("FB_USER", null);
        Engine.Reset(typeof(GameController).Assembly);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.RunFrame();
    }

    /// <summary>Waits for the save file that SaveLoadData writes on its thread.</summary>
    protected static void WaitForSave()
    {
        var field = typeof(SaveLoadData).GetField("thread", BindingFlags.Instance | BindingFlags.NonPublic);
        if (SaveLoadData.instance != null) (field.GetValue(SaveLoadData.instance) as Thread)?.Join();
    }

    public virtual void Dispose()
    {
        WaitForSave();
    }
}
