// Stand-in for the Unity engine (UnityEngine): Input whose state is set by the host, KeyCode, Touch.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> press_q = new HashSet<KeyCode>(), hold_q = new HashSet<KeyCode>(), release_q = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touch_list = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; }
        public static string inputString { get; set; } = "";
        public static bool multiTouchEnabled { get; set; } = true;
        public static Touch[] touches => (Touch[])touch_list.Clone();
        public static int touchCount => touch_list.Length;
        public static Touch GetTouch(int index) => touch_list[index];

        public static bool GetKey(KeyCode key) => held.Contains(key) || down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);
        public static bool GetButton(string buttonName) => GetAxis(buttonName) != 0;
        public static bool anyKey => held.Count > 0 || down.Count > 0;
        public static bool anyKeyDown => down.Count > 0;

        /// <summary>Host: the axis keeps its value until set again.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        /// <summary>Host: next frame GetKeyDown and GetKey are true, the frame after GetKeyUp is.</summary>
        public static void Press(KeyCode key) => press_q.Add(key);
        /// <summary>Host: a held key (GetKeyDown on the first frame, GetKeyUp on the frame after release).</summary>
        public static void Hold(KeyCode key, bool on) { if (on) { hold_q.Add(key); release_q.Remove(key); } else { release_q.Add(key); hold_q.Remove(key); } }
        public static void SetTouches(Touch[] list) => touch_list = list == null ? new Touch[0] : (Touch[])list.Clone();

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyCode k in pressed) if (!held.Contains(k)) up.Add(k);
            pressed.Clear();
            foreach (KeyCode k in press_q) { down.Add(k); pressed.Add(k); }
            foreach (KeyCode k in hold_q) if (held.Add(k)) down.Add(k);
            foreach (KeyCode k in release_q) if (held.Remove(k)) up.Add(k);
            press_q.Clear(); hold_q.Clear(); release_q.Clear();
        }

        internal static void Reset()
        {
            held.Clear(); down.Clear(); up.Clear(); press_q.Clear(); hold_q.Clear(); release_q.Clear(); pressed.Clear(); axes.Clear();
            touch_list = new Touch[0];
            mousePosition = Vector3.zero;
            inputString = "";
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41,
        Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand = 309, RightApple = 309, LeftCommand = 310, LeftApple = 310, LeftWindows = 311, RightWindows = 312, AltGr = 313,
        Help = 315, Print, SysReq, Break, Menu,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }
}
