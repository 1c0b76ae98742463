/*
 * Stand-in for the Unity engine (UnityEngine), which does not run here: the object model
 * (GameObject, Component, Transform, MonoBehaviour) and the frame loop that calls the scripts'
 * Awake, OnEnable, Start, FixedUpdate, Update and OnDestroy by name, runs their coroutines, tweens and
 * animators, and loads scenes with builders that the start (host/) registers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool dead(Object o) { return o is null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return dead(a) && dead(b) || ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !dead(o); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }
        internal Object Copy() { return (Object)MemberwiseClone(); }

        public static void Destroy(Object o)
        {
            // Destruction is immediate here, so the object and its components count as gone at
            // once, while Unity delays it until after the current Update loop. A script destroyed
            // on its own also gets no OnDestroy call, which Unity makes.
            if (o is GameObject go) Engine.Destroy(go);
            else if (o is Component c && !c.destroyed) { c.destroyed = true; c.gameObject.components.Remove(c); }
        }

        /// <summary>The components of type T on active objects.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            go.transform.root.gameObject.kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject copy = Engine.Clone(src, map);
            foreach (var pair in map)
                if (pair.Value is Component c) Engine.Remap(c, map);
            if (copy.activeInHierarchy) Engine.Activate(copy);
            return (T)map[original];
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, kept;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform here, while Unity gives one only to UI objects and
            // a plain Transform to the others.
            transform = new RectTransform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            // Deactivation calls no OnDisable on scripts, and neither does destruction, while
            // Unity calls OnDisable in both cases.
            if (!Engine.building && !was && activeInHierarchy) Engine.Activate(this);
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && !components.Any(t.IsInstanceOfType)) AddComponent(t);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (!Engine.building && activeInHierarchy) Engine.Wake(c);
            return c;
        }

        /// <summary>Calls the named method on every script of this object that has it.</summary>
        public void SendMessage(string method)
        {
            // A script without the method is skipped silently, unlike Unity, whose SendMessage by
            // default logs an error when no script receives it.
            foreach (var b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, method);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Transform : Component, IEnumerable
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return _parent; } set { SetParent(value); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public Vector3 position
        {
            // Position adds the parents' local positions and ignores their scale and rotation,
            // which Unity applies.
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }
        public int childCount { get { return children.Count; } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 world = position;
            if (_parent != null) _parent.children.Remove(this);
            _parent = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays) position = world;
        }

        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// Only direct children are matched, by whole name, while Unity's Find also accepts a path
        /// of names split by slashes.
        /// </summary>
        public Transform Find(string n) { return children.FirstOrDefault(c => c.name == n); }
        [Obsolete("FindChild has been deprecated. Use Find instead")]
        public Transform FindChild(string n) { return Find(n); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Vector2 offsetMax, offsetMin;
        public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled calls neither OnEnable nor OnDisable here, unlike Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.Method(GetType(), methodName, value == null ? 0 : 1);
            return StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
        }
        public void StopAllCoroutines()
        {
            foreach (var c in Engine.coroutines.Where(c => c.owner == this)) c.done = true;
        }
    }

    public class YieldInstruction
    {
        internal virtual bool waiting { get { return false; } }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        readonly float until;
        public WaitForSeconds(float seconds) { until = Time.time + seconds; }
        /// <summary>
        /// The wait counts from when the instruction is made, not from when it is yielded as in
        /// Unity, so a stored instance yielded again after its time has passed does not wait at
        /// all.
        /// </summary>
        internal override bool waiting { get { return Time.time < until - 0.001f; } }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        internal override bool waiting { get { return !isDone; } }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object current;
        internal int frame;
        internal bool done;
        internal override bool waiting { get { return !done; } }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type t0, Type t1 = null, Type t2 = null) { m_Type0 = t0; m_Type1 = t1; m_Type2 = t2; }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    /// <summary>
    /// The engine's loop. The start (host/) and the tests drive it: Frame runs one frame of 0.02 s
    /// of game time, Run runs whole seconds of it, Reset ends the game that runs.
    /// </summary>
    public static class Engine
    {
        public const float FrameTime = 0.02f;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static bool building;
        static int frameCount;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        public static void Run(float seconds)
        {
            for (int i = Mathf.RoundToInt(seconds / FrameTime); i > 0 && !Application.quitRequested; i--) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            var live = Live<MonoBehaviour>();
            foreach (var b in live)
                if (Alive(b) && !b.started) { b.started = true; Call(b, "Start"); }
            if (Time.deltaTime > 0)
                foreach (var b in live) if (Alive(b)) Call(b, "FixedUpdate");
            foreach (var b in live) if (Alive(b)) Call(b, "Update");
            foreach (var c in coroutines.ToList())
                if (!c.done && c.frame < frameCount && (c.owner.destroyed || !(c.current is YieldInstruction y && y.waiting))) Step(c);
            coroutines.RemoveAll(c => c.done);
            DG.Tweening.DOTween.Step(Time.deltaTime);
            foreach (var a in Live<Animator>()) a.Step(Time.deltaTime);
            Input.Clear();
            SceneManagement.SceneManager.EndOfFrame();
        }

        /// <summary>Destroys every object, kept ones too, and sets time and input back, for a new game.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToList()) Destroy(go);
            coroutines.Clear();
            DG.Tweening.DOTween.KillAll();
            Time.time = 0; Time.timeScale = 1;
            Application.quitRequested = false;
            PlayerPrefs.Reload();
            Input.Clear();
            SceneManagement.SceneManager.pending = null;
        }

        static bool Alive(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        internal static List<T> Live<T>() where T : Behaviour
        {
            return objects.ToList().SelectMany(o => o.components.OfType<T>()).Where(Alive).ToList();
        }

        internal static MethodInfo Method(Type type, string name, int args)
        {
            if (methods.TryGetValue((type, name, args), out var found)) return found;
            MethodInfo m = null;
            for (Type t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[(type, name, args)] = m;
        }

        internal static void Call(MonoBehaviour b, string name)
        {
            MethodInfo m = Method(b.GetType(), name, 0);
            if (m == null) return;
            try { m.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour b) || b.destroyed) return;
            if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
            if (b.enabled && !b.destroyed) Call(b, "OnEnable");
        }

        internal static void Activate(GameObject go)
        {
            foreach (var c in go.components.ToList()) Wake(c);
            foreach (Transform child in go.transform)
                if (child.gameObject.active) Activate(child.gameObject);
        }

        internal static void Destroy(GameObject go)
        {
            if (go.destroyed) return;
            go.destroyed = true;
            foreach (var c in go.components.OfType<MonoBehaviour>()) if (c.awoken) Call(c, "OnDestroy");
            foreach (var c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform) Destroy(child.gameObject);
            go.transform.SetParent(null, false);
            objects.Remove(go);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine, frame = frameCount };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = frameCount;
            try
            {
                if (c.owner.destroyed || !c.routine.MoveNext()) c.done = true;
                else c.current = c.routine.Current;
            }
            catch (Exception e) { c.done = true; Debug.LogException(e); }
        }

        /// <summary>Builds a scene: objects made by the builder wake when it has made all of them.</summary>
        internal static void Build(Action builder)
        {
            var before = new HashSet<GameObject>(objects);
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (var go in objects.ToList())
                if (!before.Contains(go) && go.transform.parent == null && go.activeInHierarchy) Activate(go);
        }

        internal static GameObject Clone(GameObject src, Dictionary<object, object> map)
        {
            // The copy keeps the source's name, while Unity adds "(Clone)" to the name of the
            // object it instantiates.
            var go = new GameObject(src.name) { active = src.active, tag = src.tag };
            var t = (RectTransform)go.transform;
            t.localPosition = src.transform.localPosition;
            t.localScale = src.transform.localScale;
            t.sizeDelta = ((RectTransform)src.transform).sizeDelta;
            map[src] = go;
            map[src.transform] = t;
            foreach (var c in src.components.Where(c => !(c is Transform)))
            {
                // Fields are copied one by one, so a List or other reference that Remap does not
                // replace is shared by original and copy, whereas Unity copies serialized
                // collections.
                var copy = (Component)c.Copy();
                copy.gameObject = go;
                if (copy is MonoBehaviour b) b.awoken = b.started = false;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform)
                Clone(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        internal static void Remap(Component c, Dictionary<object, object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    if (v != null && map.TryGetValue(v, out var mapped)) f.SetValue(c, mapped);
                    else if (v is Object[] array)
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy[i] != null && map.TryGetValue(copy[i], out var m)) copy[i] = (Object)m;
                        f.SetValue(c, copy);
                    }
                }
        }
    }
}
