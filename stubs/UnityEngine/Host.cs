// Host-only part of the engine stand-in: what Unity's player does and no script can call. The frame
// loop, scene loading through the host's builders, Unity's messages (found by name, private ones too),
// coroutines, and the input that the host feeds in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Host
    {
        public const float Step = 1f / 30;

        // The build list: a builder per scene index that creates the scene's objects.
        public static Action[] Scenes { get; private set; } = new Action[0];
        public static bool QuitRequested { get; internal set; }
        // What OnGUI drew in the last frame.
        public static readonly List<GUIDraw> Drawn = new List<GUIDraw>();

        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static int? pendingLevel;
        internal static int frame;
        internal static float levelLoadTime;
        static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float until;
        }

        // Starts afresh at scene 0 (left empty until a level is loaded) with no saved preferences.
        public static void Reset(int width, int height, RuntimePlatform platform, params Action[] scenes)
        {
            foreach (var go in GameObject.scene.ToArray()) Kill(go);
            destroyQueue.Clear();
            routines.Clear();
            started.Clear();
            Drawn.Clear();
            pendingLevel = null;
            QuitRequested = false;
            frame = 0;
            levelLoadTime = 0;
            Scenes = scenes;
            Screen.width = width;
            Screen.height = height;
            Application.platform = platform;
            Application.loadedLevel = 0;
            PlayerPrefs.DeleteAll();
            AudioListener.volume = 1;
            Random.seed = 0;
            Input.current = new Touch[0];
            Input.held.Clear();
            Input.before.Clear();
            Input.mousePosition = Vector3.zero;
        }

        // An object outside the scene (a prefab), to be instantiated.
        public static GameObject Prefab(string name) => new GameObject(name, false);

        // One touch for the next frame; Unity reports the first touch as the mouse position too.
        public static void Touch(TouchPhase phase, Vector2 position)
        {
            var last = Input.mousePosition;
            var delta = phase == TouchPhase.Moved ? new Vector2(position.x - last.x, position.y - last.y) : Vector2.zero;
            Input.current = new[] { new Touch { phase = phase, position = position, deltaPosition = delta } };
            Input.mousePosition = new Vector3(position.x, position.y, 0);
        }

        // Held from the next frame until released.
        public static void Key(KeyCode key, bool down)
        {
            if (down) Input.held.Add(key);
            else Input.held.Remove(key);
        }

        public static void Frame()
        {
            frame++;
            foreach (var b in Live()) if (started.Add(b)) Send(b, "Start");
            foreach (var b in Live().Where(started.Contains)) Send(b, "Update");
            foreach (var r in routines.ToArray())
            {
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (r.frame < frame && Time.time >= r.until && !Advance(r)) routines.Remove(r);
            }
            foreach (var b in Live().Where(started.Contains)) Send(b, "LateUpdate");
            Drawn.Clear();
            bool released = Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetKeyUp(KeyCode.Mouse0);
            GUI.click = released ? new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y) : (Vector2?)null;
            foreach (var b in Live().Where(started.Contains))
            {
                GUI.color = Color.white;
                GUI.depth = 0;
                Send(b, "OnGUI");
            }
            foreach (var go in destroyQueue.ToArray()) Kill(go);
            destroyQueue.Clear();
            if (pendingLevel is int level)
            {
                pendingLevel = null;
                Load(level);
            }
            Input.current = new Touch[0];
            Input.before.Clear();
            Input.before.UnionWith(Input.held);
        }

        // Enabled behaviours on active scene objects, looked at as they are reached.
        static IEnumerable<Behaviour> Live() => GameObject.scene.ToArray()
            .Where(g => g.activeInHierarchy && !g.destroyed)
            .SelectMany(g => g.components.OfType<Behaviour>().ToArray())
            .Where(b => b.enabled);

        static void Load(int level)
        {
            foreach (var go in GameObject.scene.ToArray())
            {
                var root = go;
                while (root.transform.parent != null) root = root.transform.parent.gameObject;
                if (!root.kept) Kill(go);
            }
            Scenes[level]();
            Application.loadedLevel = level;
            levelLoadTime = Time.time;
            foreach (var b in Live()) Send(b, "OnLevelWasLoaded", level);
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            foreach (var child in go.transform.children.ToArray()) Kill(child.gameObject);
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            GameObject.scene.Remove(go);
            go.transform.parent = null;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
                methods[(type, name)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
            return m;
        }

        // Calls a Unity message on a behaviour if it has one; an int argument is passed where it takes one.
        internal static void Send(Behaviour b, string message, int argument = 0)
        {
            var m = Method(b.GetType(), message);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { argument });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            if (Advance(r)) routines.Add(r);
        }

        // Runs to the next yield: null or a finished WWW resumes next frame, WaitForSeconds after that
        // much game time.
        static bool Advance(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.frame = frame;
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
            return true;
        }
    }
}
