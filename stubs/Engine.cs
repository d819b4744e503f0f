// A stand-in for the Unity engine, not the engine itself: the frame loop with its messages found by
// name, coroutines, scaled time, input and scene loading. Engine, Input.Press, Input.Hold and
// Input.Release are the host's calls: it registers scene builders, presses keys and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        internal const BindingFlags AnyMember = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static int activeScene;
        internal static int? sceneToLoad;
        static bool building;
        static int frame;
        static double fixedTime;

        /// <summary>Application.Quit was called: the host's loop ends.</summary>
        public static bool quit;

        public static void Register(int buildIndex, Action builder) => builders[buildIndex] = builder;

        /// <summary>Clears every object, coroutine, key and clock, then loads the scene.</summary>
        public static void Start(int buildIndex)
        {
            foreach (var o in objects.ToList()) Kill(o);
            coroutines.Clear();
            destroyQueue.Clear();
            Physics2D.contacts.Clear();
            Input.Release();
            Time.now = fixedTime = 0;
            Time.timeScale = 1;
            frame = 0;
            quit = false;
            sceneToLoad = null;
            Load(buildIndex);
        }

        /// <summary>Runs frames of 1/60 s for the given seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds * 60) && !quit; i++) Frame(1 / 60f);
        }

        public static void Frame(float dt)
        {
            frame++;
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.now += Time.deltaTime;
            foreach (var b in Behaviours())
            {
                if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            while (fixedTime + FixedStep <= Time.now + 1e-6)
            {
                fixedTime += FixedStep;
                Broadcast("FixedUpdate");
                Physics2D.Step(FixedStep);
            }
            Broadcast("Update");
            foreach (var c in coroutines.ToList())
            {
                if (!c.stopped && frame > c.frame && Time.now + 1e-6 >= c.until) Resume(c);
            }
            coroutines.RemoveAll(c => c.stopped);
            foreach (var o in destroyQueue.ToList())
            {
                if (o is GameObject g) Kill(g);
                else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
            }
            destroyQueue.Clear();
            Input.EndFrame();
            if (sceneToLoad is int next)
            {
                sceneToLoad = null;
                Load(next);
            }
        }

        // Every root that DontDestroyOnLoad did not keep goes, then the builder runs, then Awake.
        static void Load(int buildIndex)
        {
            foreach (var o in objects.ToList()) if (o.transform.parent is null && !o.kept) Kill(o);
            activeScene = buildIndex;
            building = true;
            try { builders[buildIndex](); }
            finally { building = false; }
            foreach (var o in objects.ToList()) Wake(o);
        }

        // To every enabled behaviour of an active object.
        static void Broadcast(string message)
        {
            foreach (var b in Behaviours()) if (b.enabled && b.gameObject.activeInHierarchy) Send(b, message);
        }

        static List<Behaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<Behaviour>()).ToList();

        static bool Within(Component c, GameObject root)
        {
            for (var t = c.holder.transform; !(t is null); t = t.parent) if (t == root.transform) return true;
            return false;
        }

        // Awake, once, for the components of an object that is active, and of its children.
        internal static void Wake(GameObject o)
        {
            if (building || !o.activeInHierarchy) return;
            foreach (var c in o.components.ToList())
            {
                if (c.awoken) continue;
                c.awoken = true;
                Send(c, "Awake");
            }
            foreach (var child in o.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void Deactivated(GameObject o)
        {
            foreach (var c in coroutines) if (Within(c.owner, o)) c.stopped = true;
            foreach (var b in objects.Where(g => Within(g.transform, o)).SelectMany(g => g.components.OfType<Rigidbody2D>())) b.velocity = Vector2.zero;
        }

        static void Kill(GameObject o)
        {
            foreach (var child in o.transform.children.ToList()) Kill(child.gameObject);
            foreach (var c in coroutines) if (c.owner.holder == o) c.stopped = true;
            foreach (var c in o.components) c.destroyed = true;
            o.destroyed = true;
            objects.Remove(o);
        }

        internal static void Send(Component c, string message, object argument = null)
        {
            var key = (c.GetType(), message);
            if (!messages.TryGetValue(key, out var m)) messages[key] = m = c.GetType().GetMethod(message, AnyMember);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { Report(c, e.InnerException); }
        }

        static void Report(Component c, Exception e) => Console.Error.WriteLine($"{c.GetType().Name}: {e.GetType().Name}: {e.Message}");

        // The code up to the first yield runs at once.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Resume(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(c.owner, e); more = false; }
            if (!more) { c.stopped = true; return; }
            c.frame = frame;
            c.until = c.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double until;
        internal bool stopped;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        internal static float unscaledDeltaTime;
    }

    public enum KeyCode { Return, Escape, Space, F, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();

        /// <summary>The host presses a key for the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);
        public static void Hold(KeyCode key) => held.Add(key);
        public static void Release() => held.Clear();
        internal static void EndFrame() => pressed.Clear();

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// Only "Jump" is mapped, to Space. Any other name gives false in this stub, unlike Unity,
        /// which throws for a button that is not set up.
        /// </summary>
        public static bool GetButtonDown(string button) => button == "Jump" && pressed.Contains(KeyCode.Space);
        /// <summary>
        /// The axis jumps straight to -1, 0 or 1. Unity smooths keyboard axes over a few frames.
        /// </summary>
        public static float GetAxis(string axis) =>
            axis != "Horizontal" ? 0 : (held.Contains(KeyCode.RightArrow) ? 1 : 0) - (held.Contains(KeyCode.LeftArrow) ? 1 : 0);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    // Both loads happen at the end of the frame.
    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
        public static void LoadScene(int buildIndex) => Engine.sceneToLoad = buildIndex;
        /// <summary>
        /// The async load also happens at the end of the frame, in one step. Unity loads in the
        /// background over several frames.
        /// </summary>
        public static void LoadSceneAsync(int buildIndex) => Engine.sceneToLoad = buildIndex;
    }
}
