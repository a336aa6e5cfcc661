using System;
using System.IO;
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
    }

    protected string Log { get { return log.ToString(); } }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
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
