// Stand-in for the Unity engine (Unity 4 API), written for these scripts: only what the game's scripts,
// the example host and the tests call. Objects live in one in-memory scene; Host.cs runs the frame loop.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // At the end of the frame, with its children.
        public static void Destroy(Object obj)
        {
            // Only a GameObject is queued; destroying a component or any other object does nothing
            // here, whereas Unity removes it.
            if (obj is GameObject go) Host.destroyQueue.Add(go);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be cloned; any other original throws an invalid cast, while
            // Unity also clones a component along with its object.
            return ((GameObject)original).Instantiate(position, rotation);
        }

        // Active components of that kind in the scene.
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.kept = true;
        }

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool inScene;
        internal bool kept;
        bool active = true;

        public string tag = "Untagged";

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = Add(new Transform());
            if (inScene) scene.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public Renderer renderer => GetComponent<Renderer>();
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// The name is compared whole, so a slash-separated path, which Unity follows down the
        /// hierarchy, finds nothing here.
        /// </summary>
        public static GameObject Find(string name) => scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        /// <summary>
        /// An undefined tag gives null here, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            // Only turning an object on sends a message; turning it off sends no OnDisable, which
            // Unity calls on its enabled behaviours.
            if (!was && activeInHierarchy && inScene)
                foreach (var b in GetComponentsInChildren<Behaviour>()) if (b.enabled) Host.Send(b, "OnEnable");
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        // This object and its descendants, active ones only, as Unity's default.
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return Tree().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Add(new T());
            if (inScene) Created(c);
            return c;
        }

        // Calls the method of that name on every behaviour of the object (NGUI's button clicks).
        public void SendMessage(string methodName)
        {
            foreach (var b in components.OfType<Behaviour>().ToArray()) Host.Send(b, methodName);
        }

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(t => t.gameObject.Tree()));

        T Add<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        void Created(Component c)
        {
            c.OnCreate();
            if (c is Behaviour b && b.enabled && activeInHierarchy) Host.Send(b, "OnEnable");
        }

        // A live copy with copies of its components and children; references within the copied
        // hierarchy point at the copies, as Unity does.
        internal GameObject Instantiate(Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(null, map, position - transform.position);
            copy.name = name + "(Clone)";
            copy.transform.rotation = rotation;
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
            foreach (var g in copy.Tree().ToArray())
                foreach (var c in g.components.ToArray()) g.Created(c);
            return copy;
        }

        GameObject Copy(Transform parent, Dictionary<Object, Object> map, Vector3 shift)
        {
            var copy = new GameObject(name) { tag = tag, active = active };
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.position = transform.position + shift;
            copy.transform.rotation = transform.rotation;
            copy.transform.parent = parent;
            foreach (var c in components) if (!(c is Transform)) map[c] = copy.Add(c.Clone());
            foreach (var child in transform.children) child.gameObject.Copy(copy.transform, map, shift);
            return copy;
        }
    }
}
