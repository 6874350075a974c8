// Stand-in for the Unity engine (UnityEngine): objects, components, transforms and messages.
// Only the members that the game's scripts call, doing the engine's plain work so that they run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objName = "";
        public virtual string name { get => objName; set => objName = value; }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name + " (" + GetType().Name + ")";

        public static void Destroy(Object o) { if (o) World.Destroy(o); }

        /// <summary>
        /// The original is cast to GameObject, so passing a component throws an
        /// InvalidCastException in this stub, unlike Unity, which clones the component's whole
        /// object and returns the copied component.
        /// </summary>
        public static Object Instantiate(Object original) => World.Copy((GameObject)original);

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = World.Copy((GameObject)original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab;
        bool self = true;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            World.Register(this);
        }

        internal void Attach(Component c) { c.gameObject = this; components.Add(c); }

        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        /// <summary>
        /// Only the flag changes in this stub, unlike Unity, which also calls OnEnable or OnDisable
        /// on the scripts of the object and its children.
        /// </summary>
        public void SetActive(bool value) { self = value; }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }
        public T AddComponent<T>() where T : Component, new()
        {
            // The new component gets no Awake or OnEnable call in this stub, unlike Unity, which
            // runs Awake at once; a new MonoBehaviour's Start comes only in the next Frame.
            T c = new T();
            Attach(c);
            return c;
        }

        public void SendMessage(string methodName) => World.Send(this, methodName, null, false);
        public void SendMessage(string methodName, object value) => World.Send(this, methodName, value, true);

        public static GameObject Find(string name)
        {
            // The name is matched whole, so a path such as "Parent/Child" finds nothing in this
            // stub, unlike Unity's Find, which follows such a path through the hierarchy.
            foreach (GameObject g in World.Objects()) if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var found = new List<GameObject>();
            // A tag that is not defined gives an empty array in this stub, unlike Unity, which
            // throws a UnityException.
            foreach (GameObject g in World.Objects()) if (g.tag == tag && g.activeInHierarchy) found.Add(g);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public void SendMessage(string methodName) => gameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => gameObject.SendMessage(methodName, value);
        internal virtual Component CloneFor(GameObject owner)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = owner;
            c.destroyed = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        internal override Component CloneFor(GameObject owner)
        {
            var c = (MonoBehaviour)base.CloneFor(owner);
            c.started = false;
            return c;
        }

        /// <summary>
        /// In this stub the routine starts even on an inactive object, its first part runs at once,
        /// and RunRoutines ends it on the next frame; Unity refuses to start a coroutine on an
        /// inactive object and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => World.StartRoutine(this, routine);
        public void StopAllCoroutines() => World.StopRoutines(this);
    }

    public class Transform : Component
    {
        Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentT;
            set
            {
                Vector3 world = position;
                parentT?.children.Remove(this);
                parentT = value;
                parentT?.children.Add(this);
                position = world;
            }
        }
        public Vector3 position
        {
            // Only the parent's position is added, so in this stub the parent's rotation and scale
            // neither turn nor stretch the local offset, unlike Unity; a child of a scaled or
            // turned parent sits at another world point here.
            get => parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = parentT == null ? value : value - parentT.position;
        }
        // A parent's rotation is not applied: the world rotation is the object's own.
        public Quaternion rotation { get => localRotation; set => localRotation = value; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => Find(name);
        /// <summary>
        /// Only direct children are searched, by whole name, in this stub; Unity's Transform.Find
        /// also takes paths such as "a/b".
        /// </summary>
        public Transform Find(string name)
        {
            foreach (Transform c in children) if (c.name == name) return c;
            return null;
        }
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitFor;
        internal int resumeFrame;
        internal double resumeTime;
        internal bool done;
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction { internal readonly float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public class AsyncOperation : YieldInstruction
    {
        internal string level;
        internal int steps;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    public class UnityException : Exception { public UnityException(string message) : base(message) { } }

    public static class Debug
    {
        public static void Log(object message) => World.Print(message == null ? "Null" : message.ToString());
    }

    /// <summary>The engine's loop: the scene's objects, frames, messages, coroutines and scene loads.</summary>
    internal static class World
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Object> doomed = new List<Object>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static string pendingLevel;
        internal static string loadedLevel = "";
        internal static int frame;
        internal static Action<string> output = Console.WriteLine;
        internal static bool quit;
        static bool endOfFrame;

        internal static void Print(string line) => output(line);

        internal static void Register(GameObject g) => scene.Add(g);
        internal static List<GameObject> Objects() => scene.FindAll(g => !g.destroyed && !g.isPrefab);

        internal static void Destroy(Object o) { if (!doomed.Contains(o)) doomed.Add(o); }

        static void Remove(Object o)
        {
            if (o is GameObject g)
            {
                foreach (Transform c in g.transform.children.ToArray()) Remove(c.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                foreach (Component c in g.components) c.destroyed = true;
                g.destroyed = true;
                scene.Remove(g);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject?.components.Remove(c);
            }
            else o.destroyed = true;
        }

        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(original, null, map);
            foreach (object made in map.Values)
            {
                if (!(made is MonoBehaviour b)) continue;
                foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object v = f.GetValue(b);
                    if (v != null && map.TryGetValue(v, out object mapped)) f.SetValue(b, mapped);
                }
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            if (parent != null) { copy.transform.parent = parent; copy.transform.localPosition = original.transform.localPosition; }
            foreach (Component c in original.components)
            {
                if (c is Transform) continue;
                Component made = c.CloneFor(copy);
                copy.components.Add(made);
                map[c] = made;
            }
            foreach (Transform child in original.transform.children.ToArray()) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        internal static void Send(GameObject target, string method, object value, bool hasValue)
        {
            if (!target.activeInHierarchy) return;
            bool received = false;
            foreach (Component c in target.components.ToArray())
            {
                if (!(c is MonoBehaviour b)) continue;
                MethodInfo m = FindMethod(b.GetType(), method);
                if (m == null) continue;
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                object[] args;
                if (ps.Length == 0) args = new object[0];
                else if (ps.Length == 1 && hasValue && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) args = new[] { value };
                else
                {
                    Print("Error: Failed to call function " + method + " of class " + b.GetType().Name +
                          (hasValue ? ": the value " + value + " (" + value?.GetType().Name + ") does not fit " + ps[0].ParameterType.Name : ": it requires a parameter"));
                    continue;
                }
                try
                {
                    object result = m.Invoke(b, args);
                    if (result is IEnumerator e) StartRoutine(b, e);
                }
                catch (TargetInvocationException ex) { Print("Exception: " + ex.InnerException); }
            }
            if (!received) Print("Error: SendMessage " + method + " has no receiver!");
        }

        static MethodInfo FindMethod(Type t, string name)
        {
            for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name) return m;
            return null;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            routines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in routines) if (co.owner == (object)owner) co.done = true;
        }

        static bool Ready(Coroutine co)
        {
            switch (co.waitFor)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case AsyncOperation op: return op.isDone;
            }
            return frame >= co.resumeFrame && Time.time >= co.resumeTime - 1e-4;
        }

        static void Step(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Print("Exception: " + ex); co.done = true; break; }
                if (!more) { co.stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waitFor = y;
                co.resumeFrame = frame + 1;
                co.resumeTime = 0;
                if (y is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
                if (y is WaitForEndOfFrame && !endOfFrame) co.resumeFrame = frame;
                return;
            }
            co.done = true;
        }

        static void RunRoutines(bool atEnd)
        {
            foreach (Coroutine co in routines.ToArray())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (atEnd != co.waitFor is WaitForEndOfFrame) continue;
                if (Ready(co)) Step(co);
            }
            routines.RemoveAll(c => c.done);
        }

        static List<MonoBehaviour> Live()
        {
            var live = new List<MonoBehaviour>();
            foreach (GameObject g in Objects())
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour b && b.enabled && !b.destroyed) live.Add(b);
            return live;
        }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = FindMethod(b.GetType(), method);
            if (m == null || m.GetParameters().Length != 0) return;
            try
            {
                object r = m.Invoke(b, null);
                if (r is IEnumerator e) StartRoutine(b, e);
            }
            catch (TargetInvocationException ex) { Print("Exception in " + b.GetType().Name + "." + method + ": " + ex.InnerException); }
        }

        internal static void Frame()
        {
            // Each frame here calls only Start, Update and OnGUI; Unity also calls Awake,
            // OnEnable, FixedUpdate and LateUpdate, which are never called in this stub.
            frame++;
            Time.Advance();
            Input.BeginFrame();
            endOfFrame = false;
            for (int pass = 0; pass < 10; pass++)
            {
                List<MonoBehaviour> fresh = Live().FindAll(b => !b.started);
                if (fresh.Count == 0) break;
                foreach (MonoBehaviour b in fresh)
                    if (!b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            }
            foreach (MonoBehaviour b in Live()) if (b.started && b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
            RunRoutines(false);
            GUI.BeginFrame();
            // OnGUI runs once per frame in this stub; Unity calls it at least twice a frame, for
            // the layout and repaint events, and again for input events.
            foreach (MonoBehaviour b in Live()) if (b.started) Call(b, "OnGUI");
            endOfFrame = true;
            RunRoutines(true);
            foreach (Object o in doomed.ToArray()) Remove(o);
            doomed.Clear();
            foreach (AsyncOperation op in loads.ToArray())
            {
                op.steps++;
                op.progress = Math.Min(9, op.steps) / 10f;
                if (op.steps >= 9 && pendingLevel == null) { loads.Remove(op); op.progress = 1f; op.isDone = true; pendingLevel = op.level; }
            }
            if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; Load(level); }
        }

        internal static void Clear()
        {
            foreach (GameObject g in scene.ToArray()) Remove(g);
            scene.Clear();
            routines.Clear();
            loads.Clear();
            doomed.Clear();
            pendingLevel = null;
        }

        internal static void Load(string level)
        {
            if (!builders.TryGetValue(level, out Action build)) { Print("Error: Level '" + level + "' is not in the build"); return; }
            Clear();
            Time.LevelLoaded();
            loadedLevel = level;
            Print("Scene: " + level);
            build();
        }
    }
}
