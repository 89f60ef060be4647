// Stand-in for Unity's Input and Touch, written from how src/ calls them. The host feeds them:
// a key down for one frame, a touch (with mouse button 0) at a screen point.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None, Backspace, Escape, Return, Space, A, D, S, W }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly List<Touch> touchList = new List<Touch>();
        static bool mouseDown, mouseUp;
        static readonly Queue<System.Action> script = new Queue<System.Action>();

        public static bool touchSupported => true;
        public static int touchCount => touchList.Count;
        public static Touch[] touches => touchList.ToArray();
        public static Vector3 mousePosition { get; private set; }

        public static bool GetKey(KeyCode k) => held.Contains(k) || down.Contains(k);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        public static bool GetMouseButtonDown(int b) => b == 0 && mouseDown;
        public static bool GetMouseButtonUp(int b) => b == 0 && mouseUp;
        public static float GetAxisRaw(string axis)
        {
            if (axis == "Horizontal") return (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
            if (axis == "Vertical") return (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0);
            return 0f;
        }

        // ---------- host side ----------
        /// <summary>The key is down for the next frame.</summary>
        public static void PressKey(KeyCode k) => down.Add(k);
        /// <summary>One touch at a screen point: a touch Began and mouse button 0 down this frame, the button up the next.</summary>
        public static void Tap(Vector2 point)
        {
            mousePosition = point;
            touchList.Add(new Touch { position = point, phase = TouchPhase.Began });
            mouseDown = true;
            script.Enqueue(() => mouseUp = true);
        }

        internal static void EndFrame()
        {
            down.Clear(); touchList.Clear(); mouseDown = mouseUp = false;
            if (script.Count > 0) script.Dequeue()();
        }
        internal static void Reset() { held.Clear(); script.Clear(); EndFrame(); script.Clear(); }
    }
}
