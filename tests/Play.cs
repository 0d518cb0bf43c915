using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh world with the example's scenes and a save folder of its own.
/// </summary>
public abstract class Play : IDisposable
{
    protected readonly string data = Directory.CreateTempSubdirectory().FullName;

    protected Play()
    {
        Host.Reset();
        SceneBuilder.Install();
        Host.SetDataPath(data);
    }

    public void Dispose() => Directory.Delete(data, true);

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static GameObject Player => GameObject.FindGameObjectWithTag("Player");

    protected string SavePath => Path.Combine(data, "ThePit.sav");

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // Holds the keys for the frames, then lets them go.
    protected static void Hold(int frames, params KeyCode[] keys)
    {
        Host.Hold(keys);
        Host.Frame(frames);
        Host.Hold(new KeyCode[0]);
    }

    protected static void Tap(KeyCode key) => Hold(1, key);

    // Boots through Bootstrap (GameController, console) into InterStage.
    protected static void Boot()
    {
        Host.Load("Bootstrap");
        Host.Frame();
    }

    // Boots, then opens the level a test plays in, as Continue would.
    protected static void Level(string name = "Level1")
    {
        Boot();
        Host.Load(name);
        Host.Frame();
    }
}
