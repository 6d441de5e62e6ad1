// Stand-in for the Unity engine: QualitySettings, the chosen quality level among the default levels.
using System;

namespace UnityEngine
{
    public sealed class QualitySettings : Object
    {
        static int s_Level = 3;

        QualitySettings() { }

        public static string[] names { get { return new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" }; } }

        public static int GetQualityLevel() { return s_Level; }

        /// <summary>Selects a level; an index out of range is clamped to the levels there are.</summary>
        public static void SetQualityLevel(int index) { s_Level = Math.Max(0, Math.Min(index, names.Length - 1)); }
    }
}
