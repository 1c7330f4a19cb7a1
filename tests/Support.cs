using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game through the host, as `dotnet run --project host` runs it, with a fresh
/// save folder; optional saved values ("KEY=VALUE") stand for an earlier run's progress.
/// </summary>
public sealed class Session
{
    readonly StringWriter output = new StringWriter();
    public readonly GameHost Host;
    public readonly string DataPath;

    public Session(params string[] saved)
    {
        DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        File.WriteAllLines(Path.Combine(DataPath, "PlayerPrefs.txt"), saved.Select(s => s.Replace('=', '\t')));
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", DataPath);
        Engine.Output = output;
        UnityEngine.Random.InitState(7);
        Host = new GameHost();
    }

    public static Player Player { get { return PlayerManager.Instance.player; } }
    public static GameMgr Game { get { return GameMgr.Instance; } }
    public static Map CurrentMap { get { return MapManager.Instance.currentMap; } }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public string Run(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (string command in commands) Host.Execute(command);
        return output.ToString().Substring(start);
    }

    public string Show() { return Run("show"); }

    /// <summary>From the menu to the map screen's mode step.</summary>
    public void ToMapScreen() { Run("click btnPlay", "click btnNext"); }

    /// <summary>From the menu into the current career mission, past the loading bar.</summary>
    public void StartCareer() { ToMapScreen(); Run("click btnNext", "click btnPlay", "wait 3"); Assert.StartsWith("Play", Scene); }

    /// <summary>From the menu into a run of another mode (ENDLESS, TIMETRIAL, FREERIDE) on the
    /// first scene by day; the profile must have them open.</summary>
    public void StartMode(string mode, string road = "btnOneWay")
    {
        ToMapScreen();
        Run("click btn" + mode, "click " + road, "click btnNext", "click btnSecne0", "click btnWeatherDay", "click btnPlay", "wait 3");
        Assert.Equal("Play00", Scene);
    }

    /// <summary>Ends the intro at once, so the race has started.</summary>
    public void SkipIntro() { Run("wait 6"); Assert.True(Game.start); }

    /// <summary>Runs frames until the condition holds, at most the given seconds of game time.</summary>
    public void Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.1f) Run("wait 0.1");
        Assert.True(condition());
    }

    public static LineCarControl Car { get { return GameMgr.Instance.lineCarControl; } }

    /// <summary>Into the current career mission, with the race started.</summary>
    public void RaceCareer() { StartCareer(); SkipIntro(); }

    /// <summary>Into a run of another mode, with the race started.</summary>
    public void RaceMode(string mode) { StartMode(mode); SkipIntro(); }

    public static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    public static GameObject Find(string name) { return Engine.LiveObjects().First(g => g.name == name); }

    public static T Find<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

    public static bool Visible(string name) { return Engine.LiveObjects().Any(g => g.name == name && g.activeInHierarchy); }

    public static string Text(string name) { return Find<UnityEngine.UI.Text>(name).text; }
}
