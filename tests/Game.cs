using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the example, as `dotnet run --project example` makes it, taking typed commands.
/// </summary>
public class Game
{
    public readonly List<string> log = new List<string>();
    readonly Commands commands;

    public Game(int scene = 0, params (string key, int value)[] prefs)
    {
        Engine.Reset();
        GameManager.Scene = scene;
        PlayerPositionManager.currentLevel = 0;
        foreach (var (key, value) in prefs)
        {
            PlayerPrefs.SetInt(key, value);
        }
        Engine.log = log.Add;
        commands = new Commands();
    }

    /// <summary>
    /// Opens a level from level selection, through loading, with its objective read.
    /// </summary>
    public static Game AtLevel(int level, params (string, int)[] prefs) =>
        new Game(2, prefs).Run("LevelLockManager.startLevel " + level, "wait 0.2", "GameManager.readForGame");

    public Game Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            commands.Run(line);
        }
        return this;
    }

    public static GameObject Find(string name) => Commands.Find(name);

    public static bool Shown(string name) => Find(name).activeSelf;

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    public static string[] ShownOf(params string[] names) => names.Where(Shown).ToArray();
}
