// Stand-in for the Unity engine: Screen, a size the host sets (1280x720 by default), and SleepTimeout.
using System;

namespace UnityEngine
{
    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed class Screen
    {
        Screen() { }

        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;

        /// <summary>Seconds of no input before the screen dims, or NeverSleep / SystemSetting.</summary>
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        [Obsolete("Property lockCursor has been deprecated. Use Cursor.lockState and Cursor.visible instead.")]
        public static bool lockCursor
        {
            get { return Cursor.lockState == CursorLockMode.Locked; }
            set
            {
                Cursor.lockState = value ? CursorLockMode.Locked : CursorLockMode.None;
                Cursor.visible = !value;
            }
        }
    }
}
