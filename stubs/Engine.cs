// Stand-in for the Unity engine (Unity can't be had here and is not rebuilt): the objects, components
// and frame loop that the scripts in src/ use, with only the members they call. The host (example/)
// gives the build list and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side: the build list, scene loading and the frame loop.</summary>
    public static class Engine
    {
        public static (string name, Action build)[] buildList;
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static int pending = -1;
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly List<Routine> routines = new List<Routine>();

        class Routine { public MonoBehaviour owner; public IEnumerator body; public float wait; }

        /// <summary>Drops the scene's objects and builds scene <paramref name="index"/>.</summary>
        public static void Load(int index)
        {
            objects.Clear();
            routines.Clear();
            pending = -1;
            Application.loadedLevel = index;
            buildList[index].build();
        }

        /// <summary>One frame of 1/60 s: Awake, Start, Update, coroutines, OnGUI, then a pending
        /// load. Returns whether a scene was loaded.</summary>
        public static bool Frame()
        {
            // Here deltaTime is a fixed 1/60 s scaled by timeScale, where Unity measures each
            // frame's real time.
            Time.deltaTime = Time.timeScale / 60f;
            GUI.drawn.Clear();
            var all = objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (var b in all)
                if (!b.awoken && b.gameObject.activeInHierarchy)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            foreach (var b in all)
                if (!b.started && Live(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (var b in all) if (b.started && Live(b)) Call(b, "Update");
            foreach (var r in routines.ToList())
                if (r.owner.gameObject.activeInHierarchy && (r.wait -= Time.deltaTime) <= 0) Step(r);
            foreach (var b in all) if (b.started && Live(b)) Call(b, "OnGUI");
            Input.keys.Clear();
            Input.touches.Clear();
            if (pending < 0) return false;
            Load(pending);
            return true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext()) routines.Remove(r);
            else r.wait = (r.body.Current as WaitForSeconds)?.seconds ?? 0;
        }

        static bool Live(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        static void Call(object target, string method) => Invoke(target, target.GetType().GetMethod(method, Flags, Type.EmptyTypes), new object[0]);

        internal static bool Invoke(object target, MethodInfo method, object[] args)
        {
            if (method == null) return false;
            // As in Unity, a script's exception is logged and the frame goes on.
            try { method.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
            return true;
        }

        internal static bool Receive(object target, string method, object[] args) =>
            Invoke(target, target.GetType().GetMethod(method, Flags, args.Select(a => a.GetType()).ToArray()), args);
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Here only null gives false; in Unity the test is also false for a destroyed object.
        /// </summary>
        public static implicit operator bool(Object o) => (object)o != null;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    /// <summary>A scene object. Its parent only decides whether it is active; positions are world
    /// positions.</summary>
    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this, name = name };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// This only sets the flag; no OnEnable or OnDisable is called, as Unity would call them.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public void SetActiveRecursively(bool state)
        {
            foreach (var g in Engine.objects.Where(g => g.IsUnder(this))) g.activeSelf = state;
        }

        bool IsUnder(GameObject root) => this == root || (transform.parent != null && transform.parent.gameObject.IsUnder(root));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake waits for the next Frame here, where Unity calls it within AddComponent on an
            // active object.
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();

        /// <summary>Calls the method, public or private, on each component of an active object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            var args = value == null ? new object[0] : new[] { value };
            bool received = false;
            foreach (var c in components.ToList()) received |= Engine.Receive(c, methodName, args);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Transform parent;
        public Vector3 forward => rotation * Vector3.forward;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored. Adding a script here adds none of the components it requires, where
        /// Unity's AddComponent would add them.
        /// </summary>
        public RequireComponent(Type type) { }
    }
}
