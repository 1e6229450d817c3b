// Stand-in for the Unity engine: the player loop that Unity's runtime drives. The host (player/ or a test)
// registers scene builders, loads scenes, advances the clock frame by frame, and feeds the input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Pending
        {
            internal readonly MonoBehaviour owner;
            internal readonly string method;
            internal float due;
            internal readonly float repeat;
            internal Pending(MonoBehaviour owner, string method, float due, float repeat) { this.owner = owner; this.method = method; this.due = due; this.repeat = repeat; }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> sleeping = new List<MonoBehaviour>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        static int? pendingScene;
        static bool loading;
        internal static bool inEndOfFrame;

        /// <summary>Game time in seconds: real time in the player, advanced at once in tests.</summary>
        public static float time { get; private set; }
        public static int frame { get; private set; }
        public static string sceneName { get; private set; } = "";
        /// <summary>The object under the pointer: what Physics.Raycast hits.</summary>
        public static GameObject pointer;
        public static bool quitting { get; private set; }

        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.destroyed);
        public static IEnumerable<Component> ComponentsOf(GameObject go) => go.components;

        public static void Scene(int index, string name, Action build) => scenes[index] = (name, build);
        internal static int SceneIndex(string name) => scenes.First(s => s.Value.name == name).Key;
        internal static void Request(int index) => pendingScene = index;

        /// <summary>Replaces the scene's objects at once with those the scene's builder makes.</summary>
        public static void Load(int index)
        {
            foreach (var go in objects.Where(o => o.transform.parent == null && !o.kept).ToList())
                DestroyNow(go);
            sceneName = scenes[index].name;
            loading = true;
            try { scenes[index].build(); }
            finally { loading = false; }
            WakeUp();
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            behaviours.Add(behaviour);
            sleeping.Add(behaviour);
            WakeUp();
        }

        // Awake (then OnEnable) for each component whose object is now active, in the order they were added.
        internal static void WakeUp()
        {
            if (loading) return;
            foreach (var b in sleeping.ToList())
            {
                if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) continue;
                sleeping.Remove(b);
                b.awoken = true;
                Send(b, "Awake");
                if (b.enabled) Send(b, "OnEnable");
            }
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

        public static void Frame(float deltaTime)
        {
            time += deltaTime;
            frame++;
            foreach (var b in behaviours.ToList())
                if (Live(b) && !b.started) { b.started = true; Send(b, "Start"); }
            // Frame sends only Start and Update to scripts, while Unity also calls FixedUpdate and
            // LateUpdate each frame.
            foreach (var b in behaviours.ToList())
                if (Live(b) && b.started) Send(b, "Update");
            foreach (var p in invokes.Where(p => p.due <= time).OrderBy(p => p.due).ToList())
            {
                if (!invokes.Contains(p)) continue;
                if (p.repeat < 0) invokes.Remove(p); else p.due += Math.Max(p.repeat, 0.001f);
                Send(p.owner, p.method);
            }
            foreach (var c in coroutines.ToList())
                if (!c.done && c.Ready(false)) c.Step();
            inEndOfFrame = true;
            foreach (var c in coroutines.ToList())
                if (!c.done && c.Ready(true)) c.Step();
            foreach (var o in destroyQueue.ToList()) DestroyNow(o);
            destroyQueue.Clear();
            inEndOfFrame = false;
            coroutines.RemoveAll(c => c.done);
            keysDown.Clear();
            keysUp.Clear();
            Array.Clear(mouseDown, 0, 3);
            Array.Clear(mouseUp, 0, 3);
            if (pendingScene is int next)
            {
                pendingScene = null;
                Load(next);
            }
        }

        /// <summary>Runs frames until `seconds` of game time have passed, without waiting.</summary>
        public static void Run(float seconds, float step = 0.02f)
        {
            for (float t = 0; t < seconds - 0.0001f && !quitting; t += step) Frame(Math.Min(step, seconds - t));
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                go.transform.parent?.children.Remove(go.transform);
                go.destroyed = true;
                objects.Remove(go);
                foreach (var c in go.components.ToList()) DestroyNow(c);
                return;
            }
            o.destroyed = true;
            if (o is Component component) component.gameObject.components.Remove(component);
            if (o is MonoBehaviour b)
            {
                // Only OnDestroy is sent here, while Unity first calls OnDisable on an enabled
                // script that is being destroyed.
                if (b.awoken) Send(b, "OnDestroy");
                behaviours.Remove(b);
                sleeping.Remove(b);
                invokes.RemoveAll(p => p.owner == (object)b);
                foreach (var c in coroutines.Where(c => c.owner == (object)b)) c.done = true;
            }
        }

        internal static void StopInactiveCoroutines()
        {
            foreach (var c in coroutines.Where(c => !c.owner.gameObject.activeInHierarchy)) c.done = true;
        }

        /// <summary>A fresh world: every object destroyed, the input and the saved preferences cleared.</summary>
        public static void Reset()
        {
            foreach (var go in objects.Where(o => o.transform.parent == null).ToList()) DestroyNow(go);
            invokes.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            keysHeld.Clear();
            Array.Clear(mouseHeld, 0, 3);
            pendingScene = null;
            pointer = null;
            quitting = false;
            sceneName = "";
            PlayerPrefs.DeleteAll();
        }

        public static void Pause(bool pause)
        {
            foreach (var b in behaviours.Where(b => b.awoken && !b.destroyed).ToList()) Send(b, "OnApplicationPause", pause);
        }

        public static void Quit()
        {
            if (quitting) return;
            foreach (var b in behaviours.Where(b => b.awoken && !b.destroyed).ToList()) Send(b, "OnApplicationQuit");
            quitting = true;
        }

        public static void KeyDown(KeyCode key) { keysHeld.Add(key); keysDown.Add(key); }
        public static void KeyUp(KeyCode key) { keysHeld.Remove(key); keysUp.Add(key); }
        public static void MouseDown(int button) { mouseHeld[button] = true; mouseDown[button] = true; }
        public static void MouseUp(int button) { mouseHeld[button] = false; mouseUp[button] = true; }

        // Calls a message by name on a script, private methods too; an exception is logged for that call only.
        internal static bool Send(MonoBehaviour target, string message, params object[] args)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != null; t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                methods[(type, message)] = method;
            }
            if (method == null) return false;
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
            return true;
        }
    }
}
