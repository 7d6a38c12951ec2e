// Stand-in for the Unity engine's scene and frame loop, not the engine: GameObjects and their
// components, the MonoBehaviour messages, Invoke and coroutines, run one frame at a time by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Removes the object and its children at the end of the frame.</summary>
        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);

        /// <summary>Copies the object with its children and components into the scene.</summary>
        public static GameObject Instantiate(GameObject original) => Copy(original, null);

        static GameObject Copy(GameObject original, Transform parent)
        {
            // Unlike Unity, which appends "(Clone)" to the name of an Instantiate copy, the copy
            // here keeps the original's name.
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localEulerAngles = original.transform.localEulerAngles;
            foreach (Component c in original.components.Skip(1)) c.CopyTo(copy);
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is accepted as a tag, and FindGameObjectsWithTag gives an empty array for an
        /// unknown one, whereas Unity throws for a tag not defined in the project.
        /// </summary>
        public string tag = "Untagged";
        public Transform transform { get; }
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// In this stub SetActive only flips the flag. Unity also sends OnEnable or OnDisable, and
        /// Awake to components added while inactive; none of these happens here.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour && activeInHierarchy) Engine.Send(c, "Awake");
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Only active objects in the scene are found.</summary>
        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();

        /// <summary>Calls the method of that name, private ones included, on each MonoBehaviour here.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>()) Engine.Send(b, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponents<T>() => gameObject.GetComponents<T>();

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++) found = transform.GetChild(i).GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            T found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>();
        }

        internal void CopyTo(GameObject copy)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = copy;
            copy.components.Add(c);
            if (c is MonoBehaviour b)
            {
                b.started = false;
                Engine.Send(b, "Awake");
            }
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Calls the method after the delay, counted in scaled time.</summary>
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.clock + time));

        public void StartCoroutine(string methodName) => Engine.Step(new Engine.Routine { owner = this, body = (IEnumerator)Engine.Send(this, methodName) });

        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForFixedUpdate { }

    /// <summary>The host's side: loads an empty scene and runs it one frame at a time.</summary>
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double since; public int frame; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static double clock;
        static int frame;

        /// <summary>Empties the scene and names the file that PlayerPrefs keeps its ints in.</summary>
        public static void LoadScene(string prefsFile)
        {
            objects.Clear();
            doomed.Clear();
            invokes.Clear();
            routines.Clear();
            clock = 0;
            Time.timeScale = 1;
            Input.mouseHeld = false;
            Input.EndFrame();
            Application.hasQuit = false;
            PlayerPrefs.Load(prefsFile);
        }

        /// <summary>
        /// One frame of 1/60 s times Time.timeScale: Start where it has not run, Update, due
        /// Invokes, coroutines, then the objects destroyed in the frame go.
        /// </summary>
        public static void RunFrame()
        {
            frame++;
            // Every frame lasts 1/60 s of scaled time, and only Start and Update are called.
            // Unity's frames vary in length, and it also runs FixedUpdate and LateUpdate.
            Time.deltaTime = Time.timeScale / 60;
            clock += Time.deltaTime;
            Input.BeginFrame();
            for (bool more = true; more;)
            {
                more = false;
                foreach (MonoBehaviour b in Live().Where(b => !b.started))
                {
                    b.started = more = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Live()) if (b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (var call in invokes.Where(i => i.due <= clock).OrderBy(i => i.due).ToList())
            {
                if (invokes.Remove(call)) Send(call.owner, call.method);
            }
            // Coroutines keep stepping after their owner's GameObject is set inactive, whereas
            // Unity stops them then.
            foreach (Routine r in routines.ToList()) if (Ready(r) && routines.Remove(r)) Step(r);
            foreach (GameObject go in doomed.ToList())
            {
                go.transform.SetParent(null);
                Remove(go);
            }
            doomed.Clear();
            Input.EndFrame();
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void Remove(GameObject go)
        {
            // No OnDestroy is sent when an object is removed, unlike in Unity.
            objects.Remove(go);
            invokes.RemoveAll(i => i.owner.gameObject == go);
            routines.RemoveAll(r => r.owner.gameObject == go);
            foreach (Transform child in go.transform.children) Remove(child.gameObject);
        }

        static bool Ready(Routine r)
        {
            if (r.frame == frame) return false;
            switch (r.body.Current)
            {
                case WaitForSeconds wait: return clock - r.since >= wait.seconds;
                case WaitForFixedUpdate _: return Time.timeScale > 0;
                default: return true;
            }
        }

        internal static void Step(Routine r)
        {
            if (!r.body.MoveNext()) return;
            r.since = clock;
            r.frame = frame;
            routines.Add(r);
        }

        internal static object Send(object target, string methodName, params object[] args)
        {
            MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
