// A stand-in for the engine: objects, components and the scene's list of live objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Once destroyed, an object is false and == null, as the engine's objects are.
    /// </summary>
    public class Object
    {
        public string name;

        internal virtual bool alive => true;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && o.alive;
        public static bool operator ==(Object a, Object b) => !((bool)a || (bool)b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => other is Object o && this == o;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        static readonly List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        bool destroyed;

        /// <summary>
        /// This stub accepts any string as a tag, unlike Unity, which throws when the tag is not
        /// defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        internal override bool alive => !destroyed;
        internal IEnumerable<Component> Components => components;

        /// <summary>
        /// The active objects of the scene, as a copy that the caller may change the scene under.
        /// </summary>
        internal static GameObject[] active => scene.Where(o => o.activeSelf).ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            // The name is copied once here, so later renaming the object does not change it. In
            // Unity, a component's name is always its GameObject's name.
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        internal Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        public void SetActive(bool value)
        {
            // Only the flag changes in this stub. Unity also sends OnEnable or OnDisable to the
            // object's scripts.
            activeSelf = value;
        }

        internal static void DestroyAll()
        {
            foreach (GameObject o in scene)
            {
                o.destroyed = true;
            }
            scene.Clear();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag
        {
            get => gameObject.tag;
            set => gameObject.tag = value;
        }

        internal override bool alive => gameObject;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>
        /// Calls a message such as Start or OnTriggerEnter2D where the script declares it.
        /// </summary>
        internal void Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null, args.Select(a => a.GetType()).ToArray(), null);
            method?.Invoke(this, args);
        }
    }

    public class Transform : Component
    {
        Quaternion q = Quaternion.identity;

        public Vector3 position;
        public Quaternion rotation
        {
            get => q;
            set => q = value.normalized;
        }
        public Vector3 right => q * Vector3.right;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
