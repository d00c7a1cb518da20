// Stand-in for the Unity engine (UnityEngine): scene objects, components, messages by name,
// coroutines and invokes. Not Unity: Host, below, plays the frames that the engine would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string _name;
        internal bool destroyed;

        public virtual string name { get => _name; set => _name = value; }

        /// <summary>
        /// Only this bool conversion treats a destroyed object as missing. Without Unity's
        /// overloaded ==, a destroyed object here does not compare equal to null.
        /// </summary>
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public override string ToString() => name + " (" + GetType().FullName + ")";
    }

    public class Component : Object
    {
        internal bool awake, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found) return found;
            return default;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here calls neither OnEnable nor OnDisable. Unity calls them when the
        /// value changes on an active object.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Returns nothing in this stub, unlike Unity, which returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StopCoroutine(IEnumerator routine) => Host.StopCoroutine(routine);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Host.invokes.Add(new Host.Repeat { owner = this, method = methodName, at = Time.time + time, rate = repeatRate });
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            activeSelf = true;
            all.Add(this);
            AddComponent<Transform>();
        }

        public bool activeSelf { get; private set; }
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Creates the component through its one constructor, with default arguments.</summary>
        public Component AddComponent(Type type)
        {
            ConstructorInfo ctor = type.GetConstructors()[0];
            var c = (Component)ctor.Invoke(new object[ctor.GetParameters().Length]);
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy) Host.Wake(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // Only this object's own components get OnEnable or OnDisable here. Unity also reaches
            // the components of its active children.
            foreach (Component c in components.ToArray())
                if (value) Host.Wake(c); else Host.Sleep(c);
        }

        public void SendMessage(string methodName, params object[] args)
        {
            // A component with no matching method is skipped silently here, and any number of
            // arguments is accepted. Unity's default logs an error when no component receives the
            // message.
            foreach (Component c in components.ToArray()) Host.Send(c, methodName, args);
        }

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        /// <summary>
        /// An unknown tag just finds nothing in this stub. Unity throws for a tag that is not
        /// defined.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => all.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Transform : Component
    {
        private Transform _parent;
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Keeps the world position and rotation, as Unity does.</summary>
        public Transform parent
        {
            get => _parent;
            set { Vector3 p = position; Quaternion r = rotation; _parent = value; position = p; rotation = r; }
        }

        public Transform root => _parent == null ? this : _parent.root;

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
            set => localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public Vector3 up => rotation * Vector3.up;

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Not Unity's API: the host's side of the engine. Frame plays one frame, Clear empties the
    /// scene, Set and Get reach serialized fields as the scene loader and the inspector do.
    /// </summary>
    public static class Host
    {
        internal class Repeat { public MonoBehaviour owner; public string method; public float at, rate; }
        private class Routine { public MonoBehaviour owner; public IEnumerator root; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public float wakeAt; public int frame; public bool stopped; }

        internal static readonly List<Repeat> invokes = new List<Repeat>();
        private static readonly List<Routine> routines = new List<Routine>();

        public static void Frame(float deltaTime = 0.02f)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.frameCount++;
            Func<List<Behaviour>> live = () => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().Where(b => b.enabled).ToList();
            foreach (Behaviour b in live())
                if (!b.started) { b.started = true; Send(b, "Start"); }
            foreach (Behaviour b in live()) Send(b, "Update");
            foreach (Repeat r in invokes.ToArray())
                for (; r.at <= Time.time && r.owner.gameObject.activeInHierarchy; r.at += r.rate) Send(r.owner, r.method);
            foreach (Routine r in routines.ToArray())
                if (!r.stopped && r.frame < Time.frameCount && r.wakeAt <= Time.time) Step(r);
            foreach (Behaviour b in live()) Send(b, "LateUpdate");
        }

        public static void Clear()
        {
            foreach (GameObject g in GameObject.all.ToArray())
            {
                foreach (Component c in g.components)
                {
                    if (g.activeInHierarchy) Sleep(c);
                    Send(c, "OnDestroy");
                    c.destroyed = true;
                }
                g.destroyed = true;
            }
            GameObject.all.Clear();
            routines.Clear();
            invokes.Clear();
            Debug.messages.Clear();
            Time.time = 0;
            Time.frameCount = 0;
        }

        public static T Set<T>(this T target, string field, object value) where T : Object
        {
            FieldInfo f = Field(target, field);
            f.SetValue(target, f.FieldType.IsEnum && value is int ? Enum.ToObject(f.FieldType, value) : value);
            return target;
        }

        public static object Get(this Object target, string field) => Field(target, field).GetValue(target);

        private static FieldInfo Field(Object target, string name)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                if (t.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo f) return f;
            throw new MissingFieldException(target.GetType().Name, name);
        }

        /// <summary>Calls a method by its name, or by its context-menu name, private ones too.</summary>
        internal static void Send(Component target, string name, params object[] args)
        {
            for (Type t = target.GetType(); t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((m.Name == name || m.GetCustomAttribute<ContextMenu>()?.menuItem == name) && m.GetParameters().Length == args.Length)
                    {
                        m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
                        return;
                    }
        }

        internal static void Wake(Component c)
        {
            if (!c.awake) { c.awake = true; Send(c, "Awake"); }
            if (c is Behaviour b && b.enabled) Send(c, "OnEnable");
        }

        internal static void Sleep(Component c)
        {
            if (c is Behaviour b && b.enabled) Send(c, "OnDisable");
            foreach (Routine r in routines.Where(r => r.owner == c).ToList()) Stop(r);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator e)
        {
            var r = new Routine { owner = owner, root = e };
            r.stack.Push(e);
            routines.Add(r);
            Step(r);
        }

        internal static void StopCoroutine(IEnumerator e)
        {
            foreach (Routine r in routines.Where(r => r.root == e).ToList()) Stop(r);
        }

        private static void Stop(Routine r)
        {
            r.stopped = true;
            routines.Remove(r);
        }

        /// <summary>Runs a coroutine to its next yield; a yielded IEnumerator runs to its end first.</summary>
        private static void Step(Routine r)
        {
            r.frame = Time.frameCount;
            r.wakeAt = 0;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                if (!top.MoveNext()) { r.stack.Pop(); continue; }
                if (r.stopped) return;
                if (top.Current is IEnumerator nested) { r.stack.Push(nested); continue; }
                if (top.Current is WaitForSeconds wait) r.wakeAt = Time.time + wait.seconds;
                return;
            }
            routines.Remove(r);
        }
    }
}
