// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI that records what it draws instead of rendering;
// buttons answer taps queued with Engine.Tap, text fields return text given with Engine.Type.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each control of a GUI pass as a DrawnControl holding its screen rect, text, texture
    /// name and the part of the rect a tap can reach, mapping GUI rects through matrix and the
    /// offsets of open groups, scroll views and windows. BeginPass starts an empty list,
    /// EndBehaviour stamps each script's controls with its order and final depth, and EndPass sorts
    /// them, highest depth first, into s_lastDrawn. A Button is true in the frame the tap is
    /// pressed on it, while Unity's is true when the mouse is released over it.
    /// </summary>
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum TextClipping { Overflow, Clip }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum EventType { Repaint = 7 }

    // The one OnGUI pass a frame both takes the taps and draws, so the event it reports is always the repaint.
    public sealed class Event
    {
        public static Event current { get; } = new Event();
        public EventType type { get { return EventType.Repaint; } }
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        static GUISkin s_skin;
        static GUISkin s_defaultSkin;

        public static GUISkin skin
        {
            get { return s_skin ?? (s_skin = DefaultSkin); }
            set { s_skin = value ?? DefaultSkin; }
        }
        internal static GUISkin DefaultSkin { get { return s_defaultSkin ?? (s_defaultSkin = new GUISkin()); } }

        public static Color color { get; set; } = Color.white;
        public static bool enabled { get; set; } = true;
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static int depth { get; set; }

        // ---- pass state (one OnGUI pass per frame) ----
        struct Clip { public Vector2 offset; public Rect screen; }
        static readonly Stack<Clip> s_groups = new Stack<Clip>();
        static Vector2 s_offset;
        static List<DrawnControl> s_drawn = new List<DrawnControl>();
        internal static List<DrawnControl> s_lastDrawn = new List<DrawnControl>();
        static bool s_tapUsed;
        static int s_seq;
        static int s_fieldsThisPass, s_fieldsLastPass;
        internal static string s_pendingText;

        internal static void BeginPass()
        {
            s_drawn = new List<DrawnControl>();
            s_tapUsed = false;
            s_fieldsLastPass = s_fieldsThisPass;
            s_fieldsThisPass = 0;
        }
        internal static void EndPass()
        {
            s_lastDrawn = s_drawn.OrderByDescending(d => d.Depth).ThenBy(d => d.m_order).ThenBy(d => d.m_seq).ToList();
        }
        // Unity resets the GUI state for each script's OnGUI; depth stays the script's own.
        internal static void BeginBehaviour(int ownDepth)
        {
            matrix = Matrix4x4.identity;
            color = Color.white;
            enabled = true;
            depth = ownDepth;
            s_skin = null;
            s_groups.Clear();
            s_offset = Vector2.zero;
            GUILayout.s_areas.Clear();
            s_seq = s_drawn.Count;
        }
        internal static void EndBehaviour(int order, int finalDepth)
        {
            for (int i = s_seq; i < s_drawn.Count; i++) { s_drawn[i].m_order = order; s_drawn[i].m_seq = i; s_drawn[i].Depth = finalDepth; }
        }

        // GUI-space rect (inside the current groups) to screen space.
        internal static Rect ToScreen(Rect r)
        {
            Matrix4x4 m = matrix;
            float x0 = r.x + s_offset.x, y0 = r.y + s_offset.y, x1 = x0 + r.width, y1 = y0 + r.height;
            Vector3 a = m.MultiplyPoint(new Vector3(x0, y0, 0)), b = m.MultiplyPoint(new Vector3(x1, y0, 0));
            Vector3 c = m.MultiplyPoint(new Vector3(x0, y1, 0)), d = m.MultiplyPoint(new Vector3(x1, y1, 0));
            float minX = Math.Min(Math.Min(a.x, b.x), Math.Min(c.x, d.x)), maxX = Math.Max(Math.Max(a.x, b.x), Math.Max(c.x, d.x));
            float minY = Math.Min(Math.Min(a.y, b.y), Math.Min(c.y, d.y)), maxY = Math.Max(Math.Max(a.y, b.y), Math.Max(c.y, d.y));
            return Rect.MinMaxRect(minX, minY, maxX, maxY);
        }

        // Inside the screen (a tap lands nowhere else, as on a phone) and the groups, scroll views and windows drawn in.
        static bool Visible(Vector2 p)
        {
            foreach (Clip c in s_groups) if (!c.screen.Contains(p)) return false;
            return new Rect(0, 0, Screen.width, Screen.height).Contains(p);
        }

        // The part of a screen rect that Visible lets a tap reach; null when none (a text drawn at a point: when the point is out).
        static Rect? Reach(Rect r)
        {
            float x0 = Math.Max(r.xMin, 0), y0 = Math.Max(r.yMin, 0), x1 = Math.Min(r.xMax, Screen.width), y1 = Math.Min(r.yMax, Screen.height);
            foreach (Clip c in s_groups) { x0 = Math.Max(x0, c.screen.xMin); y0 = Math.Max(y0, c.screen.yMin); x1 = Math.Min(x1, c.screen.xMax); y1 = Math.Min(y1, c.screen.yMax); }
            bool shown = (x1 > x0 || r.width == 0 && x1 == x0) && (y1 > y0 || r.height == 0 && y1 == y0);
            return shown ? Rect.MinMaxRect(x0, y0, x1, y1) : null;
        }

        // True once per frame for the first enabled control under this frame's tap.
        internal static bool Hit(Rect screen)
        {
            if (!Input.TapThisFrame || s_tapUsed || !enabled) return false;
            Vector2 p = Input.TapPoint;
            if (!screen.Contains(p) || !Visible(p)) return false;
            s_tapUsed = true;
            return true;
        }

        internal static DrawnControl Record(string kind, string text, Texture tex, GUIStyle style, Rect screen)
        {
            string texName = !Object.IsNull(tex) ? tex.name
                : style != null && style.normal != null && !Object.IsNull(style.normal.background) ? style.normal.background.name : null;
            Rect? reach = Reach(screen);
            DrawnControl d = new DrawnControl { Kind = kind, Text = text, Texture = texName, Rect = screen, Reach = reach ?? screen, Clipped = reach == null, Enabled = enabled, Depth = depth };
            s_drawn.Add(d);
            return d;
        }

        internal static void PushGroup(Rect screenClip, Vector2 newOffset)
        {
            s_groups.Push(new Clip { offset = s_offset, screen = screenClip });
            s_offset = newOffset;
        }
        internal static void PopGroup()
        {
            if (s_groups.Count == 0) { Debug.LogError("GUI Error: You are pushing more GUIClips than you are popping."); return; }
            s_offset = s_groups.Pop().offset;
        }

        // ---- controls ----

        public static void Label(Rect position, string text) { Record("Label", text, null, skin.label, ToScreen(position)); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", text, null, style, ToScreen(position)); }
        public static void Label(Rect position, Texture image) { Record("Label", "", image, skin.label, ToScreen(position)); }
        public static void Label(Rect position, Texture image, GUIStyle style) { Record("Label", "", image, style, ToScreen(position)); }

        public static void Box(Rect position, GUIContent content) { Record("Box", content.text, content.image, skin.box, ToScreen(position)); }

        public static void DrawTexture(Rect position, Texture image) { DrawTexture(position, image, ScaleMode.StretchToFill); }
        /// <summary>
        /// The scale mode is ignored and the whole rect is recorded, while Unity fits or crops the
        /// image to the rect by scaleMode.
        /// </summary>
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
        {
            if (Object.IsNull(image)) { Debug.LogError("DrawTexture: texture is null"); return; }
            Record("DrawTexture", "", image, null, ToScreen(position));
        }

        public static bool Button(Rect position, string text) { return Button(position, text, null, skin.button); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text, null, style); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, "", image, style); }
        static bool Button(Rect position, string text, Texture image, GUIStyle style)
        {
            Rect s = ToScreen(position);
            Record("Button", text, image, style, s);
            return Hit(s);
        }

        /// <summary>
        /// True only in the one frame a tap is pressed on it, as Button is; Unity's RepeatButton is
        /// true in every frame the mouse is held down on it.
        /// </summary>
        public static bool RepeatButton(Rect position, string text)
        {
            Rect s = ToScreen(position);
            Record("RepeatButton", text, null, skin.button, s);
            return Hit(s);
        }

        internal static bool Toggle(Rect position, bool value, string text)
        {
            Rect s = ToScreen(position);
            Record("Toggle", text, null, skin.toggle, s);
            return Hit(s) ? !value : value;
        }

        public static string TextField(Rect position, string text) { return Field("TextField", position, text, -1, '\0', skin.textField); }
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Field("TextField", position, text, maxLength, '\0', style); }
        public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) { return Field("PasswordField", position, password, -1, maskChar, style); }

        // A field takes the text given with Engine.Type if the last tap fell on it, or if it was the only field drawn last pass.
        static string Field(string kind, Rect position, string text, int maxLength, char mask, GUIStyle style)
        {
            Rect s = ToScreen(position);
            s_fieldsThisPass++;
            string result = text ?? "";
            if (s_pendingText != null)
            {
                bool underTap = Input.HasTapped && s.Contains(Input.TapPoint) && Visible(Input.TapPoint);
                if (underTap || s_fieldsLastPass == 1) { result = s_pendingText; s_pendingText = null; }
            }
            if (maxLength >= 0 && result.Length > maxLength) result = result.Substring(0, maxLength);
            Hit(s);
            Record(kind, mask == '\0' ? result : new string(mask, result.Length), null, style, s);
            return result;
        }

        public static void BeginGroup(Rect position)
        {
            Rect s = ToScreen(position);
            PushGroup(s, new Vector2(s_offset.x + position.x, s_offset.y + position.y));
        }
        public static void EndGroup() { PopGroup(); }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return BeginScrollView(position, scrollPosition, viewRect, false, false); }
        /// <summary>
        /// The two always-show flags are ignored and no scrollbars are drawn or recorded, so the
        /// position changes only through the scrollPosition passed in; Unity draws scrollbars that
        /// the user can move.
        /// </summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            // As Unity: the position is clamped so that the content never scrolls past its end (a short content stays at 0).
            scrollPosition.x = System.Math.Clamp(scrollPosition.x, 0f, System.Math.Max(viewRect.width - position.width, 0f));
            scrollPosition.y = System.Math.Clamp(scrollPosition.y, 0f, System.Math.Max(viewRect.height - position.height, 0f));
            Rect s = ToScreen(position);
            PushGroup(s, new Vector2(s_offset.x + position.x - scrollPosition.x, s_offset.y + position.y - scrollPosition.y));
            return scrollPosition;
        }
        public static void EndScrollView() { PopGroup(); }
        /// <summary>
        /// The argument is ignored; no scroll wheel is read here.
        /// </summary>
        public static void EndScrollView(bool handleScrollWheel) { PopGroup(); }

        // Draws the window frame and calls its function inside it (window coordinates start at its corner).
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, text, skin.window); }
        /// <summary>
        /// The window's record sorts by depth with the caller's other controls, while Unity's
        /// windows float above normal GUI controls; the rect always comes back unchanged, with no
        /// GUI.DragWindow to move it.
        /// </summary>
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            Rect s = ToScreen(clientRect);
            Record("Window", text, null, style, s);
            PushGroup(s, new Vector2(s_offset.x + clientRect.x, s_offset.y + clientRect.y));
            try { func(id); }
            finally { PopGroup(); }
            return clientRect;
        }
    }

    public sealed class GUILayoutOption
    {
        internal GUILayoutOption() { }
    }

    // Minimal automatic layout: controls stack downwards inside BeginArea, one line each.
    public static class GUILayout
    {
        const float LineHeight = 22f;
        internal class Area { public Rect rect; public float y; }
        internal static readonly Stack<Area> s_areas = new Stack<Area>();

        public static void BeginArea(Rect screenRect)
        {
            GUI.BeginGroup(screenRect);
            s_areas.Push(new Area { rect = screenRect });
        }
        public static void EndArea()
        {
            if (s_areas.Count > 0) s_areas.Pop();
            GUI.EndGroup();
        }
        /// <summary>
        /// Options are ignored and each control takes one 22-pixel line the width of its area;
        /// outside any area every control gets the top line at y 0, while Unity sizes controls by
        /// content and options and stacks them down from the screen's corner.
        /// </summary>
        static Rect Next()
        {
            Area a = s_areas.Count > 0 ? s_areas.Peek() : null;
            float w = a != null ? a.rect.width : Screen.width;
            float y = a != null ? a.y : 0;
            if (a != null) a.y += LineHeight;
            return new Rect(0, y, w, LineHeight);
        }
        public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(Next(), text); }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return GUI.Toggle(Next(), value, text); }
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        static GUIStyle s_none;

        public string name { get; set; } = "";
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public TextAnchor alignment { get; set; }
        public Font font { get; set; }
        public TextClipping clipping { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }

        public static GUIStyle none { get { return s_none ?? (s_none = new GUIStyle { name = "none" }); } }

        // A style named in a string is looked up in the current skin.
        public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }

        public override string ToString() { return "GUIStyle '" + name + "'"; }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public sealed class GUIContent
    {
        public string text { get; set; } = "";
        public Texture image { get; set; }
        public static GUIContent none { get { return new GUIContent(); } }
    }

    public sealed class GUISkin : Object
    {
        public GUISkin()
        {
            name = "Default Skin";
            box = Make("box"); button = Make("button"); toggle = Make("toggle"); label = Make("label");
            textField = Make("textfield"); window = Make("window");
            horizontalScrollbar = Make("horizontalscrollbar"); horizontalScrollbarThumb = Make("horizontalscrollbarthumb");
            verticalScrollbar = Make("verticalscrollbar"); verticalScrollbarThumb = Make("verticalscrollbarthumb");
            label.normal.textColor = button.normal.textColor = Color.white;
        }
        static GUIStyle Make(string n) { return new GUIStyle { name = n }; }

        public GUIStyle box { get; set; }
        public GUIStyle button { get; set; }
        public GUIStyle toggle { get; set; }
        public GUIStyle label { get; set; }
        public GUIStyle textField { get; set; }
        public GUIStyle window { get; set; }
        public GUIStyle horizontalScrollbar { get; set; }
        public GUIStyle horizontalScrollbarThumb { get; set; }
        public GUIStyle verticalScrollbar { get; set; }
        public GUIStyle verticalScrollbarThumb { get; set; }
        public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];

        // Case-insensitive, as in Unity; logs and gives GUIStyle.none when the skin has no such style.
        internal GUIStyle GetStyle(string styleName)
        {
            GUIStyle found = new[] { box, button, toggle, label, textField, window, horizontalScrollbar, horizontalScrollbarThumb, verticalScrollbar, verticalScrollbarThumb }
                .Concat(customStyles ?? new GUIStyle[0])
                .FirstOrDefault(st => st != null && string.Equals(st.name, styleName, StringComparison.OrdinalIgnoreCase));
            if (found != null) return found;
            Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
            return GUIStyle.none;
        }
    }
}
