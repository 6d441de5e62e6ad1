// Stand-in for the Unity player: starts at a scene, runs frames, and reads typed commands from standard input.
//   dotnet run --project stubs/Player [-- <scene>]
// The game's leaderboard and download servers are the stand-in (stubs/LeaderboardServer) at LEADERBOARD_URL,
// by default http://127.0.0.1:8090/LeaderBoard/. What the user gives through the device: PLAYER_NAME (the signed-in
// account, default "Player"; empty: not signed in), AD_RESULT (how each shown ad ends: Finished by default, Skipped,
// Failed, or none ready) and SYSTEM_LANGUAGE (the device's language, default English).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>Frames run after the start scene loads, before the first command: long enough for the launch chain.</summary>
    const int StartFrames = 600;

    public static int Main(string[] args)
    {
        Player.Device(Environment.GetEnvironmentVariable("PLAYER_NAME") ?? "Player", Environment.GetEnvironmentVariable("AD_RESULT") ?? "Finished",
            Environment.GetEnvironmentVariable("SYSTEM_LANGUAGE") ?? "English");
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
        Host.Quit();
        return 0;
    }
}

/// <summary>What the Unity player sets up before the first scene: folders, the scene table, the first scene.</summary>
public static class Player
{
    /// <summary>The device's side: the account signed in (empty: none), how the ad network's ads end ("none": no ad ready), the language.</summary>
    public static void Device(string playerName, string adResult, string language)
    {
        SignInService.Outcome = playerName != "";
        SignInService.UserName = playerName;
        foreach (string placement in new[] { "video", "rewardedVideo" }) AdService.SetReady(placement, adResult != "none");
        if (adResult != "none") AdService.DefaultResult = Enum.Parse<ShowResult>(adResult);
        Application.systemLanguage = Enum.Parse<SystemLanguage>(language);
    }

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
            case "call":
                string rest = line.Substring(5).Trim();
                int colon = rest.IndexOf(':'), end = rest.IndexOf(' ', colon >= 0 && colon < rest.IndexOf('.') ? colon : 0);
                object result = Call(end < 0 ? rest : rest.Substring(0, end), end < 0 ? null : rest.Substring(end + 1).Trim());
                if (result != null) Console.WriteLine("= " + Convert.ToString(result, CultureInfo.InvariantCulture));
                break;
            case "key":
                KeyCode key = Enum.Parse<KeyCode>(parts[1]);
                Input.SetKey(key, true);
                Frames(1);
                Input.SetKey(key, false);
                break;
            case "axis":
                int last = line.LastIndexOf(' ');
                Input.SetAxis(line.Substring(5, last - 5).Trim(), Number(line.Substring(last + 1)));
                break;
            case "tilt":
                float[] xyz = line.Substring(5).Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray();
                Input.SetAcceleration(new Vector3(xyz[0], xyz[1], xyz[2]));
                break;
            case "drag":
                float[] d = line.Substring(5).Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(Number).ToArray();
                foreach (var (phase, x, y) in new[] { (TouchPhase.Began, d[0], d[1]), (TouchPhase.Moved, d[0] + d[2], d[1] + d[3]), (TouchPhase.Ended, d[0] + d[2], d[1] + d[3]) })
                {
                    Input.SetTouches(new[] { new Touch { position = new Vector2(x, y), phase = phase } });
                    Frames(1);
                }
                Input.SetTouches(null);
                break;
            case "load": SceneManager.LoadScene(line.Substring(5).Trim()); break;
            case "prefs":
                foreach (var p in PlayerPrefs.Snapshot()) Console.WriteLine(p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
                break;
            case "texts":
                foreach (UnityEngine.UI.Text t in Object.FindObjectsOfType<UnityEngine.UI.Text>())
                    Console.WriteLine(PathOf(t.transform) + ": " + t.text);
#pragma warning disable 618 // FPSCounter writes the legacy GUIText
                foreach (GUIText t in Object.FindObjectsOfType<GUIText>())
                    Console.WriteLine(PathOf(t.transform) + ": " + t.text);
#pragma warning restore 618
                break;
            default: Console.WriteLine("unknown command " + parts[0]); break;
        }
    }

    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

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

    /// <summary>What a UI button's persistent call does: the public method of the active instance of a component
    /// (or of the one on the object a "Path:" before it names), run during a frame as the event system runs it.
    /// An "@Path" argument is a scene object: passed to a method that takes an object, else selected in the event
    /// system before the call, as the click on it does.</summary>
    public static object Call(string target, string argument)
    {
        int colon = target.IndexOf(':');
        GameObject owner = colon < 0 ? null : SceneTable.FindPath(target.Substring(0, colon)) ?? throw new ArgumentException("no object " + target.Substring(0, colon));
        target = target.Substring(colon + 1);
        int dot = target.LastIndexOf('.');
        Type type = SceneTable.FindType(target.Substring(0, dot)) ?? throw new ArgumentException("no component " + target.Substring(0, dot));
        Object instance = owner != null ? (type == typeof(GameObject) ? owner : owner.GetComponent(type) ?? throw new ArgumentException(owner.name + " has no " + type.Name))
            : Object.FindObjectOfType(type) ?? throw new ArgumentException("no active " + type.Name);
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
