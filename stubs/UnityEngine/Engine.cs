// Stand-in for the Unity engine: the player loop, scenes, time, input, PlayerPrefs and logging.
// Engine is the stand-in's own host API (not Unity's), for the example and the tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<Exception> exceptions = new List<Exception>();
        public static bool quit;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool making_prefab, building, cloning;
        static List<GameObject> made = new List<GameObject>();
        internal static string active_scene = "", pending_scene;

        public static void Reset()
        {
            objects.ForEach(go => go.destroyed = true);
            objects.Clear();
            exceptions.Clear();
            scenes.Clear();
            quit = false;
            active_scene = "";
            pending_scene = null;
            Time.time = 0;
            Time.timeScale = 1;
            Input.held.Clear();
            Input.down.Clear();
            Physics.touching.Clear();
            PlayerPrefs.keys = null;
            AudioSource.last_shot = null;
        }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        // An inert template: no messages, not in a scene, not found by GameObject.Find.
        public static GameObject Prefab(string name, Action<GameObject> build)
        {
            making_prefab = true;
            GameObject root = new GameObject(name);
            build(root);
            making_prefab = false;
            return root;
        }

        public static void Press(KeyCode key) { Input.held.Add(key); Input.down.Add(key); }
        public static void Release(KeyCode key) { Input.held.Remove(key); }

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / 0.02f); i > 0 && !quit; i--)
            {
                Step();
            }
        }

        public static void Step()
        {
            Time.time += Time.deltaTime;
            foreach (Behaviour b in Running(b => b.awoken && !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            // Each Step is one frame with at most one FixedUpdate and one physics step of the same
            // length; Unity runs as many fixed steps as its fixed time step fits into the frame,
            // which can be none or several.
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Each("Update");
            Input.down.Clear();
            if (pending_scene != null)
            {
                Load(pending_scene);
            }
        }

        static void Each(string message)
        {
            foreach (Behaviour b in Running(b => b.started))
            {
                Send(b, message);
            }
        }

        // Enabled behaviours on live active objects, as they stand now; an object that goes away
        // while the list is walked is skipped.
        static IEnumerable<Behaviour> Running(Func<Behaviour, bool> which)
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is Behaviour b && b.enabled && go.alive && go.activeInHierarchy && which(b))
                    {
                        yield return b;
                    }
                }
            }
        }

        static void Load(string name)
        {
            pending_scene = null;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent is null && !go.dont_destroy && !go.destroyed)
                {
                    Destroy(go);
                }
            }
            active_scene = name;
            building = true;
            scenes[name]();
            building = false;
            WakeAll();
        }

        // What is made while a scene is built or a hierarchy cloned comes alive when that is done.
        internal static void Register(GameObject go)
        {
            go.prefab = making_prefab;
            go.pending = building || cloning;
            if (go.pending)
            {
                made.Add(go);
            }
            if (!making_prefab)
            {
                objects.Add(go);
            }
        }

        // Brings to life, in creation order, what was made since the last call.
        static void WakeAll()
        {
            List<GameObject> list = made;
            made = new List<GameObject>();
            list.ForEach(go => go.pending = false);
            foreach (GameObject go in list)
            {
                if (go.alive && go.activeInHierarchy)
                {
                    WakeComponents(go);
                }
            }
        }

        static void WakeComponents(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
            {
                Wake(b);
            }
        }

        internal static void Wake(Behaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled && b.gameObject.alive && b.gameObject.activeInHierarchy)
            {
                Send(b, "OnEnable");
            }
        }

        // The object has just become active in the hierarchy.
        internal static void Enable(GameObject go)
        {
            WakeComponents(go);
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active_self)
                {
                    Enable(child.gameObject);
                }
            }
        }

        // The object is about to stop being active in the hierarchy.
        internal static void Disable(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
            {
                if (b.awoken && b.enabled)
                {
                    Send(b, "OnDisable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.gameObject.active_self)
                {
                    Disable(child.gameObject);
                }
            }
        }

        internal static void Destroy(GameObject go)
        {
            if (go.alive && go.activeInHierarchy)
            {
                Disable(go);
            }
            go.transform.parent?.children.Remove(go.transform);
            Forget(go);
        }

        static void Forget(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            go.transform.children.ForEach(child => Forget(child.gameObject));
        }

        // Clones the whole hierarchy; fields that point into the original are pointed at the
        // clone's own parts, and arrays and lists are copied.
        internal static GameObject Clone(GameObject original, Action<GameObject> place)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool was = cloning;
            cloning = true;
            GameObject root = CopyTree(original, null, map);
            foreach (Object o in map.Values)
            {
                if (o is Component c && !(c is Transform))
                {
                    for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (!f.IsInitOnly)
                            {
                                f.SetValue(c, Map(f.GetValue(c), map));
                            }
                        }
                    }
                }
            }
            place?.Invoke(root);
            cloning = was;
            if (!building && !cloning)
            {
                WakeAll();
            }
            return root;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name + (parent is null ? "(Clone)" : ""));
            copy.tag = original.tag;
            copy.active_self = original.active_self;
            copy.transform.local_position = original.transform.local_position;
            copy.transform.local_rotation = original.transform.local_rotation;
            if (!(parent is null))
            {
                parent.children.Add(copy.transform);
                copy.transform.parent_transform = parent;
            }
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (Component c in original.components)
            {
                if (!(c is Transform))
                {
                    Component cc = (Component)c.Copy();
                    cc.gameObject = copy;
                    if (cc is Behaviour b)
                    {
                        b.awoken = b.started = false;
                    }
                    copy.components.Add(cc);
                    map[c] = cc;
                }
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
            {
                return mapped;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Map(copy.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is System.Collections.IList list && value.GetType().IsGenericType)
            {
                System.Collections.IList copy = (System.Collections.IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Map(item, map));
                }
                return copy;
            }
            return value;
        }

        // Calls the message by name, private ones too; an exception is logged and the frame goes on.
        internal static void Send(Behaviour b, string message, params object[] args)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo m))
            {
                m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(b.GetType(), message)] = m;
            }
            try
            {
                m?.Invoke(b, args.Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                exceptions.Add(e.InnerException);
                Debug.Log(e.InnerException);
            }
        }

        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToArray())
            {
                Send(b, message, arg);
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1;
        /// <summary>
        /// Fixed at 0.02 seconds scaled by timeScale, so every frame lasts the same; in Unity
        /// deltaTime is the measured length of the last frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f * timeScale; } }
    }

    /// <summary>
    /// Only these keys exist in this stub; Unity's KeyCode has many more, so a command naming any
    /// other key fails to parse.
    /// </summary>
    public enum KeyCode { None, Escape, UpArrow, DownArrow, LeftArrow, RightArrow, A, D, S, W }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        // As Unity's default input settings map them: arrows and WASD give -1, 0 or 1.
        public static float GetAxis(string axis)
        {
            // Any name other than Horizontal reads the vertical keys here, where Unity throws for
            // an axis that is not set up; and the value jumps at once, without the gradual change
            // Unity's default keyboard axes have.
            return axis == "Horizontal"
                ? Held(KeyCode.RightArrow, KeyCode.D) - Held(KeyCode.LeftArrow, KeyCode.A)
                : Held(KeyCode.UpArrow, KeyCode.W) - Held(KeyCode.DownArrow, KeyCode.S);
        }

        static float Held(KeyCode k1, KeyCode k2) { return held.Contains(k1) || held.Contains(k2) ? 1 : 0; }
    }

    // Keys kept in a plain file (key=value lines), written on every set and read on first use. The
    // environment variable UNITY_PLAYERPREFS names the file.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> keys;

        static string file { get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "PlayerPrefs.txt"; } }

        static Dictionary<string, string> Keys()
        {
            if (keys == null)
            {
                keys = File.Exists(file)
                    ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
                    : new Dictionary<string, string>();
            }
            return keys;
        }

        public static bool HasKey(string key) { return Keys().ContainsKey(key); }
        public static string GetString(string key) { return Keys().TryGetValue(key, out string v) ? v : ""; }
        public static int GetInt(string key) { return int.Parse(Keys().GetValueOrDefault(key, "0")); }
        public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

        /// <summary>
        /// Written to the file on every set; Unity keeps changes in memory and writes them on
        /// PlayerPrefs.Save or when the application quits.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Keys()[key] = value;
            File.WriteAllLines(file, keys.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Goes to standard output, the same stream Program answers on; Unity writes to its console
        /// and log file.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        public static void Quit() { Engine.quit = true; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    // A load is carried out at the end of the frame.
    public static class SceneManager
    {
        /// <summary>
        /// A name with no registered builder fails at the end of the frame with a
        /// KeyNotFoundException from the scene table; Unity logs an error and loads nothing.
        /// </summary>
        public static void LoadScene(string name) { Engine.pending_scene = name; }
        public static Scene GetActiveScene() { return new Scene { name = Engine.active_scene }; }
    }
}
