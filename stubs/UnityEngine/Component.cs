// Stand-in for the Unity engine: components, behaviours and the transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public Camera camera => GetComponent<Camera>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Renderer renderer => GetComponent<Renderer>();
        public ParticleSystem particleSystem => GetComponent<ParticleSystem>();

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => gameObject.GetComponentsInChildren<T>();

        // Called when the component comes alive in the scene (added to a scene object, or instantiated).
        internal virtual void OnCreate() { }

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs to the first yield now, then on in the frame loop.
        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);

        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));

        public static void print(object message) => Console.WriteLine(message);
    }

    // Positions are world positions; a parent only groups its children (activity, child count).
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 localEulerAngles { set => rotation = Quaternion.Euler(value); }
        public int childCount => children.Count;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        public void Translate(Vector3 translation, Space relativeTo) => position += rotation * translation;
    }
}
