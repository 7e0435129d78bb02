// Stand-in for the Unity engine (UnityEngine): Input whose state is set by the host, KeyCode, Touch.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Ended = 3 }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), press_q = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touch_list = new Touch[0];

        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches => (Touch[])touch_list.Clone();

        public static bool GetKey(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        /// <summary>Host: the axis keeps its value until set again.</summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        /// <summary>Host: next frame GetKeyDown and GetKey are true, the frame after GetKeyUp is.</summary>
        public static void Press(KeyCode key) => press_q.Add(key);

        internal static void BeginFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            down.UnionWith(press_q);
            press_q.Clear();
        }

        internal static void Reset()
        {
            down.Clear(); up.Clear(); press_q.Clear(); axes.Clear();
            touch_list = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }

    public enum KeyCode
    {
        Alpha1 = 49, Alpha2, Alpha3, L = 108, P = 112, R = 114, U = 117, V, Y = 121,
        Keypad1 = 257, Keypad2, LeftShift = 304, LeftControl = 306, Mouse0 = 323, Mouse1
    }
}
