// Stand-in for the Unity engine's object model (UnityEngine): Object with "destroyed equals
// null", GameObject, Component, Behaviour and MonoBehaviour with Unity's messages and coroutines,
// and the inspector attributes that src/ puts on its fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum HideFlags { None = 0, DontSave = 52 }

    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        internal bool destroyed;
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }
        public HideFlags hideFlags { get; set; }

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>
        /// Clones a GameObject with its children and components; references inside the original
        /// point into the clone. The clone is a scene root and wakes if it is active.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object =>
            (T)(Object)Driver.Clone((GameObject)(Object)original);

        /// <summary>
        /// Destruction happens at once here. Unity's Destroy only marks the object and destroys it
        /// after the current Update loop, so later code in the same frame still finds it alive
        /// there.
        /// </summary>
        public static void Destroy(Object obj) => DestroyImmediate(obj);

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            if (obj is GameObject go)
            {
                go.SetActive(false);
                foreach (Transform child in go.transform.children.ToList()) DestroyImmediate(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.SetParent(null, true);
                Driver.objects.Remove(go);
            }
            else if (obj is Behaviour b) b.enabled = false;
            // A destroyed component that is not a GameObject stays in its object's components
            // list, so GetComponent can still return it, and it then compares equal to null. Unity
            // removes a destroyed component from its GameObject.
            obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object =>
            Driver.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = "New Game Object", params Type[] components)
        {
            this.name = name;
            // Of the listed component types, only RectTransform is looked at, and only to choose
            // the transform. Unity's constructor adds every listed component.
            Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            Driver.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        /// <summary>
        /// Any string is accepted as a tag here, while Unity throws for a tag that is not defined
        /// in the project.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            if (activeInHierarchy && !Driver.loading && component is MonoBehaviour mb) mb.Wake();
            return component;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T GetComponentInChildren<T>() => transform.GetComponentInChildren<T>();

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Driver.Propagate(this, was);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Depth first through this object and its children, on active objects only.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            if (!gameObject.activeInHierarchy) return default;
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default;
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour mb && gameObject.activeInHierarchy && mb.awake)
                {
                    if (value) mb.Send("OnEnable"); else mb.Sleep();
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool awake, started;
        internal List<Coroutine> routines = new List<Coroutine>();

        /// <summary>
        /// A clone of a prefab's script starts unwoken and runs none of the prefab's routines.
        /// </summary>
        internal void Fresh()
        {
            awake = started = false;
            routines = new List<Coroutine>();
        }

        internal static MethodInfo Find(Type type, string message)
        {
            if (messages.TryGetValue((type, message), out MethodInfo method)) return method;
            for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
            return messages[(type, message)] = method;
        }

        /// <summary>
        /// Calls the message if this script has it; an exception is reported, as Unity logs it,
        /// and the frame goes on.
        /// </summary>
        internal void Send(string message, object argument = null)
        {
            MethodInfo method = Find(GetType(), message);
            if (method == null) return;
            try
            {
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Driver.Report(e.InnerException);
            }
        }

        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Send("Awake");
            }
            if (enabled && gameObject.activeInHierarchy) Send("OnEnable");
        }

        internal void Sleep()
        {
            Send("OnDisable");
            // Disabling a script stops its coroutines here. In Unity they keep running while only
            // the script is disabled, and stop when its GameObject becomes inactive or the script
            // is destroyed.
            StopAllCoroutines();
        }

        public static void print(object message) => Console.WriteLine(message);

        /// <summary>
        /// Runs the routine up to its first yield at once; an inactive object starts none.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // An inactive object gets null silently here; Unity also returns null but logs an
            // error.
            if (!gameObject.activeInHierarchy) return null;
            Coroutine c = new Coroutine { routine = routine, owner = this };
            routines.Add(c);
            c.Resume();
            return c;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.stopped = true;
            routines.Remove(routine);
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in routines.ToList()) StopCoroutine(c);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// A running routine: it waits for the next frame (null), for scaled seconds or for the end
    /// of the frame, and ends when it runs out, when it is stopped or when its object sleeps.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool stopped, endOfFrame;
        internal int frame;
        internal float resumeAt;

        internal bool Ready(bool frameEnd) =>
            !stopped && endOfFrame == frameEnd && (frameEnd || (frame < Time.frameCount && Time.time >= resumeAt));

        internal void Resume()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Driver.Report(e);
                more = false;
            }
            if (!more || stopped)
            {
                owner.StopCoroutine(this);
                return;
            }
            frame = Time.frameCount;
            endOfFrame = routine.Current is WaitForEndOfFrame;
            // A yielded Coroutine, like any other value that is not a wait instruction, waits just
            // one frame here, whereas Unity waits until the yielded Coroutine has finished.
            resumeAt = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SelectionBaseAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    /// <summary>
    /// Base of the attributes that the inspector draws a field with.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public abstract class PropertyAttribute : Attribute { }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public sealed class SpaceAttribute : PropertyAttribute
    {
        public SpaceAttribute(float height) { }
    }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public HeaderAttribute(string header) { }
    }
}
