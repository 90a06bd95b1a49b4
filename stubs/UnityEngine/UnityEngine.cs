// Stand-in for the Unity engine: only the members the game calls, and a player loop that plays frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static readonly Vector3 zero = new Vector3(0, 0, 0), forward = new Vector3(0, 0, 1), left = new Vector3(-1, 0, 0);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        internal float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        internal Vector3 normalized => this * (1 / magnitude);
        internal static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
    }

    public class Object
    {
        public virtual string name { get; set; }
        public static void Destroy(GameObject obj, float t) => Engine.Later(t, () => Engine.Remove(obj));
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform;
        internal List<Component> components = new List<Component>();
        public GameObject(string name) { this.name = name; Engine.objects.Add(this); transform = AddComponent<Transform>(); }
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            Engine.components.Add(c);
            Engine.Call(c, "Awake");
            return c;
        }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
        /// <summary>
        /// Components without the method are skipped silently here, while Unity's SendMessage by
        /// default logs an error when no component receives it.
        /// </summary>
        public void SendMessage(string method, object value) { foreach (var c in components.OfType<MonoBehaviour>().ToArray()) Engine.Call(c, method, value); }
        /// <summary>
        /// Checks only the object's own activeSelf flag, while Unity's Find also skips objects
        /// under an inactive parent.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeSelf && g.name == name);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.activeSelf && g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Transform : Component
    {
        Vector3 p, f = Vector3.forward, r = new Vector3(1, 0, 0);
        Transform up;
        internal List<Transform> children = new List<Transform>();
        public Vector3 position { get => p; set { foreach (var c in children) c.position += value - p; p = value; } }
        public Transform parent { get => up; set { up?.children.Remove(this); up = value; value?.children.Add(this); } }
        public void LookAt(Transform target) => LookAt(target.position);
        public void LookAt(Vector3 target)
        {
            if (Vector3.Distance(target, p) == 0) return;
            f = (target - p).normalized;
            r = Vector3.Cross(new Vector3(0, 1, 0), f).normalized;
        }
        public void Translate(Vector3 v) => position += r * v.x + Vector3.Cross(f, r) * v.y + f * v.z;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeSelf;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public void Invoke(string method, float time) => Engine.Later(time, () => Engine.Call(this, method));
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this static dictionary while the process runs, while Unity writes
        /// PlayerPrefs to persistent storage.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Animation : Behaviour
    {
        string clip;
        /// <summary>
        /// Any name is recorded and CrossFade switches at once, while Unity plays only clips the
        /// component holds and blends over time.
        /// </summary>
        public void Play(string name) => clip = name;
        public void CrossFade(string name) => clip = name;
        public void Stop() => clip = null;
        public void Stop(string name) { if (clip == name) clip = null; }
        public bool IsPlaying(string name) => clip == name;
    }

    public class MeshRenderer : Behaviour { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class NavMeshAgent : Behaviour
    {
        Vector3? target;
        public float stoppingDistance, speed = 3.5f;
        public Vector3 destination { get => target ?? transform.position; set => target = value; }
        public float remainingDistance => Vector3.Distance(transform.position, destination);
        /// <summary>
        /// Moves in a straight line at full speed with no navigation mesh, path or acceleration,
        /// while Unity's agent follows a computed path and accelerates.
        /// </summary>
        internal void Step()
        {
            if (remainingDistance > stoppingDistance)
                transform.position += (destination - transform.position).normalized * Math.Min(speed * Time.deltaTime, remainingDistance);
        }
    }

    // The host's player loop: no script calls it.
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        static List<(double due, int frame, Action act)> timers = new List<(double, int, Action)>();
        static double time;
        static int frame;

        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            foreach (var b in Live<MonoBehaviour>())
                if (!b.started && b.isActiveAndEnabled) { b.started = true; Call(b, "Start"); }
            foreach (var b in Live<MonoBehaviour>())
                if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (var a in Live<NavMeshAgent>())
                if (a.isActiveAndEnabled) a.Step();
            foreach (var t in timers.ToArray())
                if (t.frame < frame && t.due <= time) { timers.Remove(t); t.act(); }
        }

        public static void Clear()
        {
            objects.Clear();
            components.Clear();
            timers.Clear();
            Time.timeScale = 1;
        }

        static T[] Live<T>() => components.OfType<T>().ToArray();
        internal static void Later(float seconds, Action act) => timers.Add((time + seconds, frame, act));
        internal static void Run(IEnumerator routine) { if (routine.MoveNext()) Later((routine.Current as WaitForSeconds)?.seconds ?? 0, () => Run(routine)); }

        internal static void Remove(GameObject obj)
        {
            objects.Remove(obj);
            components.RemoveAll(c => c.gameObject == obj);
            foreach (var c in obj.transform.children) Remove(c.gameObject);
        }

        internal static void Call(object target, string method, params object[] args)
        {
            var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(target, m.GetParameters().Length == 0 ? null : args);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text; }
    public class Slider : Behaviour { public float value; }
}
