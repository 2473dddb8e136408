// Stand-in for the Unity engine (UnityEngine): input fed by Engine.Tap and Engine.Key instead of a device.
// A tap is one frame pressed (touch Began, mouse button down) and one frame released (touch Ended, mouse button up).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public float deltaTime { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public enum KeyCode { None = 0, Space = 32 }

    public enum IMECompositionMode { Auto, On, Off }

    public static class Input
    {
        static readonly Queue<Vector2> s_taps = new Queue<Vector2>();
        static bool s_down, s_up;
        static Vector2 s_guiPoint;          // top-left origin
        static bool s_hasTapped;
        static Touch[] s_touches = new Touch[0];
        static readonly Queue<KeyCode> s_keys = new Queue<KeyCode>();
        static KeyCode s_keyDown;

        internal static void QueueTap(Vector2 guiPoint) { lock (s_taps) s_taps.Enqueue(guiPoint); }
        internal static void QueueKey(KeyCode key) { lock (s_keys) s_keys.Enqueue(key); }

        // Called at the start of each frame: release last frame's press, or press the next queued tap.
        internal static void BeginFrame()
        {
            lock (s_keys) s_keyDown = s_keys.Count > 0 ? s_keys.Dequeue() : KeyCode.None;
            if (s_down)
            {
                s_down = false;
                s_up = true;
                s_touches = new[] { MakeTouch(TouchPhase.Ended) };
                return;
            }
            s_up = false;
            s_touches = new Touch[0];
            lock (s_taps)
            {
                if (s_taps.Count == 0) return;
                s_guiPoint = s_taps.Dequeue();
            }
            s_down = true;
            s_hasTapped = true;
            s_touches = new[] { MakeTouch(TouchPhase.Began) };
        }

        static Touch MakeTouch(TouchPhase phase)
        {
            return new Touch { fingerId = 0, position = mousePosition, deltaPosition = Vector2.zero, deltaTime = Time.deltaTime, phase = phase };
        }

        internal static bool TapThisFrame { get { return s_down; } }
        internal static bool HasTapped { get { return s_hasTapped; } }
        internal static Vector2 TapPoint { get { return s_guiPoint; } }

        // Unity's screen coordinates have a bottom-left origin.
        public static Vector3 mousePosition { get { return new Vector3(s_guiPoint.x, Screen.height - s_guiPoint.y, 0); } }
        public static bool GetMouseButton(int button) { return button == 0 && s_down; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == s_keyDown; }
        public static int touchCount { get { return s_touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
        public static Touch GetTouch(int index) { return s_touches[index]; }
        public static IMECompositionMode imeCompositionMode { get; set; }
    }

    // Unity 3's iPhone input names, kept by the game in one file.
    public enum iPhoneTouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct iPhoneTouch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public float deltaTime { get; internal set; }
        public iPhoneTouchPhase phase { get; internal set; }
    }

    public static class iPhoneInput
    {
        public static int touchCount { get { return Input.touchCount; } }
        public static iPhoneTouch[] touches
        {
            get
            {
                Touch[] t = Input.touches;
                iPhoneTouch[] r = new iPhoneTouch[t.Length];
                for (int i = 0; i < t.Length; i++)
                    r[i] = new iPhoneTouch { fingerId = t[i].fingerId, position = t[i].position, deltaPosition = t[i].deltaPosition, deltaTime = t[i].deltaTime, phase = (iPhoneTouchPhase)t[i].phase };
                return r;
            }
        }
    }
}
