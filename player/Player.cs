// The player: Unity's part and no more. Loads a scene from Scenes.Table onto one root object, fills the inspector
// references Unity would have set, runs frames with Engine.Step(), swaps scenes on Application.LoadLevel, and
// carries out script steps (frames, tap, swipe, key, type, screen, wait-scene, wait-text, quit).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Numer0n.Core;
using UnityEngine;

namespace Numer0n.Player
{
    public sealed class Player : IDisposable
    {
        /// <summary>Real milliseconds slept after each frame, so that socket and HTTP answers arrive while frames run.</summary>
        public int FrameSleepMs = 5;

        /// <summary>Frames a wait-scene / wait-text step runs at most when the step gives no limit.</summary>
        public int DefaultWaitFrames = 3000;

        /// <summary>The loaded scene (null before the first load).</summary>
        public string Scene { get; private set; }

        /// <summary>The scene the game last asked for with Application.LoadLevel.</summary>
        public string RequestedScene { get; private set; }

        /// <summary>The scene's root object, holding the scene's scripts.</summary>
        public GameObject Root { get; private set; }

        /// <summary>Set by quit, by Application.Quit, or by a change to a scene the table does not have.</summary>
        public bool Stopped { get; private set; }

        /// <summary>With mock, the game runs on the mock login and app (Numer0nSystem.MockMode), set before the first scene takes the app.</summary>
        public Player(bool mock = false)
        {
            // Must be set before the first Load, which is when the scene's scripts take the app.
            if (mock) Numer0nSystem.MockMode = true;
            Engine.LoadLevelRequested += OnLoadLevel;
            // Registered before any Load so that Resources.Load of a part's type name finds its
            // prefab.
            foreach (KeyValuePair<string, Action<GameObject>> prefab in Scenes.Prefabs) Resources.Prefabs[prefab.Key] = prefab.Value;
        }

        public void Dispose()
        {
            Engine.LoadLevelRequested -= OnLoadLevel;
            Engine.DestroyAll();
        }

        static void Print(string line) { Engine.Log(line); }

        /// <summary>Builds the scene's root object with its scripts; an unknown scene stops the player.</summary>
        public bool Load(string scene)
        {
            Type[] types;
            if (!Scenes.Table.TryGetValue(scene, out types))
            {
                Print("[player] unknown scene \"" + scene + "\": stopping");
                Stopped = true;
                return false;
            }
            Scene = scene;
            // Built as an inactive template and then instantiated, so that each Awake sees its inspector values, as from a scene file.
            Root = (GameObject)Resources.Load(scene, typeof(GameObject));
            // Fill runs while Root is still the template, so a field is linked to a root component
            // only if its type comes earlier in types. A later type gets its own child object
            // instead.
            foreach (Type t in types) Fill(Root.AddComponent(t));
            Action<GameObject> inspector;
            if (Scenes.Inspector.TryGetValue(scene, out inspector)) inspector(Root);
            Root = (GameObject)UnityEngine.Object.Instantiate(Root);
            Root.name = scene;
            return true;
        }

        void OnLoadLevel(string scene)
        {
            RequestedScene = scene;
            Print("[player] scene " + Scene + " -> " + scene);
            // The old scene's objects go before the new scene loads. If the new scene is unknown,
            // Scene stays null and the player stops.
            Engine.DestroyAll();
            Scene = null;
            Load(scene);
        }

        // Sets each null inspector field (public, or [SerializeField]) as the scene file would have:
        // a component of that type in the scene (added on an object of its own if missing), a blank asset, an empty style, list or array.
        void Fill(Component c)
        {
            // Stops at MonoBehaviour so the engine's own fields are never touched. DeclaredOnly
            // visits each field once per class.
            for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Readonly fields and fields that already have a value, an initializer's
                    // included, are left as they are.
                    bool inspector = (f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), true);
                    if (!inspector || f.IsInitOnly || f.GetValue(c) != null) continue;
                    object value = Placeholder(f.FieldType, f.Name);
                    // Types with no placeholder (numbers, enums, an abstract component not found)
                    // keep their value.
                    if (value != null) f.SetValue(c, value);
                }
            }
        }

        object Placeholder(Type type, string name)
        {
            if (typeof(Component).IsAssignableFrom(type))
            {
                Component found = Root.GetComponentInChildren(type);
                // An abstract type cannot be added, so it gives the found component or null.
                if (found != null || type.IsAbstract) return found;
                // any other part (an effect, a prefab) on an object of its own under the root, as the scene file kept it
                GameObject part = (GameObject)Resources.Load(type.Name, typeof(GameObject));
                // Parented under Root so that a later field of the same type finds this part
                // instead of adding another.
                part.transform.parent = Root.transform;
                Type[] with;
                if (Scenes.PartComponents.TryGetValue(type, out with)) foreach (Type w in with) part.AddComponent(w);
                Component added = part.AddComponent(type);
                // Filled before PartInspector runs, so the inspector's values replace the
                // placeholders.
                Fill(added);
                Action<Component> values;
                if (Scenes.PartInspector.TryGetValue(type, out values)) values(added);
                return added;
            }
            if (type == typeof(GameObject) || type == typeof(Texture) || type == typeof(Texture2D) || type == typeof(Font)
                || type == typeof(AudioClip) || type == typeof(Material))
                return Resources.Load(name, type);
            if (type == typeof(GUIStyle)) return new GUIStyle();
            if (type == typeof(GUISkin)) return new GUISkin();
            if (type == typeof(string)) return string.Empty;
            if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
            // A [Serializable] plain class is never null in the inspector; its own fields are filled likewise.
            if (type.IsClass && type.IsSerializable && !typeof(UnityEngine.Object).IsAssignableFrom(type) && type.GetConstructor(System.Type.EmptyTypes) != null)
            {
                object value = Activator.CreateInstance(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (f.GetValue(value) == null) f.SetValue(value, Placeholder(f.FieldType, f.Name));
                return value;
            }
            return null;
        }

        /// <summary>Runs one frame.</summary>
        public void Step()
        {
            if (Stopped) return;
            Engine.Step();
            if (Engine.QuitRequested)
            {
                Print("[player] Application.Quit");
                Stopped = true;
            }
            // Zero or less runs frames without sleeping.
            if (FrameSleepMs > 0) Thread.Sleep(FrameSleepMs);
        }

        public void Frames(int n) { for (int i = 0; i < n && !Stopped; i++) Step(); }

        /// <summary>Taps a screen point: pressed in the next frame, released in the one after.</summary>
        public void Tap(float x, float y)
        {
            Engine.Tap(x, y);
            // Two frames: the press, then the release.
            Frames(2);
        }

        /// <summary>Swipes one finger from (x1, y1) to (x2, y2): pressed in the next frame, moved over five, released in the one after.</summary>
        public void Swipe(float x1, float y1, float x2, float y2)
        {
            Engine.Swipe(x1, y1, x2, y2, 5);
            // Seven frames: one press, five moves, one release.
            Frames(7);
        }

        /// <summary>Taps the front-most control of the last frame whose text or texture name contains text (buttons and fields first,
        /// ones not clipped first), in the middle of the part that a tap reaches.</summary>
        public bool Tap(string text)
        {
            DrawnControl c = Find(text, true) ?? Find(text, false);
            // Objects on the table are tried only when no drawn control matches.
            if (c == null && TapMesh(text)) return true;
            if (c == null)
            {
                Print("[player] nothing drawn shows \"" + text + "\"");
                return false;
            }
            if (c.Clipped) Print("[player] \"" + text + "\" is clipped: a tap reaches nothing");
            Tap(c.Reach.x + c.Reach.width / 2f, c.Reach.y + c.Reach.height / 2f);
            return true;
        }

        /// <summary>Taps the screen point of a shown object (see Shown) by name, or by a texture it shows.</summary>
        bool TapMesh(string name)
        {
            foreach (KeyValuePair<GameObject, Vector3> o in Shown())
            {
                if (o.Key.name != name && !Textures(o.Key).Any(t => t.Contains(name))) continue;
                Tap(o.Value.x, o.Value.y);
                return true;
            }
            return false;
        }

        /// <summary>The objects with an enabled collider that a tap reaches first, each with its screen point (top-left origin):
        /// a mesh GUI object through its screen's camera, any other (a card on the table) through an enabled camera that shows it.</summary>
        static IEnumerable<KeyValuePair<GameObject, Vector3>> Shown()
        {
            foreach (GameObject go in Engine.Objects.ToList())
            {
                Collider box = go.GetComponent<BoxCollider>();
                if (box == null || !box.enabled) continue;
                // a mesh that draws itself is shown by its own screen's camera only
                Camera own = ScreenCamera(go);
                // The object's own screen camera comes first. An object without a renderer may
                // also be reached through any other camera.
                IEnumerable<Camera> cams = new[] { own };
                if (go.GetComponent<Renderer>() == null) cams = cams.Concat(Engine.Objects.Select(c => c.GetComponent<Camera>()));
                cams = cams.Where(c => c != null).Distinct();
                foreach (Camera cam in cams)
                {
                    if (!cam.enabled) continue;
                    Vector3 p = cam.WorldToScreenPoint(go.transform.position);
                    RaycastHit hit;
                    // Skips a point behind the camera or off the screen, and an object that
                    // another collider covers, since a tap would hit that collider first.
                    if (p.z <= 0 || p.x < 0 || p.x > UnityEngine.Screen.width || p.y < 0 || p.y > UnityEngine.Screen.height
                        || !Physics.Raycast(cam.ScreenPointToRay(p), out hit) || hit.collider != box) continue;
                    // Unity screen points start at the bottom left, while taps use the top left: y
                    // becomes height - y.
                    yield return new KeyValuePair<GameObject, Vector3>(go, new Vector3(p.x, UnityEngine.Screen.height - p.y, 0));
                    // Each object is given once, for the first camera that reaches it.
                    break;
                }
            }
        }

        // The textures that an object and its children show (enabled renderers).
        static IEnumerable<string> Textures(GameObject go)
        {
            Renderer r = go.GetComponent<Renderer>();
            if (r != null && r.enabled && r.material.mainTexture != null) yield return r.material.mainTexture.name;
            for (int i = 0; i < go.transform.childCount; i++)
                foreach (string t in Textures(go.transform.GetChild(i).gameObject)) yield return t;
        }

        static Camera ScreenCamera(GameObject go)
        {
            // The nearest camera on the object or one of its parents.
            for (Transform t = go.transform; t != null; t = t.parent) if (t.GetComponent<Camera>() != null) return t.GetComponent<Camera>();
            return null;
        }

        /// <summary>The texts of the text meshes that an enabled camera shows.</summary>
        static IEnumerable<string> MeshTexts()
        {
            foreach (GameObject go in Engine.Objects)
            {
                TextMesh mesh = go.GetComponent<TextMesh>();
                Camera cam = ScreenCamera(go);
                if (mesh != null && !string.IsNullOrEmpty(mesh.text) && cam != null && cam.enabled) yield return go.name + ": " + mesh.text;
            }
        }

        static DrawnControl Find(string text, bool controlsOnly)
        {
            // OrderBy is stable, so drawing order is kept within each group. Clipped controls come
            // first and LastOrDefault takes the last match, so the front-most unclipped control
            // wins.
            return Engine.Drawn.OrderBy(d => !d.Clipped).LastOrDefault(d => (!controlsOnly || d.Kind.EndsWith("Button") || d.Kind.EndsWith("Field") || d.Kind == "Toggle")
                && ((d.Text ?? "").Contains(text) || (d.Texture ?? "").Contains(text)));
        }

        /// <summary>The text the next text field takes (the one under the last tap, or the only one).</summary>
        public void Type(string text)
        {
            Engine.Type(text);
            Frames(1);
        }

        /// <summary>What the last frame drew, one control a line; a control outside the screen or the group, scroll view
        /// or window it is drawn in is marked clipped (a tap on it does nothing).</summary>
        public string Screen()
        {
            StringBuilder sb = new StringBuilder();
            foreach (DrawnControl d in Engine.Drawn)
                sb.AppendLine(d.Kind + " \"" + d.Text + "\" " + (d.Texture ?? "-") + " " + d.Rect + (d.Enabled ? "" : " (disabled)") + (d.Clipped ? " (clipped)" : ""));
            foreach (string t in MeshTexts()) sb.AppendLine("TextMesh " + t);
            foreach (KeyValuePair<GameObject, Vector3> o in Shown())
                sb.AppendLine("Object \"" + o.Key.name + "\" " + string.Join(" ", Textures(o.Key).Distinct()) + " (x:" + o.Value.x.ToString("F0") + ", y:" + o.Value.y.ToString("F0") + ")");
            return sb.ToString();
        }

        /// <summary>Whether a control of the last frame (with unclipped, one not clipped) or a text mesh shows the text.</summary>
        public bool Shows(string text, bool unclipped = false)
        {
            DrawnControl c = Find(text, false);
            // && binds before ||, so a text mesh counts even when unclipped is asked for.
            return c != null && !(unclipped && c.Clipped) || MeshTexts().Any(t => t.Contains(text));
        }

        /// <summary>Runs frames until the scene is loaded (false at the limit, or when the player stops first).</summary>
        public bool WaitScene(string scene, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !Stopped && Scene != scene; i++) Step();
            return Scene == scene;
        }

        /// <summary>Runs frames until a drawn control shows the text where a tap reaches it (a popup may slide in from off the screen).</summary>
        public bool WaitText(string text, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !Stopped && !Shows(text, true); i++) Step();
            return Shows(text, true);
        }

        /// <summary>Ends the run as the app closing does (OnApplicationQuit, PlayerPrefs saved).</summary>
        public void Quit()
        {
            // ApplicationQuit runs once, however often Quit is called.
            if (!m_quit) Engine.ApplicationQuit();
            m_quit = true;
            Stopped = true;
        }

        bool m_quit;

        /// <summary>Carries out one script step; false when the step is unknown or malformed.</summary>
        public bool Run(string line)
        {
            List<string> a = Split(line);
            // Empty lines and lines starting with # do nothing and count as good steps.
            if (a.Count == 0 || a[0].StartsWith("#")) return true;
            int n;
            float x, y;
            switch (a[0])
            {
                case "frames":
                    if (a.Count != 2 || !int.TryParse(a[1], out n)) break;
                    Frames(n);
                    return true;
                case "tap":
                    // Two numbers tap a point. Any other single word taps a text, so "tap 12"
                    // looks for the text 12.
                    if (a.Count == 3 && float.TryParse(a[1], out x) && float.TryParse(a[2], out y)) { Tap(x, y); return true; }
                    if (a.Count != 2) break;
                    Tap(a[1]);
                    return true;
                case "swipe":
                    float x2, y2;
                    if (a.Count != 5 || !float.TryParse(a[1], out x) || !float.TryParse(a[2], out y) || !float.TryParse(a[3], out x2) || !float.TryParse(a[4], out y2)) break;
                    Swipe(x, y, x2, y2);
                    return true;
                case "key":
                    KeyCode key;
                    // Enum.TryParse is case-sensitive here and also takes a number as a string.
                    if (a.Count != 2 || !Enum.TryParse(a[1], out key)) break;
                    Engine.Key(key);
                    Frames(1);
                    return true;
                case "type":
                    if (a.Count != 2) break;
                    Type(a[1]);
                    return true;
                case "screen":
                    Print(Screen().TrimEnd());
                    return true;
                case "wait-scene":
                case "wait-text":
                    if (a.Count < 2 || a.Count > 3) break;
                    n = DefaultWaitFrames;
                    if (a.Count == 3 && !int.TryParse(a[2], out n)) break;
                    bool ok = a[0] == "wait-scene" ? WaitScene(a[1], n) : WaitText(a[1], n);
                    // A wait that is not reached is only printed. Run returns false only for an
                    // unknown or malformed step.
                    Print("[player] " + a[0] + " \"" + a[1] + "\": " + (ok ? "ok" : "not reached"));
                    return true;
                case "quit":
                    Quit();
                    return true;
            }
            Print("[player] bad step: " + line);
            return false;
        }

        // Words split on blanks; "double quotes" keep blanks.
        static List<string> Split(string line)
        {
            List<string> words = new List<string>();
            StringBuilder w = null;
            bool quoted = false;
            foreach (char ch in line.Trim())
            {
                // A quote starts a word even when nothing follows, so "" gives an empty word. For
                // example, tap "New Game" gives tap and New Game.
                if (ch == '"') { quoted = !quoted; w = w ?? new StringBuilder(); }
                else if (char.IsWhiteSpace(ch) && !quoted) { if (w != null) words.Add(w.ToString()); w = null; }
                else (w = w ?? new StringBuilder()).Append(ch);
            }
            if (w != null) words.Add(w.ToString());
            return words;
        }
    }
}
