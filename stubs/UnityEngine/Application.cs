// Stand-in for the Unity engine: Application, with the folders and platform the host sets.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }

    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Persian = 100 }

    public static class Application
    {
        static string s_DataPath = Path.Combine(AppContext.BaseDirectory, "Data");
        static string s_PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        /// <summary>The folder of the game's data; StreamingAssets lies in it. Set by the host.</summary>
        public static string dataPath { get { return s_DataPath; } set { s_DataPath = value; } }
        public static string streamingAssetsPath { get { return Path.Combine(s_DataPath, "StreamingAssets"); } }

        /// <summary>Where saves and downloads go. Set by the host; made on first use.</summary>
        public static string persistentDataPath
        {
            get { Directory.CreateDirectory(s_PersistentDataPath); return s_PersistentDataPath; }
            set { s_PersistentDataPath = value; }
        }

        /// <summary>
        /// Both are settable here with fixed defaults (Android, English), unlike Unity, where both
        /// are read-only and report the device actually running the game.
        /// </summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static int targetFrameRate { get; set; } = -1;
        public static string bundleIdentifier { get; set; } = "com.example.game";
        public static string version { get; set; } = "1.0";

        /// <summary>The last address OpenURL was asked for; nothing is opened.</summary>
        public static string lastOpenedURL { get; private set; }

        /// <summary>
        /// Only records and logs the address, unlike Unity, which hands it to the device to open.
        /// </summary>
        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("OpenURL " + url);
        }

        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

        internal static void RaiseLog(string condition, string stackTrace, LogType type) { logMessageReceived?.Invoke(condition, stackTrace, type); }
    }
}
