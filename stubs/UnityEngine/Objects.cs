// Stand-in for the Unity engine: scene objects, components and coroutines, with only the members
// that the game's scripts call. Unity itself is not here; Engine.cs runs the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies a prefab into the scene with its components and child objects. Fields that point
        /// into the copied hierarchy are pointed at the copies, as in Unity.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copies = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, null, copies);
            foreach (Object o in copies.Values)
            {
                for (Type t = o.GetType(); o is Component && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.GetValue(o) is Object value && copies.TryGetValue(value, out Object mapped))
                        {
                            f.SetValue(o, mapped);
                        }
                    }
                }
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var go = new GameObject(original.name, parent == null) { tag = original.tag };
            go.SetActive(original.activeSelf);
            go.transform.position = original.transform.position;
            if (parent != null)
            {
                go.transform.parent = parent;
            }
            copies[original] = go;
            copies[original.transform] = go.transform;
            foreach (Component c in original.components)
            {
                Component copy = c.Copy();
                copy.gameObject = go;
                go.components.Add(copy);
                copies[c] = copy;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, go.transform, copies);
            }
            return go;
        }

        /// <summary>
        /// Takes the object off its parent and out of the scene.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.transform.parent = null;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>
        /// A new object stands in the open scene, as in Unity.
        /// </summary>
        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (inScene)
            {
                Engine.roots.Add(this);
            }
        }

        public bool activeSelf => active;

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal bool inScene => transform.parent == null ? Engine.roots.Contains(this) : transform.parent.gameObject.inScene;

        /// <summary>
        /// Turning an object on runs OnEnable of its awoken scripts and of its children's; scripts
        /// never awoken get Awake and OnEnable at the frame loop's next step.
        /// </summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy && inScene)
            {
                foreach (MonoBehaviour m in Engine.Behaviours(this))
                {
                    if (m.awoken)
                    {
                        m.Call("OnEnable");
                    }
                }
            }
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        /// <summary>
        /// Calls the method of that name on each script of this object that has one.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                (c as MonoBehaviour)?.Call(methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.Search(go => go.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.Search(go => go.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        /// <summary>
        /// This object first, then its active children, depth first.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform.children)
            {
                if (found == null && child.gameObject.activeInHierarchy)
                {
                    found = child.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                Engine.roots.Remove(gameObject);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Rotation is not kept: no script reads it, and nothing is drawn.
        /// </summary>
        public void LookAt(Vector3 worldPosition)
        {
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            coroutine.Step();
            Engine.coroutines.Add(coroutine);
            return coroutine;
        }

        /// <summary>
        /// Calls a script's own method by name, private ones included, as the engine calls Start,
        /// Update and the messages. A script without that method is passed over.
        /// </summary>
        internal void Call(string method, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(this, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// A running coroutine. It waits a frame on null, scaled time on WaitForSeconds and the end of
    /// another coroutine on a Coroutine.
    /// </summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        object wait;
        float until;
        int frame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool ready => wait is Coroutine other ? other.done : wait is WaitForSeconds ? Time.time >= until : Engine.frameCount > frame;

        internal void Step()
        {
            done = !routine.MoveNext();
            wait = routine.Current;
            frame = Engine.frameCount;
            if (wait is WaitForSeconds w)
            {
                until = Time.time + w.seconds;
            }
        }
    }
}
