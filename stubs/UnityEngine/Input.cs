// Stand-in for the Unity engine: Input, fed by the host or a test through its Set* methods. A key change made
// between frames is seen by the next frame; made during a frame, by that frame. Down and Up are true only in
// that one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_HeldKeys = new HashSet<KeyCode>();
        static readonly Dictionary<KeyCode, int> s_KeyDownFrame = new Dictionary<KeyCode, int>();
        static readonly Dictionary<KeyCode, int> s_KeyUpFrame = new Dictionary<KeyCode, int>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        static Touch[] s_Touches = new Touch[0];
        static Vector3 s_Acceleration;
        static readonly Dictionary<string, KeyCode> s_KeyNames = MakeKeyNames();

        /// <summary>The frame a change made now is seen in.</summary>
        static int ChangeFrame { get { return Host.InFrame ? Time.frameCount : Time.frameCount + 1; } }

        static int FrameOf<T>(Dictionary<T, int> frames, T key) { return frames.TryGetValue(key, out int f) ? f : -1; }

        // ---- fed by the host ----

        /// <summary>Presses (true) or releases (false) a key; Mouse0..Mouse6 are the mouse buttons.</summary>
        public static void SetKey(KeyCode key, bool down)
        {
            if (down ? !s_HeldKeys.Add(key) : !s_HeldKeys.Remove(key)) return;
            (down ? s_KeyDownFrame : s_KeyUpFrame)[key] = ChangeFrame;
        }

        /// <summary>Sets an axis ("Horizontal", "Mouse X"...); it keeps the value until set again.</summary>
        public static void SetAxis(string axisName, float value) { s_Axes[axisName] = value; }

        /// <summary>The fingers on the screen; they stay until set again.</summary>
        public static void SetTouches(Touch[] touches) { s_Touches = touches == null ? new Touch[0] : (Touch[])touches.Clone(); }

        /// <summary>The device's tilt, as the accelerometer gives it; it stays until set again.</summary>
        public static void SetAcceleration(Vector3 value) { s_Acceleration = value; }

        /// <summary>Releases every key, axis and touch, and levels the device.</summary>
        public static void ResetInputAxes()
        {
            s_HeldKeys.Clear();
            s_KeyDownFrame.Clear();
            s_KeyUpFrame.Clear();
            s_Axes.Clear();
            s_Touches = new Touch[0];
            s_Acceleration = Vector3.zero;
        }

        // ---- read by the scripts ----

        public static bool GetKey(KeyCode key) { return s_HeldKeys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return FrameOf(s_KeyDownFrame, key) == Time.frameCount; }
        public static bool GetKeyUp(KeyCode key) { return FrameOf(s_KeyUpFrame, key) == Time.frameCount; }

        public static bool GetKeyDown(string name) { return GetKeyDown(KeyOf(name)); }

        public static bool GetMouseButtonDown(int button) { return GetKeyDown(MouseKey(button)); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(MouseKey(button)); }

        /// <summary>The axis's value as the host set it (no smoothing here); an axis never set reads 0.</summary>
        public static float GetAxis(string axisName) { return s_Axes.TryGetValue(axisName, out float v) ? v : 0f; }

        public static Vector2 mouseScrollDelta { get { return Vector2.zero; } }
        public static Vector3 acceleration { get { return s_Acceleration; } }

        public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

        static KeyCode MouseKey(int button)
        {
            if (button < 0 || button > 6) throw new ArgumentException("Invalid mouse button index " + button);
            return KeyCode.Mouse0 + button;
        }

        static KeyCode KeyOf(string name)
        {
            if (name != null && s_KeyNames.TryGetValue(name.ToLowerInvariant(), out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        /// <summary>The engine's key names: "a", "1", "[1]", "up", "space", "left shift", "mouse 0", "f1"...</summary>
        static Dictionary<string, KeyCode> MakeKeyNames()
        {
            var d = new Dictionary<string, KeyCode>();
            for (char c = 'a'; c <= 'z'; c++) d[c.ToString()] = KeyCode.A + (c - 'a');
            for (int i = 0; i <= 9; i++)
            {
                d[i.ToString()] = KeyCode.Alpha0 + i;
                d["[" + i + "]"] = KeyCode.Keypad0 + i;
            }
            for (int i = 1; i <= 15; i++) d["f" + i] = KeyCode.F1 + (i - 1);
            for (int i = 0; i <= 6; i++) d["mouse " + i] = KeyCode.Mouse0 + i;
            for (int i = 0; i <= 19; i++) d["joystick button " + i] = KeyCode.JoystickButton0 + i;
            d["[.]"] = KeyCode.KeypadPeriod; d["[/]"] = KeyCode.KeypadDivide; d["[*]"] = KeyCode.KeypadMultiply;
            d["[-]"] = KeyCode.KeypadMinus; d["[+]"] = KeyCode.KeypadPlus; d["enter"] = KeyCode.KeypadEnter; d["equals"] = KeyCode.KeypadEquals;
            d["up"] = KeyCode.UpArrow; d["down"] = KeyCode.DownArrow; d["right"] = KeyCode.RightArrow; d["left"] = KeyCode.LeftArrow;
            d["insert"] = KeyCode.Insert; d["home"] = KeyCode.Home; d["end"] = KeyCode.End; d["page up"] = KeyCode.PageUp; d["page down"] = KeyCode.PageDown;
            d["backspace"] = KeyCode.Backspace; d["tab"] = KeyCode.Tab; d["clear"] = KeyCode.Clear; d["return"] = KeyCode.Return;
            d["pause"] = KeyCode.Pause; d["escape"] = KeyCode.Escape; d["space"] = KeyCode.Space; d["delete"] = KeyCode.Delete;
            d["numlock"] = KeyCode.Numlock; d["caps lock"] = KeyCode.CapsLock; d["scroll lock"] = KeyCode.ScrollLock;
            d["right shift"] = KeyCode.RightShift; d["left shift"] = KeyCode.LeftShift;
            d["right ctrl"] = KeyCode.RightControl; d["left ctrl"] = KeyCode.LeftControl;
            d["right alt"] = KeyCode.RightAlt; d["left alt"] = KeyCode.LeftAlt;
            d["right cmd"] = KeyCode.RightCommand; d["left cmd"] = KeyCode.LeftCommand;
            d["left super"] = KeyCode.LeftWindows; d["right super"] = KeyCode.RightWindows; d["alt gr"] = KeyCode.AltGr;
            d["help"] = KeyCode.Help; d["print screen"] = KeyCode.Print; d["sys req"] = KeyCode.SysReq; d["break"] = KeyCode.Break; d["menu"] = KeyCode.Menu;
            foreach (var p in new Dictionary<string, KeyCode>
            {
                { "!", KeyCode.Exclaim }, { "\"", KeyCode.DoubleQuote }, { "#", KeyCode.Hash }, { "$", KeyCode.Dollar }, { "&", KeyCode.Ampersand },
                { "'", KeyCode.Quote }, { "(", KeyCode.LeftParen }, { ")", KeyCode.RightParen }, { "*", KeyCode.Asterisk }, { "+", KeyCode.Plus },
                { ",", KeyCode.Comma }, { "-", KeyCode.Minus }, { ".", KeyCode.Period }, { "/", KeyCode.Slash }, { ":", KeyCode.Colon },
                { ";", KeyCode.Semicolon }, { "<", KeyCode.Less }, { "=", KeyCode.Equals }, { ">", KeyCode.Greater }, { "?", KeyCode.Question },
                { "@", KeyCode.At }, { "[", KeyCode.LeftBracket }, { "\\", KeyCode.Backslash }, { "]", KeyCode.RightBracket }, { "^", KeyCode.Caret },
                { "_", KeyCode.Underscore }, { "`", KeyCode.BackQuote },
            }) d[p.Key] = p.Value;
            return d;
        }
    }
}
