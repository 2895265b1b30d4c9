using System;
using System.IO;
using GameDataEditor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the game through the example host from the cover, with a fresh engine, and
/// reads what it printed. A test fails when the game logged an error or exception.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        Host.Start();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.Empty(EngineHost.Errors);
    }

    protected string Output { get { return output.ToString(); } }
    protected static GDEUserDataData User { get { return Main.Sington().GetUserData(); } }
    protected static CarParkGameRule Rule { get { return CarParkGameRule.single; } }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Host.Run(command);
    }

    protected static GameObject Find(string path) { return Host.Find(path); }
    protected static T Get<T>(string path) { return Find(path).GetComponent<T>(); }
    protected static string Text(string path) { return Get<Text>(path).text; }
    protected static bool Shown(string path) { return Find(path).transform.localScale != Vector3.zero; }

    protected static void StartLevel()
    {
        Run("tap Cover OnNormalMode", "wait 0.1", "tap LevelSelect ChooseLevel 1", "wait 0.1");
    }

    protected static void StartFreeMode()
    {
        Run("tap Cover OnFreeMode", "wait 0.1", "tap MapSelect/Map1 FreeModeClick", "wait 0.1");
    }
}
