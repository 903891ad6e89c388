// Stands in for the Unity engine: values, time, input, storage, physics, sound and scene loading,
// written from what the game's scripts call. It is not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public static class Time
    {
        public static float timeScale = 1;

        /// <summary>
        /// Scaled, as in the engine.
        /// </summary>
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// Internal and a double here, so scripts cannot read it; in Unity Time.time is a public
        /// float.
        /// </summary>
        internal static double time;
    }

    public static class Input
    {
        internal static bool down, held;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1000 by 600 screen, whereas Unity reports the real window size.
        /// </summary>
        public static int width => 1000;
        public static int height => 600;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToViewportPoint(Vector3 position) =>
            new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
    }

    /// <summary>
    /// Kept in memory for the run; each write is printed.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;

        public static void SetInt(string key, int value) => Set(key, value);

        public static void SetString(string key, string value) => Set(key, value);

        static void Set(string key, object value)
        {
            values[key] = value;
            Engine.log("PlayerPrefs " + key + " = " + value);
        }
    }

    public class AsyncOperation
    {
        internal string scene;
        internal bool isDone;
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        public static int loadedLevel => Engine.loadedLevel;

        public static void LoadLevel(string name)
        {
            Engine.pending = name;
        }

        /// <summary>
        /// The load stops at 0.9 progress until allowSceneActivation is set.
        /// </summary>
        public static AsyncOperation LoadLevelAsync(string name)
        {
            var operation = new AsyncOperation { scene = name };
            Engine.loads.Add(operation);
            return operation;
        }

        /// <summary>
        /// Only logs the address, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Engine.log("OpenURL " + url);

        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.log(message.ToString());
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;

        /// <summary>
        /// Only logs the force and nothing moves, whereas Unity applies the force to the body in
        /// the physics step.
        /// </summary>
        public void AddForce(Vector3 force) => Engine.log(gameObject.name + " force " + force);
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) => Engine.log(gameObject.name + " trigger " + name);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play() => Engine.log(gameObject.name + " plays " + clip?.name);
    }
}
