using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a fresh save and plays it through the scene that example/ builds, with
/// the player's commands; a test fails when a script throws.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetError(log);
    }

    /// <summary>
    /// Starts the game afresh on a save that holds the given "key=value" entries; the player left
    /// a moment ago unless leaveTime is given.
    /// </summary>
    protected void Start(params string[] saved)
    {
        Engine.Reset();
        File.Delete("playerprefs.txt");
        PlayerPrefs.SetString("leaveTime", DateTime.Now.ToString());
        foreach (string entry in saved)
        {
            PlayerPrefs.SetString(entry.Split('=')[0], entry.Split('=')[1]);
        }
        Restart();
    }

    /// <summary>
    /// Starts the game again on the save as it is.
    /// </summary>
    protected void Restart()
    {
        Engine.Reset();
        Scene.Load();
        Assert.Empty(Engine.Exceptions);
    }

    protected void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
        Assert.Empty(Engine.Exceptions);
    }

    protected static GameCtrl Game
    {
        get { return GameCtrl._instance; }
    }

    protected static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    protected static string Text(string name)
    {
        return Find<UILabel>(name).text;
    }

    protected static string Sprite(string name)
    {
        return Find<UISprite>(name).spriteName;
    }

    protected static PointItem Slot(int id)
    {
        return Game.pointsCtrl.First(point => point.ID == id);
    }

    protected static int[] Slots(int state)
    {
        return Game.pointsCtrl.Where(point => point.isHaveItem == state && point.gameObject.activeSelf).Select(point => point.ID).OrderBy(id => id).ToArray();
    }

    protected static int[] Open()
    {
        return Game.pointsCtrl.Where(point => point.gameObject.activeSelf).Select(point => point.ID).OrderBy(id => id).ToArray();
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected int Logged(string line)
    {
        return log.ToString().Split('\n').Count(l => l.TrimEnd() == line);
    }

    public void Dispose()
    {
        Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
        Assert.Empty(Engine.Exceptions);
    }
}
