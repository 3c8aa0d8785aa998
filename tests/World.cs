using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// A clean world for each test, as a new play starts it: a fresh data folder and stand-in server,
// no objects left, the scripts' statics and events as Unity's reload leaves them. The game is
// driven the way the start drives it: its scenes, frames and its commands.
public abstract class World : IDisposable
{
    readonly string root = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    protected string dataPath;
    protected readonly StringWriter log = new StringWriter();
    readonly TextWriter stderr = Console.Error;

    protected World()
    {
        Environment.SetEnvironmentVariable("GAMESPARKS_SERVER_DIR", Path.Combine(root, "server"));
        Environment.SetEnvironmentVariable("FB_USER", null);
        UseDevice("first");
        Console.SetError(log);
        Engine.Reset(typeof(GameController).Assembly);
    }

    /// <summary>Another data folder: another device.</summary>
    protected void UseDevice(string name)
    {
        Commands.WaitForSave();
        dataPath = Path.Combine(root, name);
        Directory.CreateDirectory(dataPath);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
    }

    /// <summary>Starts the game as the host does and runs until the game scene is up.</summary>
    protected void Launch()
    {
        Commands.WaitForSave();
        Engine.Reset(typeof(GameController).Assembly);
        Scenes.Register();
        SceneManager.LoadScene(0);
        Frames(40);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.RunFrame();
    }

    /// <summary>Runs frames until the condition holds, at most the given number.</summary>
    protected static void FramesUntil(Func<bool> done, int most = 1200)
    {
        for (int i = 0; i < most && !done(); i++) Engine.RunFrame();
        Assert.True(done());
    }

    protected static GameController.GamePeriod Period { get { return GameController.instance.currentGamePeriod; } }

    /// <summary>Lets go of every control and runs until the plane has hit the ground.</summary>
    protected static void FallToTheGround()
    {
        Run("key UpArrow up");
        FramesUntil(() => Period == GameController.GamePeriod.GameOver);
    }

    protected static string Run(string command)
    {
        var output = new StringWriter();
        Commands.Run(command, output);
        return output.ToString();
    }

    protected static void Click(string name)
    {
        Assert.Equal("", Run("click " + name));
    }

    /// <summary>The active object of that name, or of a path under it.</summary>
    protected static GameObject Find(string name)
    {
        string[] path = name.Split(new[] { '/' }, 2);
        GameObject go = GameObject.Find(path[0]);
        if (go != null && path.Length > 1) go = go.transform.Find(path[1])?.gameObject;
        return go != null && go.activeInHierarchy ? go : null;
    }

    protected static string TextOf(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static bool Active(string name)
    {
        return Find(name) != null;
    }

    protected static DataColector Data { get { return SaveLoadData.instance.data; } }

    /// <summary>Play, and past the help panel of the very first round.</summary>
    protected static void StartRound()
    {
        Click("PlayButton");
        Frames(2);
        if (Active("HelpPanel")) Click("CloseHelpButton");
    }

    protected static PlayerController Player { get { return PlayerController.instance; } }

    protected static DataColector ReadSaveFile()
    {
        Commands.WaitForSave();
        using (FileStream file = File.OpenRead(Path.Combine(Application.persistentDataPath, "saveFile.save")))
            return (DataColector)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(file);
    }

    public virtual void Dispose()
    {
        Commands.WaitForSave();
        Console.SetError(stderr);
        Directory.Delete(root, true);
    }
}
