// Stand-in for the Unity engine: input, as the host feeds it (Host.Touch, Host.Key, Host.Mouse).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
    }

    public static class Input
    {
        internal static Touch[] current = new Touch[0];
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        public static Touch[] touches => current;
        public static int touchCount => current.Length;
        public static Vector3 mousePosition { get; internal set; }

        public static Touch GetTouch(int index) => current[index];

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !held.Contains(key) && before.Contains(key);
    }

    /// <summary>
    /// Unity's TouchPhase also has Stationary and Canceled; here a touch can only begin, move or
    /// end.
    /// </summary>
    public enum TouchPhase { Began, Moved, Ended }

    public enum KeyCode { Escape = 27, R = 114, Mouse0 = 323 }
}
