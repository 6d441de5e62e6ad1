// Stand-in for the Unity player: starts at a scene, runs frames, and reads typed commands from standard input.
//   dotnet run --project stubs/Player [-- <scene>]
// The game's leaderboard and download servers are the stand-in (stubs/LeaderboardServer) at LEADERBOARD_URL,
// by default http://127.0.0.1:8090/LeaderBoard/.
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
        Player.Start(args.Length > 0 ? args[0] : "SplashScene", Environment.GetEnvironmentVariable("PLAYER_DATA") ?? Path.Combine(Environment.CurrentDirectory, "PlayerData"),
            Environment.GetEnvironmentVariable("LEADERBOARD_URL") ?? "http://127.0.0.1:8090/LeaderBoard/");
        Commands.Frames(StartFrames);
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
    /// <summary>The server is the base address (ending in /LeaderBoard/) the game's leaderboard and download requests go to.</summary>
    public static void Start(string scene, string dataFolder, string server)
    {
        Host.Reset();
        Application.dataPath = AppContext.BaseDirectory;
        Application.persistentDataPath = dataFolder;
        PlayerPrefs.Reload();
        SceneTable.Install();
        GameState.GetInstance.leaderboardServerURL = server;
        GameState.GetInstance.downloadServerURL = server;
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
            case "frames": Frames(int.Parse(parts[1])); break;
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

    /// <summary>Frames run at once here, while an answer from a server takes real time: each frame waits
    /// (up to 10 s) for the requests in flight, as frames of a real player would pass meanwhile.</summary>
    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Host.Frame();
            for (int w = 0; w < 1000 && WWW.AnyPending; w++) System.Threading.Thread.Sleep(10);
        }
    }

    static string PathOf(Transform t) { return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name; }

    /// <summary>What a UI button's persistent call does: the public method of the active instance of a component,
    /// run during a frame as the event system runs it. An "@Path" argument is a scene object: passed to a method
    /// that takes an object, else selected in the event system before the call, as the click on it does.</summary>
    public static object Call(string target, string argument)
    {
        int dot = target.LastIndexOf('.');
        Type type = SceneTable.FindType(target.Substring(0, dot)) ?? throw new ArgumentException("no component " + target.Substring(0, dot));
        Object instance = Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + type.Name);
        string name = target.Substring(dot + 1);
        GameObject picked = argument != null && argument.StartsWith("@") ? SceneTable.FindPath(argument.Substring(1)) ?? throw new ArgumentException("no object " + argument) : null;
        MethodInfo method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
            .Where(m => m.Name == name).OrderBy(m => m.GetParameters().Length)
            .FirstOrDefault(m => m.GetParameters().Length == (argument == null || (picked != null && m.GetParameters().Length == 0) ? 0 : 1))
            ?? throw new ArgumentException(type.Name + " has no public " + name);
        Type parameter = method.GetParameters().Length == 1 ? method.GetParameters()[0].ParameterType : null;
        object[] args = parameter == null ? null : new[] { picked != null ? (parameter == typeof(GameObject) ? picked : (object)picked.GetComponent(parameter)) : Parse(argument, parameter) };
        object result = null;
        Exception error = null;
        Action press = () =>
        {
            if (picked != null && parameter == null) UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(picked);
            try { result = method.Invoke(instance, args); }
            catch (TargetInvocationException e) { error = e.InnerException; }
        };
        if (Host.InFrame) press(); else Host.Frame(press);
        if (error != null) throw error;
        return result;
    }

    static object Parse(string s, Type type)
    {
        if (type == typeof(string)) return s;
        if (type.IsEnum) return Enum.Parse(type, s);
        return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
    }
}
