// Stand-in for the Unity engine: Time, advanced one fixed frame at a time by the host's loop.
namespace UnityEngine
{
    public static class Time
    {
        static float s_FixedDeltaTime = 0.02f;
        static float s_DeltaTime;
        static float s_LevelLoadTime;

        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        /// <summary>
        /// Unlike Unity's wall clock, this moves only when BeginFrame runs, so it stays fixed
        /// within a frame.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeSinceLevelLoad { get { return time - s_LevelLoadTime; } }
        public static bool inFixedTimeStep { get; internal set; }

        public static float deltaTime { get { return inFixedTimeStep ? s_FixedDeltaTime : s_DeltaTime; } }
        public static float fixedDeltaTime { get { return s_FixedDeltaTime; } set { s_FixedDeltaTime = value; } }

        internal static void BeginFrame(float realFrame)
        {
            frameCount++;
            unscaledDeltaTime = realFrame;
            unscaledTime += realFrame;
            // Not capped by a maximum delta, unlike Unity's deltaTime.
            s_DeltaTime = realFrame * timeScale;
            time += s_DeltaTime;
        }

        internal static void LevelLoaded() { s_LevelLoadTime = time; }

        internal static void Reset()
        {
            time = unscaledTime = unscaledDeltaTime = s_DeltaTime = s_LevelLoadTime = 0f;
            frameCount = 0;
            timeScale = 1f;
            s_FixedDeltaTime = 0.02f;
        }
    }
}
