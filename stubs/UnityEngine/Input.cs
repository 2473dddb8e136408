// Stand-in for the Unity engine (UnityEngine): input fed by Engine.Tap and Engine.Key instead of a device.
// A tap is one frame pressed (touch Began, mouse button down) and one frame released (touch Ended, mouse button up);
// a swipe is one touch that moves: Began at its first point, Moved through the next ones (a frame each), Ended at the last.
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
        // Each gesture: the GUI points (top-left origin) of one touch, a frame each; a tap has one.
        static readonly Queue<Vector2[]> s_gestures = new Queue<Vector2[]>();
        static Vector2[] s_path;            // the gesture under way
        static int s_at;
        static bool s_down, s_held, s_up, s_tap;
        static Vector2 s_guiPoint;          // top-left origin
        static bool s_hasTapped;
        static Touch[] s_touches = new Touch[0];
        static readonly Queue<KeyCode> s_keys = new Queue<KeyCode>();
        static KeyCode s_keyDown;

        internal static void QueueTap(Vector2 guiPoint) { QueueGesture(new[] { guiPoint }); }
        internal static void QueueGesture(Vector2[] guiPoints) { lock (s_gestures) s_gestures.Enqueue(guiPoints); }
        internal static void QueueKey(KeyCode key) { lock (s_keys) s_keys.Enqueue(key); }

        // Called at the start of each frame: move or release the touch under way, or press the next queued gesture.
        internal static void BeginFrame()
        {
            lock (s_keys) s_keyDown = s_keys.Count > 0 ? s_keys.Dequeue() : KeyCode.None;
            s_down = s_up = s_tap = false;
            if (s_path != null)
            {
                Vector2 last = s_guiPoint;
                if (++s_at < s_path.Length)
                {
                    s_guiPoint = s_path[s_at];
                    s_touches = new[] { MakeTouch(TouchPhase.Moved, new Vector2(s_guiPoint.x - last.x, last.y - s_guiPoint.y)) };
                    return;
                }
                s_path = null;
                s_held = false;
                s_up = true;
                s_touches = new[] { MakeTouch(TouchPhase.Ended, Vector2.zero) };
                return;
            }
            s_touches = new Touch[0];
            lock (s_gestures)
            {
                if (s_gestures.Count == 0) return;
                s_path = s_gestures.Dequeue();
            }
            s_at = 0;
            s_guiPoint = s_path[0];
            s_down = s_held = true;
            // a GUI control takes a tap, not the press of a swipe
            s_tap = s_path.Length == 1;
            s_hasTapped = true;
            s_touches = new[] { MakeTouch(TouchPhase.Began, Vector2.zero) };
        }

        static Touch MakeTouch(TouchPhase phase, Vector2 delta)
        {
            return new Touch { fingerId = 0, position = mousePosition, deltaPosition = delta, deltaTime = Time.deltaTime, phase = phase };
        }

        internal static bool TapThisFrame { get { return s_tap; } }
        internal static bool HasTapped { get { return s_hasTapped; } }
        internal static Vector2 TapPoint { get { return s_guiPoint; } }

        // Unity's screen coordinates have a bottom-left origin.
        public static Vector3 mousePosition { get { return new Vector3(s_guiPoint.x, Screen.height - s_guiPoint.y, 0); } }
        public static bool GetMouseButton(int button) { return button == 0 && s_held; }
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
