using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh run of the player: no objects, empty saved prefs in a folder of its own,
/// the game's static fields back at their first values, and the player's scene table installed.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly Assembly Game = Assembly.Load("Game");
    static readonly List<(FieldInfo field, object value)> statics = Snapshot();
    protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Host.Reset();
        foreach (var (field, value) in statics) field.SetValue(null, Copy(value));
        Application.dataPath = AppContext.BaseDirectory;
        Application.persistentDataPath = dataFolder;
        Application.platform = RuntimePlatform.Android;
        PlayerPrefs.Reload();
        Input.ResetInputAxes();
        SceneTable.Install();
        // As the player does: the game's servers are the stand-in on this machine, never the addresses the code names.
        GameState.GetInstance.leaderboardServerURL = GameState.GetInstance.downloadServerURL = "http://127.0.0.1:9/LeaderBoard/";
    }

    public void Dispose()
    {
        Host.Reset();
        try { Directory.Delete(dataFolder, true); } catch (IOException) { }
    }

    /// <summary>The first values of the game's static fields, taken before any test runs game code.</summary>
    static List<(FieldInfo, object)> Snapshot()
    {
        var list = new List<(FieldInfo, object)>();
        foreach (Type t in Game.GetTypes())
        {
            if (t.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) list.Add((f, Copy(f.GetValue(null))));
        }
        return list;
    }

    static object Copy(object value)
    {
        if (value is Array a) return a.Clone();
        if (value is IList || value is IDictionary) return Activator.CreateInstance(value.GetType(), value);
        return value;
    }

    protected static void Load(string scene, int frames = 1)
    {
        SceneManager.LoadScene(scene);
        Host.RunFrames(frames);
    }
}
