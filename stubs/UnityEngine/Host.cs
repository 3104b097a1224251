// Stand-in for Unity: the host's part of the engine, the scene and its frame loop, with Time, Input,
// Application and Resources. Not Unity's code. A host program builds a scene in code, calls Load, then Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        class Invocation
        {
            public MonoBehaviour target;
            public string method;
            public float due;
            public float rate;
            public long order;
        }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static long calls;
        static int frame;

        // Set by Application.Quit.
        public static bool quit;

        // Clears the scene, time and input, puts the roots with their children into the scene and sends Awake in scene order.
        public static void Load(params GameObject[] roots)
        {
            foreach (GameObject gameObject in objects)
                gameObject.inScene = false;
            objects.Clear();
            invocations.Clear();
            routines.Clear();
            touching.Clear();
            frame = 0;
            Time.time = 0;
            quit = false;
            Input.Hold(new string[0], 0);
            Input.EndFrame();
            Enter(roots);
        }

        internal static void Enter(params GameObject[] roots)
        {
            var entering = new List<GameObject>();
            foreach (GameObject root in roots)
                Collect(root, entering);
            foreach (GameObject gameObject in entering)
                gameObject.inScene = true;
            objects.AddRange(entering);
            foreach (Component component in entering.SelectMany(o => o.components.ToArray()))
            {
                if (component.awoken || !component.gameObject.inScene)
                    continue;
                component.awoken = true;
                // Only Awake is sent when objects enter; this stub never sends OnEnable, which
                // Unity calls right after Awake for enabled behaviours.
                Send(component, "Awake");
            }
        }

        internal static void Leave(GameObject root)
        {
            var leaving = new List<GameObject>();
            Collect(root, leaving);
            foreach (GameObject gameObject in leaving)
                gameObject.inScene = false;
            objects.RemoveAll(o => !o.inScene);
        }

        static void Collect(GameObject gameObject, List<GameObject> list)
        {
            list.Add(gameObject);
            foreach (Transform child in gameObject.transform.children)
                Collect(child.gameObject, list);
        }

        // One frame: Start, FixedUpdate, trigger messages, Update, then the due Invokes and coroutine steps.
        public static void Frame()
        {
            frame++;
            Time.time = frame * Time.deltaTime;
            Broadcast("Start");
            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
            // more times per frame to keep a fixed physics step.
            Broadcast("FixedUpdate");
            Triggers();
            Broadcast("Update");
            RunInvocations();
            foreach (Routine routine in routines.Where(r => r.frame < frame).ToList())
            {
                // The yielded value is never read, so every yield waits exactly one frame, whereas
                // Unity waits as long as a yield instruction such as WaitForSeconds asks.
                if (!routine.owner.gameObject.inScene || !routine.steps.MoveNext())
                    routines.Remove(routine);
            }
            Input.EndFrame();
        }

        // Newest object first, as Unity is seen to do for objects made at run time.
        static void Broadcast(string message)
        {
            bool start = message == "Start";
            foreach (Behaviour behaviour in Enumerable.Reverse(objects).SelectMany(o => o.components.OfType<Behaviour>()).ToList())
            {
                if (!behaviour.gameObject.inScene || !behaviour.enabled || behaviour.started == start)
                    continue;
                behaviour.started = true;
                Send(behaviour, message);
            }
        }

        /// <summary>
        /// Any two enabled colliders that overlap send OnTriggerEnter to each other's objects,
        /// without Unity's need for a trigger collider and a Rigidbody; OnTriggerStay and
        /// OnTriggerExit are never sent.
        /// </summary>
        static void Triggers()
        {
            List<Collider> colliders = objects.SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (!a.Overlaps(b))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Send(behaviour, "OnTriggerEnter", b);
                    foreach (MonoBehaviour behaviour in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                        Send(behaviour, "OnTriggerEnter", a);
                }
            }
            touching = now;
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay, float rate)
        {
            invocations.Add(new Invocation { target = target, method = method, due = Time.time + delay, rate = rate, order = calls++ });
        }

        internal static bool IsInvoking(MonoBehaviour target, string method) => invocations.Any(i => i.target == target && i.method == method);

        static void RunInvocations()
        {
            while (true)
            {
                Invocation next = invocations.Where(i => i.due <= Time.time + 0.0001f).OrderBy(i => i.due).ThenBy(i => i.order).FirstOrDefault();
                if (next == null)
                    return;
                invocations.Remove(next);
                if (!next.target.gameObject.inScene)
                    continue;
                if (next.rate > 0)
                    Schedule(next.target, next.method, next.due + next.rate - Time.time, next.rate);
                Send(next.target, next.method);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            if (steps.MoveNext())
                routines.Add(new Routine { owner = owner, steps = steps, frame = frame });
        }

        // Calls a message or invoked method by name, private ones too, as Unity does.
        static void Send(Component target, string message, params object[] arguments)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
                methods[(type, message)] = method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 seconds in this stub, so Time.time is simply the frame count times 0.02;
        /// Unity's deltaTime follows the real time each frame took.
        /// </summary>
        public static float deltaTime => 0.02f;

        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        R,
        LeftShift,
        Mouse0
    }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>();
        static HashSet<string> last = new HashSet<string>();
        static float mouseX;

        // The host says what is held this frame, by Unity's key names ("w", "left shift", "mouse 0"), and the Mouse X axis.
        public static void Hold(IEnumerable<string> keys, float mouseXAxis)
        {
            held = new HashSet<string>(keys);
            mouseX = mouseXAxis;
        }

        internal static void EndFrame() => last = held;

        static string Name(KeyCode key) => key == KeyCode.LeftShift ? "left shift" : key == KeyCode.Mouse0 ? "mouse 0" : key.ToString().ToLowerInvariant();

        public static bool GetKey(string name) => held.Contains(name);

        public static bool GetKey(KeyCode key) => GetKey(Name(key));

        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !last.Contains(Name(key));

        public static bool GetMouseButton(int button) => GetKey("mouse " + button);

        public static float GetAxisRaw(string axisName) => axisName == "Mouse X" ? mouseX : 0;
    }

    public static class Application
    {
        /// <summary>
        /// Only sets the flag that the host loop checks; Unity's Quit ends the running player.
        /// </summary>
        public static void Quit() => Host.quit = true;
    }

    public static class Resources
    {
        static readonly Dictionary<string, GameObject> assets = new Dictionary<string, GameObject>();

        // The host registers each prefab under its path; prefabs stand outside the scene.
        public static void Register(string path, GameObject asset) => assets[path] = asset;

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!assets.TryGetValue(path, out GameObject asset))
                return null;
            return systemTypeInstance == typeof(GameObject) ? asset : asset.GetComponent(systemTypeInstance);
        }
    }
}
