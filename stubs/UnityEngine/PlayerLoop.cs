// A stand-in for the Unity engine, not the engine: the player loop that runs a scene's scripts,
// and the host's side of it (scene builders, frames, the mouse).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The host registers a builder for each scene name, then steps frames.
    /// </summary>
    public static class PlayerLoop
    {
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> parts = new List<Component>();
        internal static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal static string scene, nextScene;
        internal static bool loading;
        static int frame;

        internal sealed class Routine
        {
            public IEnumerator body;
            public float until;
            public int frame;
        }

        /// <summary>
        /// Starts the player anew: no objects, no scenes, time 0.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            parts.Clear();
            doomed.Clear();
            Scenes.Clear();
            scene = nextScene = null;
            Time.time = 0;
        }

        /// <summary>
        /// One frame: every pending Start, then every Update, then the coroutines that are due, then
        /// what was destroyed leaves and a scene asked for is loaded.
        /// </summary>
        public static void Step(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            var scripts = parts.OfType<MonoBehaviour>().ToArray();
            foreach (var s in scripts.Where(s => Runs(s) && !s.started))
            {
                s.started = true;
                if (Send(s, "Start") is IEnumerator body) s.StartCoroutine(body);
            }
            foreach (var s in scripts.Where(s => Runs(s) && s.started)) Send(s, "Update");
            foreach (var s in scripts.Where(s => s.routines != null && !s.dying))
                foreach (var r in s.routines.ToArray())
                    // A millisecond of slack absorbs the rounding of the summed frame times.
                    if (s.routines.Contains(r) && r.frame < frame && Time.time + 1e-3f >= r.until) Advance(s, r);
            EndOfFrame();
        }

        static bool Runs(Component c) => c.live && !c.dying;

        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { body = body };
            (owner.routines ??= new List<Routine>()).Add(routine);
            Advance(owner, routine);
        }

        static void Advance(Component owner, Routine r)
        {
            r.frame = frame;
            try
            {
                if (r.body.MoveNext())
                {
                    r.until = r.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
            owner.routines?.Remove(r);
        }

        /// <summary>
        /// Calls a script's message method, public or not; an exception is logged and the frame goes
        /// on, as in the engine.
        /// </summary>
        static object Send(Component c, string message)
        {
            var key = (c.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = key.Item1; method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                messages[key] = method;
            }
            try
            {
                return method?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return null;
            }
        }

        /// <summary>
        /// Awake (once) and OnEnable for every enabled behaviour of the active objects in this tree.
        /// </summary>
        internal static void Wake(GameObject root)
        {
            foreach (var go in root.transform.Tree().Where(g => g.activeInHierarchy).ToArray())
                foreach (var b in go.components.OfType<Behaviour>().ToArray())
                {
                    if (!b.awoken && !b.dying)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    if (b.enabled && !b.live && !b.dying)
                    {
                        b.live = true;
                        Send(b, "OnEnable");
                    }
                }
        }

        internal static void Sleep(GameObject root)
        {
            foreach (var part in root.transform.Tree().SelectMany(g => g.components).ToArray())
            {
                if (part.live) Disable(part);
                part.routines = null;
            }
        }

        internal static void Disable(Component c)
        {
            c.live = false;
            Send(c, "OnDisable");
        }

        static void Kill(Component c)
        {
            if (c.live) Disable(c);
            if (c.awoken) Send(c, "OnDestroy");
            c.destroyed = true;
            c.gameObject.components.Remove(c);
            parts.Remove(c);
        }

        static void Kill(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c) Kill(c);
            if (o is not GameObject go) return;
            go.transform.parent?.children.Remove(go.transform);
            foreach (var g in go.transform.Tree().ToArray())
            {
                foreach (var part in g.components.ToArray().Reverse()) Kill(part);
                g.destroyed = true;
                objects.Remove(g);
            }
        }

        static void EndOfFrame()
        {
            while (doomed.Count > 0)
            {
                var o = doomed[0];
                doomed.RemoveAt(0);
                Kill(o);
            }
            if (nextScene == null) return;
            scene = nextScene;
            nextScene = null;
            foreach (var go in objects.Where(g => g.transform.parent is null && !g.kept).ToArray()) Kill(go);
            loading = true;
            try
            {
                Scenes[scene]();
            }
            finally
            {
                loading = false;
            }
            foreach (var go in objects.Where(g => g.transform.parent is null).ToArray()) Wake(go);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// The host sets the mouse: where it is, whether the left button went down this frame, whether
    /// it is held.
    /// </summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool buttonDown, buttonHeld;

        public static bool GetMouseButtonDown(int button) => button == 0 && buttonDown;
        public static bool GetMouseButton(int button) => button == 0 && buttonHeld;
    }

    public static class Debug
    {
        // Standard error, so that a program's own output stays readable.
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute {}

    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) {}
    }

    public sealed class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) {}
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName, menuName;
        public int order;
    }
}
