// Stand-in for the Unity engine: the members the game's scripts and the host call, and Engine,
// which runs the frames, coroutines, invokes and scene loads as Unity would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static List<string> levels = new List<string>();
        public static Action<string> build;
        public static string scene, pending;
        public static bool quit;
        static List<(MonoBehaviour owner, double due, int frame, Action run)> timers = new List<(MonoBehaviour, double, int, Action)>();
        static double clock;
        static int frame;

        public static void Load(string name)
        {
            while (objects.Count > 0)
            {
                Object.Destroy(objects[0]);
            }
            timers.Clear();
            pending = null;
            scene = name;
            if (!levels.Contains(name)) levels.Add(name);
            build(name);
        }

        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            clock += Time.deltaTime;
            // Awake runs on the first frame after an object is created. Unity runs it as soon as
            // an active object is instantiated.
            foreach (var m in Scripts(false).Where(m => !m.awoken))
            {
                m.awoken = true;
                m.Call("Awake");
            }
            foreach (var m in Scripts(true).Where(m => !m.started))
            {
                m.started = true;
                m.Call("Start");
            }
            foreach (var m in Scripts(true))
            {
                m.Call("Update");
            }
            foreach (var t in timers.ToArray())
            {
                if (t.frame < frame && clock >= t.due && timers.Remove(t) && t.owner) t.run();
            }
            if (pending != null) Load(pending);
        }

        static IEnumerable<MonoBehaviour> Scripts(bool enabled)
        {
            return objects.ToArray().SelectMany(o => o.GetComponents<MonoBehaviour>())
                .Where(m => m && m.gameObject.activeInHierarchy && (m.enabled || !enabled));
        }

        internal static void After(MonoBehaviour owner, float seconds, Action run) => timers.Add((owner, clock + seconds, frame, run));

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext()) return;
            var wait = routine.Current as WaitForSeconds;
            After(owner, wait != null ? wait.seconds : 0, () => Step(owner, routine));
        }
    }

    public class Object
    {
        public string name;
        internal bool destroyed;
        public static implicit operator bool(Object o) => o != null && !o.destroyed;
        /// <summary>
        /// Makes a new empty object named "&lt;name&gt;(Clone)" with none of the original's
        /// components or children, unlike Unity, which copies them.
        /// </summary>
        public static Object Instantiate(Object original) => new GameObject(original.name + "(Clone)");

        /// <summary>
        /// Destroys the object at once and throws when given a component. Unity accepts components
        /// and defers destruction to the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var g = (GameObject)obj;
            foreach (var child in g.transform.children.ToArray())
            {
                Destroy(child.gameObject);
            }
            g.transform.SetParent(null);
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            Engine.objects.Remove(g);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);

        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            foreach (var m in GetComponents<MonoBehaviour>())
            {
                m.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
        public void Invoke(string methodName, float time) => Engine.After(this, time, () => Call(methodName));
        public static void print(object message) => Console.WriteLine(message);

        internal void Call(string methodName, object value = null)
        {
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            var routine = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }) as IEnumerator;
            if (routine != null) StartCoroutine(routine);
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field that does not follow the parent, unlike Unity's world position, which
        /// moves with the parent.
        /// </summary>
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent { get; private set; }
        internal List<Transform> children = new List<Transform>();
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            if (parent != null) parent.children.Remove(this);
            parent = p;
            if (p != null) p.children.Add(this);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class SpriteRenderer : Component
    {
        public bool enabled = true;
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class Application
    {
        public static int loadedLevel => Engine.levels.IndexOf(Engine.scene);
        public static void LoadLevel(string name) => Engine.pending = name;
        /// <summary>
        /// The index counts scenes in the order this run first loaded them, not in build-settings
        /// order as in Unity.
        /// </summary>
        public static void LoadLevel(int index) => Engine.pending = Engine.levels[index];
        public static void Quit() => Engine.quit = true;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Values are kept in memory only and vanish when the process ends, whereas Unity saves
        /// them to disk.
        /// </summary>
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}
