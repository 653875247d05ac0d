// Stand-in for the Unity engine (not Unity's code): the player loop that the host drives frame by frame, with
// scene loads, script methods called by name, Invoke and coroutines on scaled time, input and reported contacts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    // host: everything here that is public is for the host program and tests, not for the scripts.
    public static class Engine
    {
        public static TextWriter Out = Console.Out;
        public static string[] BuildList = new string[0];
        public static Action<string> SceneBuilder;
        public static string AndroidChannel;
        public static bool Quit;

        internal sealed class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double due;
            internal float rate;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly List<(Object target, double time)> destroys = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;
        static GameObject pressed;
        static int frame;

        // Live objects, inactive ones included, outside prefabs.
        public static IEnumerable<GameObject> Objects { get { return Live(); } }

        public static void Reset()
        {
            foreach (GameObject o in objects)
            {
                Kill(o);
            }
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            loads.Clear();
            destroys.Clear();
            Resources.assets.Clear();
            PlayerPrefs.Forget();
            Input.keys.Clear();
            Input.held = Input.down = Input.up = false;
            pressed = null;
            Quit = false;
            Time.now = 0;
            Time.timeScale = 1;
            Time.timeSinceLevelLoad = 0;
            SceneManager.active = default;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0 && !Quit; i--)
            {
                Frame(1 / 60f);
            }
        }

        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.now += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            AsyncOperation load = loads.FirstOrDefault(l => l.allowSceneActivation);
            if (load != null)
            {
                Load(load);
            }

            List<MonoBehaviour> all = Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            // Awake runs at the start of the first frame in which an object is live and active,
            // not as soon as the object is made, as in Unity. Objects built during a frame
            // therefore get Awake and Start together in the next frame. OnEnable and OnDisable,
            // which Unity calls, are never called here.
            foreach (MonoBehaviour b in all.Where(b => b && !b.awoken && b.gameObject.activeInHierarchy))
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            foreach (MonoBehaviour b in all.Where(b => Runs(b) && b.awoken && !b.started))
            {
                b.started = true;
                if (Call(b, "Start") is IEnumerator routine)
                {
                    b.StartCoroutine(routine);
                }
            }

            if (Input.down && Camera.main)
            {
                pressed = Physics2D.At(Camera.main.ScreenToWorldPoint(Input.mousePosition))?.gameObject;
                if (pressed)
                {
                    Send(pressed, "OnMouseDown");
                }
            }
            if (Input.up && pressed)
            {
                Send(pressed, "OnMouseUp");
                pressed = null;
            }

            foreach (MonoBehaviour b in all.Where(b => Runs(b) && b.started))
            {
                Call(b, "Update");
            }
            foreach (Invocation i in invokes.ToList())
            {
                if (!i.owner)
                {
                    invokes.Remove(i);
                }
                else if (i.due <= Time.now && Runs(i.owner))
                {
                    if (i.rate < 0)
                    {
                        invokes.Remove(i);
                    }
                    i.due += i.rate;
                    Call(i.owner, i.method);
                }
            }
            foreach (Coroutine c in coroutines.ToList())
            {
                if (!c.owner)
                {
                    coroutines.Remove(c);
                }
                else if (Runs(c.owner) && c.frame < frame && c.due <= Time.now && (c.operation == null || c.operation.isDone))
                {
                    Step(c);
                }
            }
            foreach (MonoBehaviour b in all.Where(b => Runs(b) && b.started))
            {
                Call(b, "LateUpdate");
            }

            foreach (var d in destroys.Where(d => d.time <= Time.now).ToList())
            {
                destroys.Remove(d);
                DestroyNow(d.target);
            }
            Input.keys.Clear();
            Input.down = Input.up = false;
        }

        public static void PressKey(KeyCode key)
        {
            Input.keys.Add(key);
        }

        public static void PointerDown(Vector2 point)
        {
            PointerMove(point);
            Input.held = Input.down = true;
        }

        public static void PointerMove(Vector2 point)
        {
            Input.mousePosition = Camera.main ? Camera.main.WorldToScreenPoint(point) : (Vector3)point;
        }

        public static void PointerUp()
        {
            Input.held = false;
            Input.up = true;
        }

        // Stands in for the physics engine: the two objects touch at the point.
        public static bool Touch(GameObject a, GameObject b, Vector2 point)
        {
            Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
            if (!ca || !cb || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy)
            {
                return false;
            }
            if (ca.isTrigger || cb.isTrigger)
            {
                Send(a, "OnTriggerEnter2D", cb);
                Send(b, "OnTriggerEnter2D", ca);
            }
            else
            {
                Send(a, "OnCollisionEnter2D", new Collision2D(cb, point));
                Send(b, "OnCollisionEnter2D", new Collision2D(ca, point));
            }
            return true;
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(o => !o.destroyed && !o.inPrefab);
        }

        internal static void Log(string message)
        {
            Out.WriteLine(message);
        }

        static bool Runs(MonoBehaviour b)
        {
            return b && b.enabled && b.gameObject.activeInHierarchy;
        }

        internal static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.frame = frame;
            c.operation = c.routine.Current as AsyncOperation;
            c.due = c.routine.Current is WaitForSeconds wait ? Time.now + wait.seconds : 0;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; method == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
                }
                methods[(type, name)] = method;
            }
            return method;
        }

        internal static object Call(MonoBehaviour target, string name, params object[] args)
        {
            MethodInfo method = Method(target.GetType(), name);
            return method == null ? null : Invoke(target, method, args);
        }

        // Calls a script method as Unity's console would show a failure: printed, and the frame goes on.
        // Text arguments from the host are read as the parameter's type; missing ones take their defaults.
        internal static object Invoke(Object target, MethodInfo method, object[] args)
        {
            try
            {
                ParameterInfo[] parameters = method.GetParameters();
                var values = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    Type type = parameters[i].ParameterType;
                    values[i] = i >= args.Length ? parameters[i].DefaultValue
                        : !(args[i] is string s) || type == typeof(string) || type == typeof(object) ? args[i]
                        : type.IsEnum ? Enum.Parse(type, s) : Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
                }
                return method.Invoke(target, values);
            }
            catch (Exception e)
            {
                Report(e is TargetInvocationException t ? t.InnerException : e);
                return null;
            }
        }

        static void Report(Exception e)
        {
            Log(e.GetType().Name + ": " + e.Message);
        }

        internal static bool Send(GameObject target, string name, params object[] args)
        {
            bool found = false;
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().ToList())
            {
                MethodInfo method = Method(b.GetType(), name);
                if (method != null && b)
                {
                    found = true;
                    Invoke(b, method, args);
                }
            }
            return found;
        }

        internal static void DestroyNow(Object target)
        {
            if (target is GameObject go && !go.destroyed)
            {
                go.transform.parent = null;
                Kill(go);
            }
            else if (target is Component component)
            {
                component.destroyed = true;
                component.gameObject?.components.Remove(component);
            }
        }

        static void Kill(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children)
            {
                Kill(child.gameObject);
            }
        }

        internal static void Load(AsyncOperation operation)
        {
            loads.Clear();
            operation.isDone = true;
            foreach (GameObject o in Live().Where(o => o.transform.parent is null && !o.keep).ToList())
            {
                DestroyNow(o);
            }
            objects.RemoveAll(o => o.destroyed || o.inPrefab);
            string name = BuildList[operation.index];
            SceneManager.active = new Scene { name = name, buildIndex = operation.index };
            Time.timeSinceLevelLoad = 0;
            Log("scene " + name);
            building = true;
            SceneBuilder?.Invoke(name);
            building = false;
        }
    }

    public static class Time
    {
        internal static double now;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float timeSinceLevelLoad { get; internal set; }
    }

    /// <summary>
    /// Only Escape and Delete exist here, numbered 0 and 1, while Unity's KeyCode names every key
    /// and gives these two keys other values. The host's key command therefore rejects every other
    /// name.
    /// </summary>
    public enum KeyCode { Escape, Delete }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool held, down, up;

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        /// <summary>
        /// Only button 0 is tracked here; buttons 1 and 2, which Unity reports, always read false.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetMouseButton(int button)
        {
            return button == 0 && held;
        }
    }

    public enum RuntimePlatform { LinuxPlayer, Android }

    public static class Application
    {
        /// <summary>
        /// Unity reports the platform the player runs on. Here it is Android exactly when the host
        /// was given a channel, and LinuxPlayer otherwise.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return Engine.AndroidChannel == null ? RuntimePlatform.LinuxPlayer : RuntimePlatform.Android; }
        }

        /// <summary>
        /// Unity closes the player. Here it prints "quit" and sets Engine.Quit, which ends
        /// Engine.Run's loop and the host's read loop, while the current frame goes on.
        /// </summary>
        public static void Quit()
        {
            Engine.Log("quit");
            Engine.Quit = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Log(message?.ToString());
        }

        /// <summary>
        /// Printed exactly as Log is, whereas Unity records the message as an error.
        /// </summary>
        public static void LogError(object message)
        {
            Engine.Log(message?.ToString());
        }
    }

    // Kept in memory and written to a file on each change, read at first use.
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";   // host setting: the file that keeps the values
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, int>();
                    foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                    {
                        int eq = line.LastIndexOf('=');
                        if (eq > 0 && int.TryParse(line.Substring(eq + 1), out int value))
                        {
                            values[line.Substring(0, eq).Trim()] = value;
                        }
                    }
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Write();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Write();
        }

        static void Write()
        {
            File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
        }

        internal static void Forget()
        {
            values = null;
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        // host: registers an asset under its path.
        public static void Add(string path, Object asset)
        {
            assets[path] = asset;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            return assets.TryGetValue(path, out Object asset) && systemTypeInstance.IsInstanceOfType(asset) ? asset : null;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Unity casts along the direction and returns the first collider the ray meets. Here the
        /// direction is ignored, and only a collider holding the origin is returned.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            return new RaycastHit2D { collider = At(origin) };
        }

        // The enabled collider on an active object that holds the point, nearest the camera first. The camera does
        // not see its own collider.
        internal static Collider2D At(Vector2 point)
        {
            return Engine.Live().Where(o => o.activeInHierarchy && !o.GetComponent<Camera>())
                .SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled && c.Holds(point))
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
        }
    }
}
