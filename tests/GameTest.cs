using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from nothing saved and runs the scenes of example/ as the program does; the
/// log is what the game printed.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    static GameTest()
    {
        Scenes.Register();
    }

    protected GameTest()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        ConsoliAds.Instance.rewardedVideoAvailable = false;
        MainMenu.selectedCharacterIndex = 0;
    }

    public void Dispose()
    {
        Console.SetOut(console);
        // A command that failed or a script that threw fails the test too.
        Assert.DoesNotMatch("Exception|' failed:", Log);
    }

    protected string Log { get { return log.ToString(); } }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    /// <summary>
    /// How many log lines hold the text.
    /// </summary>
    protected int Count(string text)
    {
        return Log.Split('\n').Count(line => line.Contains(text));
    }

    protected static void Menu()
    {
        Program.Load("MainMenu");
        Program.Wait(Program.Frame);
    }

    /// <summary>
    /// Loads GamePlay with that one-based stage saved, and runs its first frame.
    /// </summary>
    protected static GamePlayManager Stage(int levelIndex)
    {
        PlayerPrefs.SetInt("LevelIndex", levelIndex);
        Program.Load("GamePlay");
        Program.Wait(Program.Frame);
        return GamePlayManager.Instance;
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
