// Stand-in for the Unity engine (UnityEngine): objects, components, coroutines and frames.
// It is not Unity: a frame runs when Frames.Run is called, which the example does.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        /// <summary>
        /// Destroys at once, children included, unlike Unity, which delays destruction until after
        /// the current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                foreach (var t in gameObject.transform.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.destroyed = true;
                    t.gameObject.components.ForEach(c => c.destroyed = true);
                }
                gameObject.transform.SetParent(null);
            }
            obj.destroyed = true;
        }

        /// <summary>
        /// Accepts only a GameObject and throws on a component, unlike Unity, which also takes a
        /// component.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

        /// <summary>
        /// Includes objects that are inactive, unlike Unity, which by default returns only those on
        /// active GameObjects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() =>
            GameObject.all.Where(g => g).SelectMany(g => g.components).OfType<T>().ToArray();

        public static T FindObjectOfType<T>() => FindObjectsOfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
            {
                Frames.Call(behaviour, "Awake");
                Frames.unstarted.Add(behaviour);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Also returns inactive objects, unlike Unity, which finds only active GameObjects.
        /// </summary>
        public static GameObject Find(string name) => all.FirstOrDefault(g => g && g.name == name);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>The object's own components first, then its children's, depth first.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeSelf)
                return;
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t)
                Collect(child, includeInactive, found);
        }
    }

    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Transform parent { get; private set; }
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Frames.Start(this, routine);

        public void StopCoroutine(IEnumerator routine) => Frames.routines.RemoveAll(r => r.routine == routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Unity's player loop: each Run is one frame. Start runs once on each new behaviour, then
    /// Update on all, then the coroutines that are due resume, then playing sources advance.
    /// </summary>
    public static class Frames
    {
        internal class Routine
        {
            public Object owner;
            public IEnumerator routine;
            public int frame;
            public double at;
        }

        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        static int count;

        public static void Run(float deltaTime)
        {
            count++;
            Time.deltaTime = deltaTime;
            Time.now += deltaTime;
            foreach (var behaviour in unstarted.ToList())
            {
                unstarted.Remove(behaviour);
                if (behaviour)
                    Call(behaviour, "Start");
            }
            // Calls Update on behaviours of inactive objects too, unlike Unity, which skips them.
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
                Call(behaviour, "Update");
            routines.RemoveAll(r => !r.owner);
            foreach (var r in routines.ToList())
                if (routines.Contains(r) && r.frame < count && Time.now >= r.at - 1e-5)
                    Step(r);
            foreach (var source in Object.FindObjectsOfType<AudioSource>())
                source.Advance(deltaTime);
            Input.held = null;
        }

        /// <summary>Holds the key down during the next frame.</summary>
        public static void Hold(KeyCode key) => Input.held = key;

        /// <summary>Destroys every object that DontDestroyOnLoad did not mark.</summary>
        public static void LoadScene()
        {
            foreach (var g in GameObject.all.ToList())
                if (g && g.transform.parent == null && !g.kept)
                    Object.Destroy(g);
        }

        /// <summary>A new start: no objects, no coroutines, no sounds, time 0.</summary>
        public static void Reset()
        {
            GameObject.all.ForEach(Object.Destroy);
            GameObject.all.Clear();
            routines.Clear();
            unstarted.Clear();
            AudioSource.started.Clear();
            Time.now = 0;
        }

        internal static void Call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, null);

        internal static void Start(Object owner, IEnumerator routine)
        {
            var r = new Routine { owner = owner, routine = routine };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.routine.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = count;
            r.at = Time.now + (r.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }
    }
}
