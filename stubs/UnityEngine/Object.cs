// Stands in for the Unity engine: objects, components and their lifecycle, written from what the
// game's scripts call. It is not the engine.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null and reads as false.
        public static bool operator ==(Object a, Object b) => !a ? !b : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                go.Remove();
            }
            // Destruction takes effect at once: the object leaves Engine.Objects and reads as
            // false straight away, whereas Unity delays destruction until after the current Update
            // loop.
            obj.destroyed = true;
        }

        /// <summary>
        /// Accepts only a GameObject here; Unity also takes a component and keeps that component's
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();

        /// <summary>
        /// Copies only the original's components, each shallowly, and none of its children. It
        /// ignores the rotation and gives null when the original is a component, whereas Unity
        /// clones the whole hierarchy and returns a clone of the same type.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = position;
            foreach (var c in source.components.Skip(1))
            {
                copy.Attach(c.Copy());
            }
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true, keep;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
        }

        public bool CompareTag(string value) => tag == value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new() => Attach(new T());

        internal T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

        internal void Remove()
        {
            foreach (var child in transform.children.ToList())
            {
                Destroy(child.gameObject);
            }
            transform.SetParent(null);
            components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Copy() => (Component)MemberwiseClone();
    }

    public enum Space { World }

    public class Transform : Component
    {
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 forward { get; set; } = new Vector3(0, 0, 1);
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Adds the parents' offsets only, whereas Unity also applies the parents' rotation and
        /// scale.
        /// </summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// Keeps the world position, as the engine does by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
            position = world;
        }

        public Transform GetChild(int index) => children[index];

        public void Translate(Vector3 translation, Space relativeTo)
        {
            position = position + translation;
        }
    }

    public class MonoBehaviour : Component
    {
        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new Dictionary<(System.Type, string), MethodInfo>();
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        public void StartCoroutine(System.Collections.IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                Engine.coroutines.Add((this, routine));
            }
        }

        /// <summary>
        /// Calls a method by name, private ones too, as the engine calls Awake, Start, Update and
        /// what Invoke names.
        /// </summary>
        internal void Call(string method, params object[] args)
        {
            var key = (GetType(), method);
            if (!methods.TryGetValue(key, out var info))
            {
                methods[key] = info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                info?.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                // The engine logs a script's exception and goes on with the frame.
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class CreateAssetMenuAttribute : System.Attribute
    {
    }
}
