// Stands in for the Unity engine's player loop and scene loading: the host-facing part that a
// program driving the game's scripts calls. It is not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        public static Action<string> log = Console.WriteLine;
        public static bool quit;
        public static string loadedScene;
        internal static int loadedLevel;
        internal static string pending;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, double time)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<string, (int index, Action build)> scenes = new Dictionary<string, (int, Action)>();

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>
        /// Registers a scene under its name and build index; build creates its objects.
        /// </summary>
        public static void AddScene(string name, int index, Action build) => scenes[name] = (index, build);

        /// <summary>
        /// Clears every object, timer, load and saved value, and sets time back to its start.
        /// </summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            invokes.Clear();
            coroutines.Clear();
            loads.Clear();
            PlayerPrefs.values.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            pending = loadedScene = null;
            quit = false;
        }

        /// <summary>
        /// Loads a scene at once: every object but those kept by DontDestroyOnLoad goes, then the
        /// scene's objects wake and start.
        /// </summary>
        public static void LoadScene(string name)
        {
            objects.Where(o => !o.keep && o.transform.parent == null).ToList().ForEach(Object.Destroy);
            loadedScene = name;
            if (scenes.TryGetValue(name, out var scene))
            {
                loadedLevel = scene.index;
                scene.build();
            }
            else
            {
                loadedLevel = -1;
                log("No scene named " + name + ": an empty scene is loaded");
            }
            Settle();
        }

        /// <summary>
        /// Does what is due without a frame passing: a requested scene load, then Awake for every
        /// behaviour now active and Start for each that has woken.
        /// </summary>
        public static void Settle()
        {
            if (pending != null)
            {
                var name = pending;
                pending = null;
                LoadScene(name);
            }
            for (bool busy = true; busy;)
            {
                busy = false;
                foreach (var b in Active().Where(b => !b.awoken))
                {
                    b.awoken = busy = true;
                    b.Call("Awake");
                }
                if (!busy)
                {
                    foreach (var b in Active().Where(b => !b.started))
                    {
                        if (b && b.gameObject.activeInHierarchy)
                        {
                            b.started = busy = true;
                            b.Call("Start");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// One frame of seconds real time: the background loads, Update on active behaviours, then
        /// the Invokes that are due and the coroutines. A finished load opens its scene at the end.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Settle();
            foreach (var op in loads.ToList())
            {
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    op.progress = 1;
                    op.isDone = true;
                    loads.Remove(op);
                    pending = op.scene;
                }
                else
                {
                    op.progress = Math.Min(0.9f, op.progress + 0.15f);
                }
            }
            foreach (var b in Active())
            {
                if (b && b.gameObject.activeInHierarchy)
                {
                    b.Call("Update");
                }
            }
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.owner)
                {
                    due.owner.Call(due.method);
                }
            }
            foreach (var c in coroutines.ToList())
            {
                bool waiting = c.routine.Current is AsyncOperation op && !op.isDone;
                if (!c.owner || !waiting && !c.routine.MoveNext())
                {
                    coroutines.Remove(c);
                }
            }
            Input.down = false;
            Settle();
        }

        /// <summary>
        /// The left mouse button at a screen point: pressed this frame, held, or neither.
        /// </summary>
        public static void Mouse(float x, float y, bool down, bool held)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            Input.down = down;
            Input.held = held;
        }

        /// <summary>
        /// other touches target: OnTriggerEnter with other's Collider, else OnCollisionEnter.
        /// </summary>
        public static void Contact(GameObject target, GameObject other, bool trigger)
        {
            foreach (var b in target.components.OfType<MonoBehaviour>().ToList())
            {
                if (trigger)
                {
                    b.Call("OnTriggerEnter", other.GetComponent<Collider>());
                }
                else
                {
                    b.Call("OnCollisionEnter", new Collision { gameObject = other });
                }
            }
        }

        public static IEnumerable<Component> Components(GameObject o) => o.components;

        static MonoBehaviour[] Active() => Object.FindObjectsOfType<MonoBehaviour>();
    }
}
