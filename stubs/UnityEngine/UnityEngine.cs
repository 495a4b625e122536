// Stand-in for the Unity engine: only what the game's scripts call, behaving as Unity does where the game relies on it,
// and the host's frame loop (Host), which is the stand-in's own and no Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661
    public class Object
    {
        public string name;
        internal bool destroyed;

        // as in Unity, a destroyed object equals null
        public static bool operator ==(Object a, Object b) => a is null || b is null ? (a is null || a.destroyed) && (b is null || b.destroyed) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        /// <summary>
        /// Searches every object, active or not, while Unity's FindObjectOfType skips inactive
        /// ones.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object => Host.objects.Select(gameObject => gameObject.GetComponent<T>()).FirstOrDefault(component => component != null);

        /// <summary>
        /// Destroys at once, where Unity waits for the end of the frame. A component passed in
        /// fails the cast here, where Unity would remove just that component.
        /// </summary>
        public static void Destroy(Object obj) => Host.Destroy((GameObject)obj);
        public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            Host.objects.Add(this);
            // Every object gets a RectTransform here, while Unity gives a plain Transform to
            // objects made with new GameObject.
            transform = AddComponent<RectTransform>();
        }

        /// <summary>
        /// Only sets the flag: unlike Unity, no OnEnable or OnDisable runs, and the object's
        /// coroutines keep going.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Host.Added(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // active objects only
        public static GameObject Find(string name) => Host.objects.Find(gameObject => gameObject.name == name && gameObject.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>(bool includeInactive) => Tree(transform, includeInactive).SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

        private static IEnumerable<Transform> Tree(Transform transform, bool includeInactive)
        {
            if (!includeInactive && !transform.gameObject.activeSelf) return [];
            return transform.children.SelectMany(child => Tree(child, includeInactive)).Prepend(transform);
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Transform parent { get; private set; }

        public void SetParent(Transform parent)
        {
            // localPosition stays as it was, while Unity's one-argument SetParent keeps the world
            // position and recomputes the local one.
            if (this.parent != null) this.parent.children.Remove(this);
            this.parent = parent;
            if (parent != null) parent.children.Add(this);
        }

        // a child, active or not
        public Transform Find(string name) => children.Find(child => child.gameObject.name == name);
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Component
    {
        // calls the method of that name and runs its IEnumerator at once up to its first yield; no such method throws
        public void StartCoroutine(string methodName, object value)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) throw new MissingMethodException(GetType().Name, methodName);
            Host.StartCoroutine(this, (IEnumerator)method.Invoke(this, new object[] { value }));
        }

        public void StopAllCoroutines() => Host.coroutines.RemoveAll(coroutine => coroutine.owner == this);
    }

    public struct Vector3(float x, float y)
    {
        public float x = x, y = y, z = 0;
    }

    public class WaitForSecondsRealtime(float time)
    {
        public float waitTime = time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        public static string persistentDataPath = Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "CardGame")).FullName;
    }

    // the host's loop: the scenes it registered, the objects, their lifecycle and coroutines, one frame at a time
    public static class Host
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;
            public double resumeAt;
        }

        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static string sceneToLoad;
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly List<MonoBehaviour> toAwake = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        private static readonly Stopwatch clock = Stopwatch.StartNew();
        private static bool loading;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        // one frame: a scene asked for is loaded, new components start, coroutines move on
        public static void Frame()
        {
            if (sceneToLoad != null) LoadScene();
            while (toStart.Count > 0)
            {
                MonoBehaviour behaviour = toStart[0];
                toStart.RemoveAt(0);
                Call(behaviour, "Start");
            }
            foreach (Coroutine coroutine in coroutines.ToArray())
                if (coroutines.Contains(coroutine) && clock.Elapsed.TotalSeconds >= coroutine.resumeAt) Step(coroutine);
            Thread.Sleep(10);
        }

        public static void Run(double seconds)
        {
            double end = clock.Elapsed.TotalSeconds + seconds;
            do Frame(); while (clock.Elapsed.TotalSeconds < end);
        }

        // OnApplicationQuit, a moment of frames so that a request started at quit is sent, then every object goes
        public static void Quit()
        {
            foreach (GameObject gameObject in objects.ToArray())
                foreach (Component component in gameObject.components)
                    if (component is MonoBehaviour behaviour) Call(behaviour, "OnApplicationQuit");
            Run(0.5);
            sceneToLoad = null;
            foreach (GameObject gameObject in objects.ToArray()) Destroy(gameObject);
        }

        internal static void Added(Component component)
        {
            if (!(component is MonoBehaviour behaviour)) return;
            toStart.Add(behaviour);
            if (loading) toAwake.Add(behaviour);
            else Call(behaviour, "Awake");
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
        }

        internal static void Destroy(GameObject gameObject)
        {
            if (gameObject.destroyed) return;
            foreach (Transform child in gameObject.transform.children.ToArray()) Destroy(child.gameObject);
            gameObject.transform.SetParent(null);
            foreach (Component component in gameObject.components)
            {
                if (component is MonoBehaviour behaviour) Call(behaviour, "OnDestroy");
                component.destroyed = true;
            }
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            coroutines.RemoveAll(coroutine => coroutine.owner.gameObject == gameObject);
        }

        // an exception ends only that coroutine
        private static void Step(Coroutine coroutine)
        {
            try
            {
                if (coroutine.routine.MoveNext())
                {
                    // Any other yielded value, a nested IEnumerator or WaitForSeconds included,
                    // resumes at the next frame, where Unity would wait on it.
                    WaitForSecondsRealtime wait = coroutine.routine.Current as WaitForSecondsRealtime;
                    coroutine.resumeAt = wait == null ? 0 : clock.Elapsed.TotalSeconds + wait.waitTime;
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e);
            }
            coroutines.Remove(coroutine);
        }

        // destroys what DontDestroyOnLoad doesn't keep, builds the scene, then wakes its components
        private static void LoadScene()
        {
            string scene = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject gameObject in objects.ToArray())
                if (!gameObject.kept) Destroy(gameObject);
            loading = true;
            scenes[scene]();
            loading = false;
            foreach (MonoBehaviour behaviour in toAwake) Call(behaviour, "Awake");
            toAwake.Clear();
        }

        private static void Call(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null && !behaviour.destroyed) method.Invoke(behaviour, null);
        }
    }
}
