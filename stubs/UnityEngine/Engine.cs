// Stand-in for the Unity engine: the frame loop that the host drives, time, input, the application
// and PlayerPrefs, with only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// What the host calls in place of Unity's player loop: NewScene, then Frame once per frame.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frameCount;

        /// <summary>
        /// Starts afresh: no objects or coroutines, time at 0 and running, full volume.
        /// </summary>
        public static void NewScene(string name)
        {
            Application.LoadLevel(name);
            Application.quitRequested = false;
            Application.openedURL = null;
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
        }

        /// <summary>
        /// An object made outside the scene, as a prefab is, for Object.Instantiate to copy.
        /// </summary>
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        /// <summary>
        /// One frame of the given length: Awake and OnEnable of new scripts, Start before a script's
        /// first Update, Update on active objects, then the coroutines that are due.
        /// </summary>
        public static void Frame(float length)
        {
            frameCount++;
            Time.deltaTime = length * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += length;
            Input.NextFrame();
            Wake();
            foreach (MonoBehaviour m in Behaviours())
            {
                if (!m.started && Alive(m))
                {
                    Wake();
                    m.started = true;
                    m.Call("Start");
                }
            }
            foreach (MonoBehaviour m in Behaviours())
            {
                if (m.started && Alive(m))
                {
                    m.Call("Update");
                }
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!Alive(c.owner))
                {
                    c.done = true;
                }
                else if (!c.done && c.ready)
                {
                    c.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        static bool Alive(MonoBehaviour m)
        {
            return m.gameObject.activeInHierarchy && m.gameObject.inScene;
        }

        static void Wake()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour m in Behaviours())
                {
                    if (!m.awoken)
                    {
                        m.awoken = again = true;
                        m.Call("Awake");
                        m.Call("OnEnable");
                    }
                }
            }
        }

        /// <summary>
        /// The scripts on active objects, of the whole scene or of one object and its children.
        /// </summary>
        internal static List<MonoBehaviour> Behaviours(GameObject top = null)
        {
            IEnumerable<GameObject> objects = top == null ? Active(roots.ToArray()) : Active(top);
            return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
        }

        static IEnumerable<GameObject> Active(params GameObject[] objects)
        {
            foreach (GameObject go in objects.Where(o => o.activeInHierarchy))
            {
                yield return go;
                foreach (GameObject child in Active(go.transform.children.Select(t => t.gameObject).ToArray()))
                {
                    yield return child;
                }
            }
        }

        internal static GameObject Search(Func<GameObject, bool> match)
        {
            return Active(roots.ToArray()).FirstOrDefault(match);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static float timeScale = 1;
    }

    public enum KeyCode
    {
        P = 112
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>
        /// The host presses a key: it is down in the next frame only.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            pressed.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; }
        public static bool quitRequested { get; internal set; }
        public static string openedURL { get; internal set; }

        public static void Quit()
        {
            quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            openedURL = url;
        }

        /// <summary>
        /// Ends the current scene's objects; the host builds the scene of that name.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Engine.roots.Clear();
            Engine.coroutines.Clear();
            loadedLevelName = name;
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetFloat(string key, float value)
        {
            values[key] = value;
        }

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        public static float value => (float)source.NextDouble();

        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }
    }
}
