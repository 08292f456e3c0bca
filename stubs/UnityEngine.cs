// Stand-in for Unity's engine, not the engine: the UnityEngine members this game's scripts call, and
// Engine, which does Unity's part (frames, Awake/Start/Update, coroutines, InvokeRepeating, timed
// Destroy, scene loads, 2D bodies without gravity or collisions). Input, Screen and Cursor are plain
// values that the start or a test sets (there is no device); AudioSource and Animator only record
// what plays. Nothing is drawn or heard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies the object of a GameObject or component, with its components and their
        /// field values, into the scene; returns the copy or the copy's matching component.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var copy = new GameObject(source.name + "(Clone)", false) { tag = source.tag, activeSelf = source.activeSelf };
            // This is a shallow copy: a field that points at another component of the original
            // still points there, whereas Unity points such references at the clone's own
            // components.
            copy.components = source.components.Select(c => (Component)c.MemberwiseClone()).ToList();
            copy.components.ForEach(c => c.gameObject = copy);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Add(copy);
            return original is Component ? (T)(Object)copy.components[source.components.IndexOf(original as Component)] : (T)(Object)copy;
        }

        /// <summary>Removes obj t seconds from now, or at the end of this frame.</summary>
        public static void Destroy(GameObject obj, float t = 0) => Engine.doomed.Add((obj, Time.time + t));

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool inScene, kept;
        internal List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject") : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
            if (inScene) Engine.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        public GameObject gameObject => this;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        /// <summary>
        /// An undefined tag gives an empty array here, where Unity throws, and any string works as
        /// a tag.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 up => rotation * Vector3.up;

        public void Rotate(float xAngle, float yAngle, float zAngle) => rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            var job = new Engine.Job { owner = this, routine = routine };
            Engine.jobs.Add(job);
            Engine.Resume(job);
        }

        public void StopAllCoroutines() => Engine.jobs.RemoveAll(j => j.owner == this && j.routine != null);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.jobs.Add(new Engine.Job { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => Engine.jobs.RemoveAll(j => j.owner == this && j.method == methodName);

        internal void Send(string method) =>
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    /// <summary>Orthographic, centred on its transform, looking along +z.</summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 position) => transform.position + new Vector3(
            (position.x - Screen.width / 2f) * UnitsPerPixel, (position.y - Screen.height / 2f) * UnitsPerPixel, position.z);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var offset = position - transform.position;
            return new Vector3(offset.x / UnitsPerPixel + Screen.width / 2f, offset.y / UnitsPerPixel + Screen.height / 2f, offset.z);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying;
        /// <summary>
        /// isPlaying stays true once set, whereas Unity clears it when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public class Animator : Component
    {
        /// <summary>Stand-in only: the state last played.</summary>
        public string state;
        public void Play(string stateName) => state = stateName;
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force * ((mode == ForceMode2D.Impulse ? 1 : Time.deltaTime) / mass);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public float progress;
        public bool allowSceneActivation = true;
        internal string scene;
    }

    public class SerializeField : Attribute { }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

    public static class Time { public static float deltaTime, time; }
    public static class Input { public static Vector3 mousePosition; }
    /// <summary>
    /// Fixed at 800 by 600 unless code sets them, whereas Unity reports the real window size.
    /// </summary>
    public static class Screen { public static int width = 800, height = 600; }
    public static class Cursor { public static bool visible = true; }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory only and are not written to disk, unlike Unity, which keeps
        /// them across runs.
        /// </summary>
        internal static Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>Both ends included.</summary>
        public static float Range(float minInclusive, float maxInclusive) =>
            minInclusive + (maxInclusive - minInclusive) * (float)(random.Next() / (double)(int.MaxValue - 1));

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Engine
    {
        /// <summary>Scene names in build order, each with the code that builds its objects, standing
        /// in for the scene files.</summary>
        public static List<(string name, Action build)> Scenes = new List<(string name, Action build)>();

        internal class Job { public MonoBehaviour owner; public IEnumerator routine; public string method; public float at, rate; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Job> jobs = new List<Job>();
        internal static List<(GameObject obj, float at)> doomed = new List<(GameObject obj, float at)>();
        static HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        internal static int activeScene = -1;
        internal static string sceneToLoad;
        internal static AsyncOperation operation;
        static bool building;

        /// <summary>An object outside the scene, as a prefab asset is: it runs nothing until
        /// instantiated.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>What the Inspector does for a [SerializeField] private field.</summary>
        public static void Serialize(Object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>Empties the scene, the scene list, the clock and PlayerPrefs.</summary>
        public static void Reset()
        {
            objects.Clear(); jobs.Clear(); doomed.Clear(); awoken.Clear(); started.Clear(); Scenes.Clear();
            PlayerPrefs.ints.Clear();
            Time.time = 0; activeScene = -1; sceneToLoad = null; operation = null;
        }

        /// <summary>One frame of deltaTime seconds.</summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            if (operation != null && operation.progress < 0.9f)
                operation.progress = Math.Min(0.9f, operation.progress + 0.1f);
            else if (operation != null && operation.allowSceneActivation)
                Load(operation.scene);

            foreach (var b in Live<MonoBehaviour>())
                if (started.Add(b)) b.Send("Start");
            foreach (var b in Live<MonoBehaviour>())
                b.Send("Update");
            foreach (var body in Live<Rigidbody2D>())
                body.transform.position += (Vector3)(body.velocity * deltaTime);

            foreach (var job in jobs.ToList())
                while (jobs.Contains(job) && job.at <= Time.time && job.owner.gameObject.activeSelf)
                {
                    if (job.routine != null) { Resume(job); break; }
                    job.at += job.rate;
                    job.owner.Send(job.method);
                }

            foreach (var d in doomed.Where(d => d.at <= Time.time).ToList())
                Remove(d.obj);
            if (sceneToLoad != null)
                Load(sceneToLoad);
        }

        static IEnumerable<T> Live<T>() =>
            objects.ToList().Where(o => o.inScene && o.activeSelf).SelectMany(o => o.components.OfType<T>().ToList());

        internal static void Resume(Job job)
        {
            if (!job.routine.MoveNext())
                jobs.Remove(job);
            else
                job.at = Time.time + (job.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        internal static void Add(GameObject obj)
        {
            obj.inScene = true;
            objects.Add(obj);
            Wake(obj);
        }

        internal static void Wake(GameObject obj)
        {
            if (!building && obj.inScene && obj.activeSelf)
                foreach (var b in obj.components.OfType<MonoBehaviour>().ToList())
                    if (awoken.Add(b)) b.Send("Awake");
        }

        static void Remove(GameObject obj)
        {
            obj.inScene = false;
            objects.Remove(obj);
            jobs.RemoveAll(j => j.owner.gameObject == obj);
            doomed.RemoveAll(d => d.obj == obj);
        }

        static void Load(string name)
        {
            sceneToLoad = null;
            operation = null;
            foreach (var obj in objects.Where(o => !o.kept).ToList())
                Remove(obj);
            activeScene = Scenes.FindIndex(s => s.name == name);
            building = true;
            Scenes[activeScene].build();
            building = false;
            objects.ToList().ForEach(Wake);
        }
    }
}
