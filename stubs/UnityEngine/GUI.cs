// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUILayoutUtility, GUIStyle, GUISkin, GUIContent, RectOffset,
// Event). Nothing is drawn: each control is recorded in Engine's pass list and answers what the host queued for it.
using System;
using System.Linq;

namespace UnityEngine
{
    public enum EventType { MouseDown, MouseUp, MouseMove, MouseDrag, KeyDown, KeyUp, ScrollWheel, Repaint, Layout, Used }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    /// <summary>What the current IMGUI pass handles: the host's queued mouse or wheel event, else Repaint.</summary>
    public class Event
    {
        public EventType type;
        public int button;
        public Vector2 mousePosition, delta;
        public static Event current { get; internal set; } = new Event { type = EventType.Repaint };
        public void Use() => type = EventType.Used;
    }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
        public int horizontal => left + right;
        public int vertical => top + bottom;
    }

    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor;
    }

    public class GUIContent
    {
        public string text;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public static GUIContent none => new GUIContent("");
    }

    public sealed class GUILayoutOption { }

    public class GUIStyle
    {
        public GUIStyleState normal = new(), hover = new(), active = new(), focused = new(), onNormal = new(), onHover = new(), onActive = new(), onFocused = new();
        public RectOffset border = new(), margin = new(), padding = new(), overflow = new();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
        public bool wordWrap;
        public float fixedWidth, fixedHeight;
        public Vector2 contentOffset;

        public GUIStyle() { }
        /// <summary>An independent copy: states and offsets are copied too.</summary>
        public GUIStyle(GUIStyle other)
        {
            foreach (var f in typeof(GUIStyle).GetFields())
                f.SetValue(this, f.GetValue(other) switch
                {
                    GUIStyleState s => new GUIStyleState { background = s.background, textColor = s.textColor },
                    RectOffset r => new RectOffset(r.left, r.right, r.top, r.bottom),
                    var v => v
                });
        }

        /// <summary>A rough measure: half the font size per character, 1.25 font sizes per line, plus padding.</summary>
        public Vector2 CalcSize(GUIContent content)
        {
            var lines = (content.text ?? "").Split('\n');
            float size = fontSize > 0 ? fontSize : 13;
            return new Vector2(lines.Max(l => l.Length) * size * 0.5f + padding.horizontal, lines.Length * size * 1.25f + padding.vertical);
        }
    }

    public class GUISkin : ScriptableObject
    {
        public Font font;
        public GUIStyle box = new(), button = new(), label = new(), toggle = new(), window = new(), scrollView = new(),
            horizontalScrollbar = new(), verticalScrollbar = new(), m_horizontalSlider = new(), m_horizontalSliderThumb = new();
        /// <summary>The same state as the m_ field of the same name.</summary>
        public GUIStyle horizontalSlider { get => m_horizontalSlider; set => m_horizontalSlider = value; }
        public GUIStyle horizontalSliderThumb { get => m_horizontalSliderThumb; set => m_horizontalSliderThumb = value; }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static Matrix4x4 matrix;
        public static Color color, backgroundColor, contentColor;
        public static bool enabled, changed;
        public static int depth;
        static GUISkin _skin, _default;
        static GUI() => Reset();

        /// <summary>Assigning null selects the default skin, as in Unity.</summary>
        public static GUISkin skin
        {
            get => _skin != null ? _skin : _default != null ? _default : _default = new GUISkin { name = "Default Skin", hideFlags = HideFlags.HideAndDontSave };
            set => _skin = value;
        }

        internal static void Reset()
        {
            matrix = Matrix4x4.identity; color = backgroundColor = contentColor = Color.white;
            enabled = true; changed = false; depth = 0; _skin = null;
        }

        internal static bool Add(string kind, string text, Rect? rect = null) => Engine.Record(new Engine.Control { Kind = kind, Text = text ?? "", Rect = rect }, out _);
        internal static float Slider(Rect? rect, float value, float min, float max) =>
            Engine.Record(new Engine.Control { Kind = "Slider", Rect = rect, Value = value, Min = min, Max = max }, out var a)
                ? Mathf.Clamp(a, Math.Min(min, max), Math.Max(min, max)) : value;

        /// <summary>
        /// Styles passed to these controls are ignored and nothing is drawn, whereas Unity draws
        /// each control with the given style.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style = null) => Add("Label", text, position);
        public static void Label(Rect position, GUIContent content, GUIStyle style) => Add("Label", content.text, position);
        /// <summary>
        /// True only when Engine.Click was queued for this control's index, whatever the mouse
        /// does; Unity's button returns true when a click on it is released.
        /// </summary>
        public static bool Button(Rect position, string text) => Add("Button", text, position);
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) =>
            Slider(position, value, leftValue, rightValue);
        /// <summary>
        /// Empty in this stub; Unity draws the texture into the rect.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill, bool alphaBlend = true) { }
        /// <summary>
        /// Empty here; in Unity it lets the user drag the window by this area.
        /// </summary>
        public static void DragWindow(Rect position) { }
    }

    public static class GUILayout
    {
        /// <summary>
        /// Layout options carry no value in this stub and are never read, unlike Unity, where they
        /// fix a control's width, height or stretching.
        /// </summary>
        public static GUILayoutOption Width(float width) => new GUILayoutOption();
        public static GUILayoutOption Height(float height) => new GUILayoutOption();
        public static GUILayoutOption ExpandWidth(bool expand) => new GUILayoutOption();

        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Add("Label", text);
        public static void Box(GUIContent content, GUIStyle style, params GUILayoutOption[] options) => GUI.Add("Box", content.text);
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Add("Button", text);

        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) =>
            Engine.Record(new Engine.Control { Kind = "Toggle", Text = text, Value = value ? 1f : 0f }, out _) ? !value : value;

        public static float HorizontalSlider(float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb, params GUILayoutOption[] options) =>
            GUI.Slider(null, value, leftValue, rightValue);

        /// <summary>
        /// xCount is ignored and the grid is recorded as one control; Unity lays its buttons out in
        /// rows of xCount.
        /// </summary>
        public static int SelectionGrid(int selected, string[] texts, int xCount, GUIStyle style, params GUILayoutOption[] options) =>
            Engine.Record(new Engine.Control { Kind = "Grid", Value = selected, Options = texts }, out var a)
                ? Math.Clamp((int)a, 0, texts.Length - 1) : selected;

        /// <summary>Records the window, runs its function and returns the rect unchanged.</summary>
        public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options)
        {
            GUI.Add("Window", text, screenRect);
            func(id);
            return screenRect;
        }

        /// <summary>The scroll position is handed back as given.</summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
        public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, GUIStyle horizontalScrollbar,
            GUIStyle verticalScrollbar, GUIStyle background, params GUILayoutOption[] options) => scrollPosition;
        public static void EndScrollView() { }
        /// <summary>
        /// Layout groups and spaces do nothing here, so GUILayout controls are recorded without a
        /// Rect; in Unity they decide where the following controls go.
        /// </summary>
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
    }

    public static class GUILayoutUtility
    {
        /// <summary>
        /// Always placed at the origin with exactly the size asked; Unity reserves the rect within
        /// the current layout group and places it there.
        /// </summary>
        public static Rect GetRect(float width, float height, params GUILayoutOption[] options) => new Rect(0f, 0f, width, height);
    }
}
