// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI that records what is drawn and answers the host's clicks and typing.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyle() { }
    }

    /// <summary>
    /// Each call is recorded (Host.drawn after the frame). A click queued by Host.Click goes to the first button or
    /// toggle whose caption or drawing object's name matches; Host.Type text goes to that object's text field or slider.
    /// </summary>
    public static class GUI
    {
        public static Color color = Color.white;
        public static bool enabled = true;
        static List<Host.Drawn> frame = new List<Host.Drawn>();
        static string click;
        static bool click_done;
        static Dictionary<string, string> typed = new Dictionary<string, string>();

        internal static void Begin(string c, Dictionary<string, string> t)
        {
            frame = new List<Host.Drawn>();
            click = c;
            click_done = false;
            typed = new Dictionary<string, string>(t);
        }
        internal static List<Host.Drawn> End(out bool done)
        {
            done = click_done;
            click = null;
            typed.Clear();
            return frame;
        }
        internal static void Reset()
        {
            frame = new List<Host.Drawn>();
            click = null;
            typed.Clear();
            color = Color.white;
            enabled = true;
        }

        static Host.Drawn Rec(string kind, Rect r, string text)
        {
            Host.Drawn d = new Host.Drawn { kind = kind, text = text ?? "", owner = Host.current != null ? Host.current.gameObject.name : "" };
            frame.Add(d);
            return d;
        }
        static bool Clicked(Host.Drawn d)
        {
            // Unity hands clicks to controls by mouse position through GUI events, but here the
            // Rect is never read. The one queued click goes to the first enabled button or toggle
            // whose caption or owning object's name equals it, and it is used up at most once per
            // frame.
            if (click == null || click_done || !enabled || d.text != click && d.owner != click) return false;
            click_done = true;
            return true;
        }
        static bool Typed(Host.Drawn d, out string text)
        {
            text = null;
            if (!enabled || !typed.TryGetValue(d.owner, out text)) return false;
            typed.Remove(d.owner);
            return true;
        }
        static string Name(Texture t) => t != null ? t.name : "";

        public static void Label(Rect position, string text) => Rec("label", position, text);
        /// <summary>
        /// The style is ignored here, while Unity draws the label with it.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => Rec("label", position, text);
        public static void Box(Rect position, string text) => Rec("box", position, text);
        public static bool Button(Rect position, string text) => Clicked(Rec("button", position, text));
        public static bool Toggle(Rect position, bool value, string text) => Toggle(position, value, text, null);
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            Host.Drawn d = Rec("toggle", position, text);
            d.value = value;
            return Clicked(d) ? !value : value;
        }
        public static string TextField(Rect position, string text) => Field(position, text);
        static string Field(Rect position, string text)
        {
            if (!Typed(Rec("text", position, text), out string s)) return text;
            return s;
        }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => Slider(position, value, leftValue, rightValue);
        static float Slider(Rect position, float value, float a, float b)
        {
            if (!Typed(Rec("slider", position, value.ToString(CultureInfo.InvariantCulture)), out string s)) return value;
            return Mathf.Clamp(float.Parse(s, CultureInfo.InvariantCulture), Mathf.Min(a, b), Mathf.Max(a, b));
        }
        public static void DrawTexture(Rect position, Texture image) => Rec("texture", position, Name(image));
    }
}
