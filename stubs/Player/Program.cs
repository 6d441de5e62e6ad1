// Stand-in for the Unity player: starts at a scene, runs frames, and reads typed commands from standard input.
//   dotnet run --project stubs/Player [-- <scene>]
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>Frames run after the start scene loads, before the first command: long enough for the launch chain.</summary>
    const int StartFrames = 600;

    public static int Main(string[] args)
    {
        Player.Start(args.Length > 0 ? args[0] : "SplashScene", Environment.GetEnvironmentVariable("PLAYER_DATA") ?? Path.Combine(Environment.CurrentDirectory, "PlayerData"));
        Host.RunFrames(StartFrames);
        string line;
        while ((line = Console.In.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            if (line == "quit") break;
            try { Commands.Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + (e.InnerException ?? e).Message); }
        }
        return 0;
    }
}

/// <summary>What the Unity player sets up before the first scene: folders, the scene table, the first scene.</summary>
public static class Player
{
    public static void Start(string scene, string dataFolder)
    {
        Host.Reset();
        Application.dataPath = AppContext.BaseDirectory;
        Application.persistentDataPath = dataFolder;
        PlayerPrefs.Reload();
        SceneTable.Install();
        SceneManager.LoadScene(scene);
    }
}

public static class Commands
{
    public static void Run(string line)
    {
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        switch (parts[0])
        {
            case "frames": Host.RunFrames(int.Parse(parts[1])); break;
            case "call": Call(parts[1], parts.Length > 2 ? parts[2] : null); break;
            case "load": SceneManager.LoadScene(line.Substring(5).Trim()); break;
            case "prefs":
                foreach (var p in PlayerPrefs.Snapshot()) Console.WriteLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
                break;
            case "texts":
                foreach (UnityEngine.UI.Text t in Object.FindObjectsOfType<UnityEngine.UI.Text>())
                    Console.WriteLine(PathOf(t.transform) + ": " + t.text);
                break;
            default: Console.WriteLine("unknown command " + parts[0]); break;
        }
    }

    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    /// <summary>What a UI button's persistent call does: the public method of the active instance of a component.</summary>
    public static object Call(string target, string argument)
    {
        int dot = target.LastIndexOf('.');
        Type type = SceneTable.FindType(target.Substring(0, dot)) ?? throw new ArgumentException("no component " + target.Substring(0, dot));
        Object instance = Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + type.Name);
        string name = target.Substring(dot + 1);
        MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (argument == null ? 0 : 1))
            ?? throw new ArgumentException(type.Name + " has no public " + name);
        object[] args = argument == null ? null : new[] { Parse(argument, method.GetParameters()[0].ParameterType) };
        return method.Invoke(instance, args);
    }

    static object Parse(string s, Type type)
    {
        if (type == typeof(string)) return s;
        if (type.IsEnum) return Enum.Parse(type, s);
        return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
    }
}
