// Stand-in for Unity's player loop and its services: Time, PlayerPrefs (in memory), Resources,
// Application, SceneManager. Engine is the host's handle: it activates a built scene and runs one
// frame a call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, float due)> doomed = new List<(Object, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        /// <summary>Every root is active before the first Awake, as when Unity loads a scene.</summary>
        public static void Activate(IEnumerable<GameObject> roots)
        {
            foreach (var root in roots)
                root.activeSelf = true;
            foreach (var root in roots)
                Awaken(root);
        }

        internal static void Awaken(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (var c in go.components.ToArray())
                c.Activated();
            foreach (var child in go.transform.children.ToArray())
                Awaken(child.gameObject);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        /// <summary>
        /// Start, FixedUpdate, Update, due coroutines, LateUpdate, then the destroys that are due.
        /// A frame lasts one fixed step.
        /// </summary>
        public static void Frame()
        {
            Time.time += Time.fixedDeltaTime * Time.timeScale;
            foreach (var b in Live().Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            Time.deltaTime = Time.fixedDeltaTime;
            Run("FixedUpdate");
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            Run("Update");
            foreach (var r in routines.Where(r => r.due <= Time.time).ToArray())
            {
                routines.Remove(r);
                if (r.owner && r.owner.gameObject.activeInHierarchy)
                    Resume(r.owner, r.routine);
            }
            Run("LateUpdate");
            foreach (var d in doomed.Where(d => d.due <= Time.time).ToArray())
            {
                doomed.Remove(d);
                if (d.target)
                    d.target.DestroyNow();
            }
        }

        static MonoBehaviour[] Live() => Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToArray();

        static void Run(string message)
        {
            foreach (var b in Live())
                if (b && b.enabled && b.started && b.gameObject.activeInHierarchy)
                    b.Call(message);
        }

        /// <summary>Unloads every root but those kept with DontDestroyOnLoad, or all of them.</summary>
        public static void Unload(bool all)
        {
            foreach (var root in objects.Where(g => g.transform.parent == null && (all || !g.kept)).ToArray())
                root.DestroyNow();
        }
    }

    public static class Time
    {
        public static float deltaTime, time, fixedDeltaTime = 0.02f, timeScale = 1;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static float GetFloat(string key, float defaultValue = 0) => prefs.TryGetValue(key, out var v) ? (float)v : defaultValue;
        public static void SetFloat(string key, float value) => prefs[key] = value;
        public static void DeleteAll() => prefs.Clear();
    }

    /// <summary>Holds what a Resources folder would: the host registers each asset by its path.</summary>
    public static class Resources
    {
        public static readonly Dictionary<string, Object> Assets = new Dictionary<string, Object>();
        public static Object Load(string path) => Assets.TryGetValue(path, out var asset) ? asset : null;
    }

    public class AsyncOperation { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Raised with the scene's name once the old scene is unloaded; the host builds it.</summary>
        public static event Action<string> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            Engine.Unload(false);
            sceneLoaded?.Invoke(sceneName);
        }
    }
}
