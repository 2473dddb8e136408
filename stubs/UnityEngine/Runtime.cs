// Stand-in for the Unity engine (UnityEngine): plain behaviour, no renderer.
// The frame loop (Engine), game time (Time) and coroutines (Coroutine, WaitForSeconds, WaitForEndOfFrame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The runtime that drives the scripts: the start program calls Step() once per frame.</summary>
    public static class Engine
    {
        static readonly object s_lock = new object();
        static readonly List<GameObject> s_objects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<Object> s_pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> s_messages = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly Dictionary<string, Type> s_componentTypes = new Dictionary<string, Type>();
        static int s_order;
        static string s_pendingLevel;
        static readonly Queue<(string, string, string)> s_posted = new Queue<(string, string, string)>();

        /// <summary>Game seconds that one Step() advances Time by (default 1/30 s).</summary>
        public static float FrameTime = 1f / 30f;

        /// <summary>Where Debug.Log/LogWarning/LogError, print and Application.OpenURL write; default: a line on Console.Out.</summary>
        public static Action<string> Log = line => { lock (Console.Out) Console.Out.WriteLine(line); };

        /// <summary>Fired at the end of the frame in which Application.LoadLevel(name) was called; the handler swaps the scene (e.g. DestroyAll, then build the next one).</summary>
        public static event Action<string> LoadLevelRequested;

        /// <summary>Set once the game has called Application.Quit().</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>What the last OnGUI pass drew, back to front (see DrawnControl).</summary>
        public static IReadOnlyList<DrawnControl> Drawn { get { return GUI.s_lastDrawn; } }

        /// <summary>The scene objects alive now (for a start program that looks at mesh GUI objects).</summary>
        public static IReadOnlyList<GameObject> Objects { get { return LiveObjects(); } }

        /// <summary>Queues a tap at screen point (x, y), top-left origin as GUI sees it; it is pressed during the next frame and released the frame after.</summary>
        public static void Tap(float x, float y) { Input.QueueTap(new Vector2(x, y)); }

        /// <summary>Queues a swipe, one touch from (x1, y1) to (x2, y2) (top-left origin): pressed in the next frame, moved in equal steps over the given frames, released the frame after.</summary>
        public static void Swipe(float x1, float y1, float x2, float y2, int moveFrames)
        {
            Vector2[] path = new Vector2[moveFrames + 1];
            for (int i = 0; i <= moveFrames; i++) path[i] = new Vector2(x1 + (x2 - x1) * i / moveFrames, y1 + (y2 - y1) * i / moveFrames);
            Input.QueueGesture(path);
        }

        /// <summary>Queues a key press: GetKeyDown(key) is true during the next frame.</summary>
        public static void Key(KeyCode key) { Input.QueueKey(key); }

        /// <summary>Sets the text that the next TextField/PasswordField drawn under the last tap (or the only field drawn) returns.</summary>
        public static void Type(string text) { GUI.s_pendingText = text; }

        /// <summary>Runs one frame: time, Start, Update, coroutines, LateUpdate, OnGUI, end-of-frame coroutines, destroys, level load.</summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            Input.BeginFrame();
            DeliverPosted();

            // Start once, before the first Update, for enabled behaviours (also for ones added during Start).
            for (int pass = 0; pass < 8; pass++)
            {
                bool any = false;
                foreach (MonoBehaviour b in Behaviours())
                {
                    if (b.m_started || !b.enabled || !Alive(b)) continue;
                    b.m_started = true;
                    any = true;
                    if (Send(b, "Start") is IEnumerator e) StartCoroutine(b, e);
                }
                if (!any) break;
            }

            foreach (MonoBehaviour b in Behaviours()) if (b.m_started && b.enabled && Alive(b)) Send(b, "Update");
            ResumeCoroutines(false);
            foreach (MonoBehaviour b in Behaviours()) if (b.m_started && b.enabled && Alive(b)) Send(b, "LateUpdate");
            GuiPass();
            ResumeCoroutines(true);
            ProcessDestroys();
            lock (s_lock) s_coroutines.RemoveAll(c => c.m_done || c.m_stopped);

            string level = s_pendingLevel;
            s_pendingLevel = null;
            if (level != null && LoadLevelRequested != null) LoadLevelRequested(level);
        }

        /// <summary>Destroys every scene object now (OnDestroy is called), stops all coroutines; statics are left alone.</summary>
        public static void DestroyAll()
        {
            foreach (GameObject go in LiveObjects()) if (go.transform.parent == null) DestroyNow(go);
            foreach (GameObject go in LiveObjects()) DestroyNow(go);
            lock (s_lock) { s_pendingDestroy.Clear(); s_coroutines.Clear(); }
        }

        /// <summary>Sends OnApplicationQuit to every live behaviour and saves PlayerPrefs, as Unity does when the app closes.</summary>
        public static void ApplicationQuit()
        {
            foreach (MonoBehaviour b in Behaviours()) if (Alive(b)) Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // ---- internals used by the rest of the stand-in ----

        internal static void RequestLevel(string name) { s_pendingLevel = name; }

        // UnitySendMessage from the Java side (any thread): delivered at the start of the next frame.
        internal static void PostMessage(string objectName, string methodName, string message)
        {
            lock (s_posted) s_posted.Enqueue((objectName, methodName, message));
        }

        static void DeliverPosted()
        {
            List<(string, string, string)> list;
            lock (s_posted) { list = s_posted.ToList(); s_posted.Clear(); }
            foreach (var (objectName, methodName, message) in list)
            {
                GameObject go = GameObject.Find(objectName);
                if (go == null) Debug.LogWarning("UnitySendMessage: no GameObject named " + objectName);
                else go.SendMessage(methodName, message, SendMessageOptions.DontRequireReceiver);
            }
        }

        internal static void Register(GameObject go) { lock (s_lock) s_objects.Add(go); }

        internal static List<GameObject> LiveObjects()
        {
            lock (s_lock) return s_objects.Where(o => !o.m_destroyed).ToList();
        }

        static List<MonoBehaviour> Behaviours() { lock (s_lock) return s_behaviours.ToList(); }

        static bool Alive(MonoBehaviour b) { return !b.m_destroyed && b.m_go != null && !b.m_go.m_destroyed; }

        // Registers a new or cloned behaviour and calls its Awake at once.
        internal static void Attach(MonoBehaviour b)
        {
            lock (s_lock) { b.m_order = s_order++; s_behaviours.Add(b); }
            b.m_awoken = true;
            Send(b, "Awake");
        }

        // Finds a message method (public or not, inherited too); paramCount -1 means "none or one".
        internal static MethodInfo FindMessage(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            lock (s_messages)
            {
                if (s_messages.TryGetValue(key, out MethodInfo found)) return found;
                MethodInfo m = null;
                for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (MethodInfo c in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        int n = c.GetParameters().Length;
                        if (c.Name == name && !c.IsGenericMethodDefinition && (paramCount < 0 ? n <= 1 : n == paramCount)) { m = c; if (n == 0) break; }
                    }
                }
                s_messages[key] = m;
                return m;
            }
        }

        // Calls a parameterless message if the behaviour has it; exceptions are logged, as in Unity.
        static object Send(MonoBehaviour b, string message)
        {
            MethodInfo m = FindMessage(b.GetType(), message, 0);
            if (m == null) return null;
            try { return m.Invoke(b, null); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            return null;
        }

        internal static void LogException(Exception e) { Debug.LogError(e.GetType().FullName + ": " + e.Message + "\n" + e.StackTrace); }

        internal static Type FindComponentType(string name)
        {
            lock (s_componentTypes)
            {
                if (s_componentTypes.TryGetValue(name, out Type t)) return t;
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                    t = types.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract);
                    if (t != null) break;
                }
                s_componentTypes[name] = t;
                return t;
            }
        }

        // ---- OnGUI ----

        static void GuiPass()
        {
            List<MonoBehaviour> list = Behaviours().Where(b => b.m_started && b.enabled && Alive(b) && FindMessage(b.GetType(), "OnGUI", 0) != null).ToList();
            // Drawing goes back to front (higher depth first); a tap goes to the front-most control first.
            bool tap = Input.TapThisFrame;
            list = tap ? list.OrderBy(b => b.m_guiDepth).ThenByDescending(b => b.m_order).ToList()
                       : list.OrderByDescending(b => b.m_guiDepth).ThenBy(b => b.m_order).ToList();
            GUI.BeginPass();
            foreach (MonoBehaviour b in list)
            {
                GUI.BeginBehaviour(b.m_guiDepth);
                Send(b, "OnGUI");
                b.m_guiDepth = GUI.depth;
                GUI.EndBehaviour(b.m_order, b.m_guiDepth);
            }
            GUI.EndPass();
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("StartCoroutine: routine is null");
            Coroutine co = new Coroutine(owner, routine);
            lock (s_lock) s_coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            lock (s_lock) foreach (Coroutine c in s_coroutines) if (c.m_owner == owner) c.m_stopped = true;
        }

        // Runs the coroutine to its next yield and records what it waits for.
        static void Advance(Coroutine co)
        {
            co.m_lastFrame = Time.frameCount;
            co.m_wait = Wait.NextFrame;
            try
            {
                if (!co.m_routine.MoveNext()) { co.m_done = true; return; }
            }
            catch (Exception e) { co.m_done = true; LogException(e); return; }
            object y = co.m_routine.Current;
            if (y is WaitForSeconds w) { co.m_wait = Wait.Time; co.m_until = Time.time + w.m_seconds; }
            else if (y is WaitForEndOfFrame) co.m_wait = Wait.EndOfFrame;
            else if (y is Coroutine c) { co.m_wait = Wait.Child; co.m_child = c; }
            else if (y is IEnumerator e) { co.m_wait = Wait.Child; co.m_child = StartCoroutine(co.m_owner, e); }
            else if (y is WWW www) { co.m_wait = Wait.Www; co.m_www = www; }
            else if (y is AsyncOperation) co.m_wait = Wait.NextFrame;
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            List<Coroutine> list;
            lock (s_lock) list = s_coroutines.ToList();
            foreach (Coroutine co in list)
            {
                if (co.m_done || co.m_stopped) continue;
                if (co.m_owner is MonoBehaviour b && !Alive(b)) { co.m_stopped = true; continue; }
                bool ready;
                if (endOfFrame) ready = co.m_wait == Wait.EndOfFrame;
                else if (co.m_lastFrame == Time.frameCount) ready = false;
                else
                {
                    switch (co.m_wait)
                    {
                        case Wait.NextFrame: ready = true; break;
                        case Wait.Time: ready = Time.time >= co.m_until; break;
                        case Wait.Child: ready = co.m_child.m_done; break;
                        case Wait.Www: ready = co.m_www.isDone; break;
                        default: ready = false; break;
                    }
                }
                if (ready) Advance(co);
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj)
        {
            if (obj is GameObject || obj is Component) { lock (s_lock) s_pendingDestroy.Add(obj); }
            else obj.m_destroyed = true;   // assets: nothing to release
        }

        static void ProcessDestroys()
        {
            List<Object> list;
            lock (s_lock) { list = s_pendingDestroy.ToList(); s_pendingDestroy.Clear(); }
            foreach (Object o in list) DestroyNow(o);
        }

        /// <summary>
        /// Here a Transform takes its whole GameObject down with it. Unity refuses to destroy a
        /// Transform and logs an error.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.m_destroyed) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform.m_children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.m_components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                go.transform.SetParentLocal(null);
                go.transform.m_destroyed = true;
                go.m_destroyed = true;
                lock (s_lock) s_objects.Remove(go);
            }
            else if (o is Transform) { DestroyNow(((Transform)o).gameObject); }
            else if (o is Component c)
            {
                c.m_destroyed = true;
                if (c.m_go != null) c.m_go.m_components.Remove(c);
                if (c is MonoBehaviour b)
                {
                    lock (s_lock) s_behaviours.Remove(b);
                    StopCoroutines(b);
                    // Only OnDestroy is sent here. Unity first calls OnDisable on an enabled
                    // behaviour that is being destroyed.
                    if (b.m_awoken)
                    {
                        MethodInfo m = FindMessage(b.GetType(), "OnDestroy", 0);
                        if (m != null) { try { m.Invoke(b, null); } catch (TargetInvocationException e) { LogException(e.InnerException ?? e); } }
                    }
                }
            }
        }
    }

    /// <summary>One thing the last OnGUI pass drew.</summary>
    public sealed class DrawnControl
    {
        /// <summary>Label, Button, RepeatButton, Box, TextField, PasswordField, DrawTexture, Toggle or Window.</summary>
        public string Kind { get; internal set; }
        /// <summary>The string or GUIContent text (a PasswordField shows its mask characters).</summary>
        public string Text { get; internal set; }
        /// <summary>Texture.name of the drawn texture, else of the style's normal background, else null.</summary>
        public string Texture { get; internal set; }
        /// <summary>Where it landed on screen (top-left origin), GUI.matrix, groups and scroll views applied.</summary>
        public Rect Rect { get; internal set; }
        /// <summary>The part of Rect that a tap reaches: inside the screen and the groups, scroll views and windows it was drawn in (Rect when clipped).</summary>
        public Rect Reach { get; internal set; }
        /// <summary>Nothing of it inside the screen and its groups (a tap on it does nothing).</summary>
        public bool Clipped { get; internal set; }
        /// <summary>GUI.enabled when it was drawn (a disabled button ignores taps).</summary>
        public bool Enabled { get; internal set; }
        /// <summary>GUI.depth of the script that drew it.</summary>
        public int Depth { get; internal set; }
        internal int m_order, m_seq;
        public override string ToString() { return Kind + " \"" + Text + "\" " + (Texture ?? "-") + " " + Rect; }
    }

    public static class Time
    {
        static float s_time, s_delta;
        static int s_frames;
        public static float time { get { return s_time; } }
        public static float deltaTime { get { return s_delta; } }
        public static int frameCount { get { return s_frames; } }
        // Follows the frame loop, like time, so that timers run on game time.
        public static float realtimeSinceStartup { get { return s_time; } }
        /// <summary>
        /// This value is only stored: Advance adds the full FrameTime whatever it is. Unity scales
        /// time and deltaTime by it, so 0 pauses the game there.
        /// </summary>
        public static float timeScale { get; set; } = 1f;
        internal static void Advance(float dt) { s_delta = dt; s_time += dt; s_frames++; }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;
        public WaitForSeconds(float seconds) { m_seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    enum Wait { NextFrame, Time, EndOfFrame, Child, Www }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_owner;
        internal readonly IEnumerator m_routine;
        internal bool m_done, m_stopped;
        internal Wait m_wait;
        internal float m_until;
        internal int m_lastFrame;
        internal Coroutine m_child;
        internal WWW m_www;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_owner = owner; m_routine = routine; }
    }

    /// <summary>
    /// Unlike Unity's, this one has no isDone or progress. A coroutine that yields one resumes on
    /// the next frame, not when the operation ends.
    /// </summary>
    public sealed class AsyncOperation : YieldInstruction
    {
    }
}
