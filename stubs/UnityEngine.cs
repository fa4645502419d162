// Stand-in for Unity (UnityEngine): a plain world of objects and frames, only what the mod calls. Not an engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // Every live object, prefabs and assets included.
        internal static readonly List<Object> all = new List<Object>();
        private bool destroyed;

        public Object()
        {
            all.Add(this);
        }

        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return o != null && !o.destroyed;
        }

        // There are no scenes to load here, so everything stays.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        /// <summary>
        /// Unlike Unity, which copies the whole hierarchy and also accepts a component, this stub
        /// copies only the given object's own non-Transform components by a shallow memberwise
        /// clone, leaves children behind, and throws on the cast when original is not a GameObject.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = (GameObject)(Object)original;
            var copy = new GameObject(source.name + "(Clone)");
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var clone = (Component)c.MemberwiseClone();
                all.Add(clone);
                copy.Attach(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return (T)(Object)copy;
        }

        /// <summary>
        /// Unity defers destruction to the end of the frame and a destroyed object takes its
        /// components and children with it; this stub flags and drops the object at once, and only
        /// a component is also detached from its object.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            all.Remove(obj);
            var component = obj as Component;
            if (component != null) component.gameObject.components.Remove(component);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform m_parent;

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; }

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (m_parent != null) m_parent.children.Remove(this);
                m_parent = value;
                if (value != null) value.children.Add(this);
            }
        }

        public Transform root
        {
            get { return parent == null ? this : parent.root; }
        }
    }

    public class MonoBehaviour : Component
    {
        internal void Call(string method)
        {
            var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(this, null);
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Material : Object
    {
    }

    public class Sprite : Object
    {
    }

    public struct Vector3
    {
    }

    public struct Quaternion
    {
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Resources
    {
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return Object.all.OfType<T>().ToArray();
        }
    }

    public static class Time
    {
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

        public static float deltaTime { get; private set; }

        // The engine's frame, called by the host's part: Start() once on each new behaviour, then Update() on each live one.
        public static void Frame(float seconds)
        {
            deltaTime = seconds;
            var behaviours = Object.all.OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => b && started.Add(b))) b.Call("Start");
            foreach (var b in behaviours.Where(b => b)) b.Call("Update");
        }
    }
}
