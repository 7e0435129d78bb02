// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI that records what is drawn and answers the host's clicks and typing.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap, richText = true;
        public GUIStyle() { }
        public GUIStyle(GUIStyle other)
        {
            if (other == null) return;
            name = other.name; fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; wordWrap = other.wordWrap; richText = other.richText;
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
            hover = new GUIStyleState { textColor = other.hover.textColor, background = other.hover.background };
            active = new GUIStyleState { textColor = other.active.textColor, background = other.active.background };
        }
        public static GUIStyle none => new GUIStyle();
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle { name = "label" }, button = new GUIStyle { name = "button" }, box = new GUIStyle { name = "box" };
        public GUIStyle textField = new GUIStyle { name = "textfield" }, textArea = new GUIStyle { name = "textarea" }, toggle = new GUIStyle { name = "toggle" };
        public GUIStyle horizontalSlider = new GUIStyle { name = "horizontalslider" }, horizontalSliderThumb = new GUIStyle { name = "horizontalsliderthumb" };
        public GUIStyle verticalSlider = new GUIStyle { name = "verticalslider" }, verticalSliderThumb = new GUIStyle { name = "verticalsliderthumb" }, window = new GUIStyle { name = "window" };
    }

    /// <summary>
    /// Each call is recorded (Host.drawn after the frame). A click queued by Host.Click goes to the first button or
    /// toggle whose caption or drawing object's name matches; Host.Type text goes to that object's text field or slider.
    /// </summary>
    public static class GUI
    {
        public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
        public static bool enabled = true, changed;
        public static int depth;
        public static string tooltip = "";
        public static GUISkin skin = new GUISkin();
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
            color = backgroundColor = contentColor = Color.white;
            enabled = true;
            changed = false;
            skin = new GUISkin();
        }

        static Host.Drawn Rec(string kind, Rect r, string text)
        {
            Host.Drawn d = new Host.Drawn { kind = kind, rect = r, text = text ?? "", enabled = enabled, owner = Host.current != null ? Host.current.gameObject.name : "" };
            frame.Add(d);
            return d;
        }
        static bool Clicked(Host.Drawn d)
        {
            if (click == null || click_done || !enabled || d.text != click && d.owner != click) return false;
            click_done = true;
            changed = true;
            return true;
        }
        static bool Typed(Host.Drawn d, out string text)
        {
            text = null;
            if (!enabled || !typed.TryGetValue(d.owner, out text)) return false;
            typed.Remove(d.owner);
            changed = true;
            return true;
        }
        static string Name(Texture t) => t != null ? t.name : "";

        public static void Label(Rect position, string text) => Rec("label", position, text);
        public static void Label(Rect position, string text, GUIStyle style) => Rec("label", position, text);
        public static void Label(Rect position, Texture image) => Rec("label", position, Name(image));
        public static void Label(Rect position, Texture image, GUIStyle style) => Rec("label", position, Name(image));
        public static void Box(Rect position, string text) => Rec("box", position, text);
        public static void Box(Rect position, string text, GUIStyle style) => Rec("box", position, text);
        public static void Box(Rect position, Texture image) => Rec("box", position, Name(image));
        public static void Box(Rect position, Texture image, GUIStyle style) => Rec("box", position, Name(image));
        public static bool Button(Rect position, string text) => Clicked(Rec("button", position, text));
        public static bool Button(Rect position, string text, GUIStyle style) => Clicked(Rec("button", position, text));
        public static bool Button(Rect position, Texture image) => Clicked(Rec("button", position, Name(image)));
        public static bool Button(Rect position, Texture image, GUIStyle style) => Clicked(Rec("button", position, Name(image)));
        public static bool RepeatButton(Rect position, string text) => Clicked(Rec("button", position, text));
        public static bool RepeatButton(Rect position, string text, GUIStyle style) => Clicked(Rec("button", position, text));
        public static bool Toggle(Rect position, bool value, string text) => Toggle(position, value, text, null);
        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            Host.Drawn d = Rec("toggle", position, text);
            d.value = value;
            return Clicked(d) ? !value : value;
        }
        public static bool Toggle(Rect position, bool value, Texture image) => Toggle(position, value, Name(image), null);
        public static string TextField(Rect position, string text) => Field(position, text, -1);
        public static string TextField(Rect position, string text, int maxLength) => Field(position, text, maxLength);
        public static string TextField(Rect position, string text, GUIStyle style) => Field(position, text, -1);
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) => Field(position, text, maxLength);
        public static string TextArea(Rect position, string text) => Field(position, text, -1);
        public static string TextArea(Rect position, string text, GUIStyle style) => Field(position, text, -1);
        static string Field(Rect position, string text, int maxLength)
        {
            if (!Typed(Rec("text", position, text), out string s)) return text;
            return maxLength >= 0 && s.Length > maxLength ? s.Substring(0, maxLength) : s;
        }
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) => Slider(position, value, leftValue, rightValue);
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) => Slider(position, value, leftValue, rightValue);
        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) => Slider(position, value, topValue, bottomValue);
        public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue, GUIStyle slider, GUIStyle thumb) => Slider(position, value, topValue, bottomValue);
        static float Slider(Rect position, float value, float a, float b)
        {
            if (!Typed(Rec("slider", position, value.ToString(CultureInfo.InvariantCulture)), out string s)) return value;
            return Mathf.Clamp(float.Parse(s, CultureInfo.InvariantCulture), Mathf.Min(a, b), Mathf.Max(a, b));
        }
        public static void DrawTexture(Rect position, Texture image) => Rec("texture", position, Name(image));
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend = true, float imageAspect = 0) => Rec("texture", position, Name(image));
    }
}
