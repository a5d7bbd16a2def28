// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): objects live in the loaded scene, a destroyed one compares equal to null, and
// Instantiate copies a whole hierarchy as Unity copies a prefab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A new GameObject registers as an Engine root unless it is built under a parent.
    /// AddComponent, SetActive(true) and Instantiate each ask Engine to run Awake on components
    /// that have not woken. Destroy only queues the object, so it stays non-null until Engine's
    /// frame removes it. Find, FindWithTag and FindObjectsOfType walk only Engine's active objects.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        /// <summary>
        /// Gives the bare name, where Unity appends the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }

        /// <summary>
        /// Copies a GameObject with its children and components into the scene, named "(Clone)".
        /// Serialized fields (public, not delegates) are copied; references to objects inside the
        /// original point at their copies.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(source, null, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.lossyScale;
            foreach (var pair in map)
            {
                var component = pair.Key as Component;
                if (component != null && !(component is Transform))
                    CopyFields(component, (Component)pair.Value, map);
            }
            Engine.Wake(copy);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, GameObject parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, parent);
            copy.activeSelf = source.activeSelf;
            copy.layer = source.layer;
            copy.tag = source.tag;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (var component in source.components.Where(c => !(c is Transform)))
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType(), true));
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, copy, map);
            return copy;
        }

        private static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType)
            {
                bool engineType = type.Assembly == typeof(Object).Assembly;
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Unlike Unity, private fields marked SerializeField are not copied and public
                    // NonSerialized fields are. A plain serializable class instance is shared with
                    // the original rather than copied.
                    if (field.IsInitOnly || typeof(Delegate).IsAssignableFrom(field.FieldType))
                        continue;
                    if (engineType || field.IsPublic)
                        field.SetValue(copy, Remap(field.GetValue(source), map));
                }
            }
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            var obj = value as Object;
            if (obj != null)
                return map.TryGetValue(obj, out var copy) ? copy : obj;
            var array = value as Array;
            if (array != null)
            {
                var copied = (Array)array.Clone();
                for (int i = 0; i < copied.Length; i++)
                    copied.SetValue(Remap(array.GetValue(i), map), i);
                return copied;
            }
            var list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                var copied = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list)
                    copied.Add(Remap(item, map));
                return copied;
            }
            return value;
        }

        /// <summary>
        /// The components of that type on every active object of the scene.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.ActiveObjects().SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Destroys the object at the end of the frame, or after t seconds; a GameObject goes with
        /// its children and components.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            Engine.QueueDestroy(obj, t);
        }

        /// <summary>
        /// Keeps a root GameObject (or a component's root) when the next scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? ((Component)target).gameObject;
            if (go.transform.parent == null)
                Engine.Keep(go);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset;
        private string _name;

        public GameObject(string name) : this(name, null) { }

        internal GameObject(string name, GameObject parent)
        {
            _name = name;
            activeSelf = true;
            tag = "Untagged";
            transform = new Transform();
            Attach(transform);
            if (parent == null)
                Engine.AddRoot(this);
            else
                transform.SetParentRaw(parent.transform);
        }

        public override string name { get { return _name; } set { _name = value; } }

        public Transform transform { get; private set; }

        public GameObject gameObject { get { return this; } }

        public int layer { get; set; }

        public string tag { get; set; }

        public bool activeSelf { get; internal set; }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activating an object wakes the components in it that have not woken yet.
        /// </summary>
        public void SetActive(bool value)
        {
            // Unlike Unity, no OnEnable or OnDisable is ever called; activation only reaches
            // Awake.
            activeSelf = value;
            if (value)
                Engine.Wake(this);
        }

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = (T)Attach(new T());
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() where T : class
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponentsInChildren<T>().FirstOrDefault();
        }

        /// <summary>
        /// This object and its descendants, active ones only, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, List<T> found) where T : class
        {
            if (!go.activeInHierarchy)
                return;
            found.AddRange(go.components.OfType<T>());
            foreach (var child in go.transform.children.ToList())
                Collect(child.gameObject, found);
        }

        /// <summary>
        /// Calls the named method on every script of this object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            Engine.Send(this, methodName);
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only, where Unity also accepts a slash-separated path.
            return Engine.ActiveObjects().FirstOrDefault(go => go.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Engine.ActiveObjects().FirstOrDefault(go => go.tag == tag);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;

        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }

        public T[] GetComponentsInChildren<T>() where T : class { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;

        /// <summary>
        /// Only stores the flag; Unity would call OnEnable or OnDisable here.
        /// </summary>
        public bool enabled { get { return _enabled; } set { _enabled = value; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception innerException) : base(message, innerException) { }
    }
}
