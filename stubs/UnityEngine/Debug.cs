// Stand-in for the Unity engine: Debug, writing the log to standard output.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Log calls print to standard output and pass the text on to Application.RaiseLog.
    /// </summary>
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        /// <summary>
        /// The draw calls do nothing here, while Unity draws these lines in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            string stack = message is Exception e ? e.StackTrace ?? "" : "";
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type + ": ";
            Console.Out.WriteLine(prefix + text);
            Application.RaiseLog(text, stack, type);
        }
    }
}
