// Stand-in for the engine's player loop, scene loading and physics contacts (UnityEngine). The host
// (example/) registers the scenes, runs frames and moves objects into triggers through this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending { public MonoBehaviour owner; public string method; public float left; }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> routines = new List<Coroutine>();
        internal static List<Pending> invokes = new List<Pending>();
        internal static List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static List<(GameObject trigger, GameObject mover)> contacts = new List<(GameObject, GameObject)>();
        internal static bool building;
        internal static string sceneToLoad;
        static int frame;
        static float stayClock;

        /// <summary>Registers a scene; its build index is the order of registration.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static IEnumerable<GameObject> Objects => objects.ToList();

        internal static IEnumerable<Component> Live() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).ToList();

        /// <summary>Runs one frame of the given real length; returns whether it ended with a scene load.</summary>
        public static bool Frame(float seconds = 0.02f)
        {
            frame++;
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            var behaviours = Live().OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(Due).ToList()) Begin(b);
            foreach (var b in behaviours)
                if (Due(b)) { Begin(b); Call(b, "Update"); }

            stayClock += Time.deltaTime;
            for (; stayClock >= 0.02f - 1e-5f; stayClock -= 0.02f)
                foreach (var (trigger, mover) in contacts.ToList())
                    if (trigger.activeInHierarchy && mover.activeInHierarchy) Send(mover, "OnTriggerStay", Collider(trigger));

            foreach (var i in invokes.ToList())
                if ((i.left -= Time.deltaTime) <= 1e-5f && invokes.Remove(i)) Call(i.owner, i.method);

            foreach (var c in routines.ToList())
                if (c.frame != frame && routines.Contains(c) && Ready(c, seconds) && !Step(c)) routines.Remove(c);

            if (sceneToLoad == null) return false;
            Load(sceneToLoad);
            return true;
        }

        static bool Due(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        static void Begin(MonoBehaviour b)
        {
            if (b.started) return;
            b.started = true;
            Call(b, "Start");
        }

        static void Load(string name)
        {
            sceneToLoad = null;
            // Objects removed here get no OnDisable or OnDestroy, both of which Unity sends to a
            // scene's objects when it unloads them.
            foreach (var o in objects.Where(o => !o.kept && o.transform.parent == null).ToList()) Destroy(o);
            contacts.Clear();
            building = true;
            scenes.First(s => s.name == name).build();
            building = false;
            foreach (var o in objects.Where(o => o.activeInHierarchy).ToList())
                foreach (var c in o.components.ToList())
                    if (c is Behaviour { awoken: false }) Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b) || b.gameObject.destroyed) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.gameObject.destroyed) Call(b, "OnEnable");
        }

        internal static void Sleep(Component c)
        {
            if (!(c is MonoBehaviour b) || !b.awoken) return;
            if (b.enabled) Call(b, "OnDisable");
            routines.RemoveAll(r => r.owner == b);
        }

        internal static void Destroy(Object obj)
        {
            if (obj is Component c) { c.gameObject.components.Remove(c); Forget(c); return; }
            var root = (GameObject)obj;
            root.transform.SetParent(null);
            foreach (var o in root.Subtree().ToList())
            {
                o.destroyed = true;
                objects.Remove(o);
                o.components.ForEach(Forget);
            }
        }

        static void Forget(Component c)
        {
            routines.RemoveAll(r => r.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        /// <summary>Calls a message by name, whatever its access; an exception is printed and the game goes on.</summary>
        internal static void Call(Component target, string method, params object[] args)
        {
            var m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
            try { m?.Invoke(target, args); }
            catch (TargetInvocationException e) { Console.WriteLine($"{e.InnerException.GetType().Name}: {e.InnerException.Message} ({target.GetType().Name}.{method})"); }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            if (!Step(c)) routines.Remove(c);
            return c;
        }

        static bool Ready(Coroutine c, float seconds)
        {
            switch (c.routine.Current)
            {
                case WaitForSeconds _: return (c.wait -= Time.deltaTime) <= 1e-5f;
                case WaitForSecondsRealtime _: return (c.wait -= seconds) <= 1e-5f;
                // A frame waits for a download at most its own real length.
                case WWW www: return www.task.Wait(TimeSpan.FromSeconds(seconds));
                default: return true;
            }
        }

        static bool Step(Coroutine c)
        {
            c.frame = frame;
            try
            {
                if (!c.routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Console.WriteLine($"{e.GetType().Name}: {e.Message} ({c.owner.GetType().Name} coroutine)");
                return false;
            }
            c.wait = (c.routine.Current as WaitForSeconds)?.seconds ?? (c.routine.Current as WaitForSecondsRealtime)?.seconds ?? 0;
            return true;
        }

        static Collider Collider(GameObject o) => o.GetComponent<Collider>() ?? o.AddComponent<Collider>();

        static void Send(GameObject mover, string message, object arg)
        {
            // Messages go only to the mover's active objects and their children. Unity sends
            // trigger and collision messages to the objects of both colliders, and not to
            // children.
            foreach (var o in mover.Subtree().Where(o => o.activeInHierarchy).ToList()) o.SendMessage(message, arg);
        }

        /// <summary>The mover enters a trigger; nothing happens unless both are active.</summary>
        public static bool Enter(GameObject trigger, GameObject mover)
        {
            if (!trigger.activeInHierarchy || !mover.activeInHierarchy) return false;
            contacts.Add((trigger, mover));
            Send(mover, "OnTriggerEnter", Collider(trigger));
            return true;
        }

        public static bool Exit(GameObject trigger, GameObject mover)
        {
            if (contacts.RemoveAll(c => c.trigger == trigger && c.mover == mover) == 0) return false;
            if (trigger.activeInHierarchy && mover.activeInHierarchy) Send(mover, "OnTriggerExit", Collider(trigger));
            return true;
        }

        public static bool Hit(GameObject other, GameObject mover)
        {
            if (!other.activeInHierarchy || !mover.activeInHierarchy) return false;
            Send(mover, "OnCollisionEnter", new Collision { gameObject = other });
            return true;
        }
    }
}
