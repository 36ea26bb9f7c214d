// Stand-in for the Unity engine's core, not Unity itself: game objects, components, the script
// lifecycle (Awake, Start, Update, Invoke, coroutines), simulated frames and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here. Unity also sends OnEnable or OnDisable, and stops the
        /// object's coroutines on deactivation; here they only pause.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Vector3 local;
        /// <summary>
        /// A plain field. Assigning it keeps the local offset, so the world position jumps, whereas
        /// Unity's parent setter keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public Vector3 position
        {
            // Only the parent's position is added. Unity also applies the parent's rotation and
            // scale.
            get => parent == null ? local : parent.position + local;
            set => local = parent == null ? value : value - parent.position;
        }

        // The local up axis, turned by eulerAngles in Unity's order: z, then x, then y.
        public Vector3 up
        {
            get
            {
                double x = eulerAngles.x * Math.PI / 180, y = eulerAngles.y * Math.PI / 180, z = eulerAngles.z * Math.PI / 180;
                double ux = -Math.Sin(z), uy = Math.Cos(z) * Math.Cos(x), uz = Math.Cos(z) * Math.Sin(x);
                return new Vector3((float)(ux * Math.Cos(y) + uz * Math.Sin(y)), (float)uy, (float)(uz * Math.Cos(y) - ux * Math.Sin(y)));
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class MonoBehaviour : Behaviour
    {
        class Timer { public IEnumerator routine; public string method; public float left; }
        readonly List<Timer> invokes = new List<Timer>(), routines = new List<Timer>();
        internal bool awoken, started;

        public static void print(object message) => Console.Error.WriteLine(message);

        public void Invoke(string methodName, float time) => invokes.Add(new Timer { method = methodName, left = time });

        public void StartCoroutine(IEnumerator routine)
        {
            var timer = new Timer { routine = routine };
            routines.Add(timer);
            Resume(timer);
        }

        public void StopAllCoroutines() => routines.Clear();

        void Resume(Timer timer)
        {
            bool more = false;
            Engine.Safe(() => more = timer.routine.MoveNext());
            if (!more) routines.Remove(timer);
            else timer.left = timer.routine.Current is WaitForSeconds wait ? wait.seconds : 0;
        }

        internal void Send(string message, object argument = null)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) Engine.Safe(() => method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { argument }));
        }

        // Invoke timers run in scaled time, also on an inactive object; coroutines only while it is active.
        internal void Tick()
        {
            foreach (var timer in invokes.ToList())
                if ((timer.left -= Time.deltaTime) <= 1e-4f) { invokes.Remove(timer); Send(timer.method); }
            if (!gameObject.activeInHierarchy) return;
            foreach (var timer in routines.ToList())
                if (routines.Contains(timer) && (timer.left -= Time.deltaTime) <= 1e-4f) Resume(timer);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    /// <summary>The host's side of the engine: registers scenes and runs frames of fixed simulated time.</summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static int? pending;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();

        public static int loadedScene { get; private set; } = -1;
        public static IReadOnlyList<GameObject> Objects => objects;
        public static void Register(int index, Action build) => scenes[index] = build;

        /// <summary>Runs one frame; returns whether a scene was loaded at its end.</summary>
        public static bool Frame()
        {
            Load();
            Time.deltaTime = FrameTime * Time.timeScale;
            Awaken();
            foreach (var script in Scripts().Where(s => s.enabled && !s.started && s.gameObject.activeInHierarchy))
            {
                script.started = true;
                script.Send("Start");
            }
            Physics.Step();
            foreach (var script in Scripts().Where(s => s.started))
                if (script.enabled && script.gameObject.activeInHierarchy) script.Send("Update");
            foreach (var script in Scripts()) script.Tick();
            return Load();
        }

        // A load asked during a frame takes effect at its end; one asked between frames, before the next.
        static bool Load()
        {
            if (pending == null) return false;
            objects = new List<GameObject>();
            loadedScene = pending.Value;
            pending = null;
            scenes[loadedScene]();
            Awaken();
            return true;
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Frame();
        }

        static void Awaken()
        {
            foreach (var script in Scripts().Where(s => !s.awoken))
                if (script.gameObject.activeInHierarchy) { script.awoken = true; script.Send("Awake"); }
        }

        static List<MonoBehaviour> Scripts() => objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        // As in Unity, an exception in a script is logged and the frame goes on.
        internal static void Safe(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine((e is TargetInvocationException t ? t.InnerException : e).ToString()); }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
    }
}
