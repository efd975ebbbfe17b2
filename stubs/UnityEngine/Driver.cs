// Stand-in for the Unity engine's player loop (not a Unity API): it keeps the scene's objects,
// sends Awake/OnEnable/Start/Update/FixedUpdate/LateUpdate/OnDisable, runs coroutines and the
// plain physics step, and takes the mouse and keys that host/ feeds it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The one handle that host/ drives the engine stand-in with.
    /// </summary>
    public static class Driver
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>
        /// The scene's objects, in the order made.
        /// </summary>
        public static IReadOnlyList<GameObject> Objects => objects;
        static float fixedTime;
        internal static bool loading;

        /// <summary>
        /// What the stand-ins recorded (sounds, URLs, ads, purchases, scores, Android calls), in order.
        /// </summary>
        public static readonly List<string> Log = new List<string>();

        /// <summary>
        /// Exceptions that scripts threw; the frame went on, as in Unity.
        /// </summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>
        /// Whether the device is online; it is by default.
        /// </summary>
        public static bool Online = true;

        /// <summary>
        /// Whether the ad service has an ad ready once initialised; it has by default.
        /// </summary>
        public static bool AdsReady = true;

        /// <summary>
        /// Whether the player watches an ad to its end rather than skipping it; by default.
        /// </summary>
        public static bool AdsWatched = true;

        internal static void Record(string line)
        {
            Log.Add(line);
            Console.WriteLine("  [" + line + "]");
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        /// <summary>
        /// Destroys every object of the scene and starts time, input and the log over; with
        /// keepPrefs false PlayerPrefs are cleared too, as on a new install.
        /// </summary>
        public static void Unload(bool keepPrefs = true)
        {
            foreach (GameObject go in objects.Where(g => g.transform.parent == null).ToList()) Object.DestroyImmediate(go);
            objects.Clear();
            if (!keepPrefs) PlayerPrefs.DeleteAll();
            Time.Restart();
            Input.Feed(false, Vector2.zero);
            Log.Clear();
            Errors.Clear();
            Online = true;
            AdsReady = true;
            AdsWatched = true;
            UnityEngine.Advertisements.Advertisement.initialized = false;
            Social.scores.Clear();
            fixedTime = 0;
            Physics.triggers.Clear();
            Physics.contacts.Clear();
        }

        /// <summary>
        /// Loads a scene as Unity does: build makes every object, and only then each active
        /// object, in the order made, gets Awake and OnEnable, so that all of them can be found.
        /// </summary>
        public static void Load(Action build)
        {
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (GameObject root in objects.Where(g => g.transform.parent == null && g.activeSelf).ToList()) Propagate(root, false);
        }

        /// <summary>
        /// Sends Awake then OnEnable (or OnDisable) depth first when an object's active state in
        /// the hierarchy changed.
        /// </summary>
        internal static void Propagate(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now || loading) return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (go.activeInHierarchy != now) return;
                if (now) mb.Wake();
                else if (mb.enabled) mb.Sleep();
            }
            foreach (Transform child in go.transform.children.ToList())
                if (child.gameObject.activeSelf) Propagate(child.gameObject, was);
        }

        internal static GameObject Clone(GameObject original)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = Copy(original, null, map);
            foreach (Component c in map.Values.OfType<Component>()) Remap(c, map);
            clone.name = original.name + "(Clone)";
            if (original.activeSelf)
            {
                clone.SetActive(true);
            }
            return clone;
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
            if (parent == null) go.SetActive(false); else go.SetActive(source.activeSelf);
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.Copy(source.transform);
            go.transform.SetParent(parent, false);
            foreach (Component c in source.components.Skip(1))
            {
                Component copy = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
                copy.gameObject = go;
                if (copy is MonoBehaviour mb) mb.Fresh();
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) Copy(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>
        /// Points a cloned component's fields that refer into the original at the clone.
        /// </summary>
        static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value != null && map.TryGetValue(value, out object mapped)) f.SetValue(c, mapped);
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) != null && map.TryGetValue(copy.GetValue(i), out mapped)) copy.SetValue(mapped, i);
                        f.SetValue(c, copy);
                    }
                }
        }

        static IEnumerable<MonoBehaviour> Running() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Running())
                if (mb.enabled && mb.gameObject.activeInHierarchy) mb.Send(message);
        }

        static void RunCoroutines(bool frameEnd)
        {
            foreach (MonoBehaviour mb in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                foreach (Coroutine c in mb.routines.ToList())
                    if (c.Ready(frameEnd)) c.Resume();
        }

        /// <summary>
        /// One frame of 1/60 s, in Unity's order: Start, FixedUpdate and physics for each 0.02 s of
        /// scaled time, Update, coroutines, LateUpdate, end-of-frame coroutines.
        /// </summary>
        public static void Frame()
        {
            Time.Advance(1f / 60f);
            foreach (MonoBehaviour mb in Running().Where(m => !m.started))
            {
                mb.started = true;
                mb.Send("Start");
            }
            fixedTime += Time.deltaTime;
            while (fixedTime >= Physics.step)
            {
                fixedTime -= Physics.step;
                Send("FixedUpdate");
                Physics.Simulate(objects);
            }
            Send("Update");
            RunCoroutines(false);
            Send("LateUpdate");
            RunCoroutines(true);
            Input.Feed(Input.held, Input.mousePosition);
        }

        /// <summary>
        /// Runs frames for the given seconds of unscaled time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = 0; i < Mathf.CeilToInt(seconds * 60f - 0.001f); i++) Frame();
        }

        /// <summary>
        /// The mouse (button 0) as it stands for the next frame: held or not, and where.
        /// </summary>
        public static void Mouse(bool held, Vector2 position) => Input.Feed(held, position);

        /// <summary>
        /// A key released in the next frame.
        /// </summary>
        public static void KeyUp(KeyCode key) => Input.keysUp.Add(key);
    }
}
