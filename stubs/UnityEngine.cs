// Stand-in for the Unity engine: not Unity itself, only the members that the game's scripts and the
// host (example/) call, with a plain frame loop that the host runs. Nothing is rendered or heard.
using System;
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

        static bool Alive(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        // as in Unity, a destroyed object compares equal to null
        public static bool operator ==(Object a, Object b)
        {
            return ReferenceEquals(a, b) || (!Alive(a) && !Alive(b));
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return Alive(o);
        }

        public override bool Equals(object o)
        {
            return ReferenceEquals(this, o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static Object Instantiate(Object original)
        {
            // Unlike Unity, only a GameObject can be copied, and only with its own components:
            // children are not copied, and the copy has no parent.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.activeSelf = source.activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                copy.Attach(c.Clone());
            }
            return copy;
        }

        /// <summary>
        /// Takes effect at once, where Unity defers destruction to the end of the frame. Destroying
        /// a component leaves it in its GameObject's list.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                go.components.ForEach(c => c.destroyed = true);
                GameObject.scene.Remove(go);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return GameObject.scene.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> scene = new List<GameObject>();
        internal static List<MonoBehaviour> waking;
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool kept;
        public string tag = "Untagged";
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes; Unity would also call OnEnable or OnDisable.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                // while the host builds a scene, Awake waits until the scene is wired
                if (waking != null)
                {
                    waking.Add(mb);
                }
                else
                {
                    mb.Call("Awake");
                }
            }
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // by name, or by path "A/B/C"; active objects only
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject go in scene)
            {
                Transform t = go.transform;
                int i = path.Length - 1;
                while (i >= 0 && t != null && t.gameObject.name == path[i])
                {
                    t = t.parent;
                    i--;
                }
                if (i < 0 && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field: assigning it keeps localPosition, so the world position moves, whereas
        /// Unity's setter keeps the world position.
        /// </summary>
        public Transform parent;
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        public Vector3 position
        {
            // Sums local positions up the chain and ignores parent scale and rotation, which Unity
            // applies.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public void Translate(float x, float y, float z)
        {
            localPosition += new Vector3(x, y, z);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        List<KeyValuePair<IEnumerator, float>> routines = new List<KeyValuePair<IEnumerator, float>>();

        internal object Call(string method, params object[] args)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m == null ? null : m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        public void StartCoroutine(string methodName)
        {
            Step((IEnumerator)Call(methodName));
        }

        public void Invoke(string methodName, float time)
        {
            Step(Delay(methodName, time));
        }

        IEnumerator Delay(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Call(methodName);
        }

        void Step(IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                // A yield without WaitForSeconds is due at once. A coroutine started in Update
                // therefore resumes in the same frame's Resume pass, where Unity waits for the
                // next frame.
                routines.Add(new KeyValuePair<IEnumerator, float>(routine, Time.time + (wait == null ? 0f : wait.seconds)));
            }
        }

        // resumes the invokes and coroutines that are due
        internal void Resume()
        {
            List<KeyValuePair<IEnumerator, float>> due = routines.Where(r => r.Value <= Time.time).ToList();
            routines.RemoveAll(due.Contains);
            due.ForEach(r => Step(r.Key));
        }
    }

    // a box of size x by y around the object's position
    public class Collider2D : Component
    {
        public Vector3 size = new Vector3(1f, 1f, 0f);

        internal bool Overlaps(Collider2D other)
        {
            Vector3 d = transform.position - other.transform.position;
            // Any two active colliders can trigger here; Unity needs a trigger collider and a
            // Rigidbody2D.
            return Math.Abs(d.x) * 2f < size.x + other.size.x && Math.Abs(d.y) * 2f < size.y + other.size.y;
        }

        internal void Enter(Collider2D other)
        {
            gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(mb => mb.Call("OnTriggerEnter2D", other));
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Animator : Component
    {
        public string state;

        public void Play(string stateName)
        {
            state = stateName;
        }
    }

    // a device: nothing is heard
    public class AudioSource : Component
    {
        public bool isPlaying;

        public void Play()
        {
            // Stays true; in Unity, isPlaying turns false when the clip ends.
            isPlaying = true;
        }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and lost on exit; Unity stores the values on disk.
        /// </summary>
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static bool HasKey(string key)
        {
            return ints.ContainsKey(key);
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public enum KeyCode
    {
        None,
        A,
        K,
        P,
        Q,
        Escape
    }

    public static class Input
    {
        // the key that the host holds for one frame
        public static KeyCode held;

        public static bool GetKey(KeyCode key)
        {
            return key == held;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key == held;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeSinceLevelLoad;
        internal static float time;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public enum RuntimePlatform
    {
        OSXPlayer,
        IPhonePlayer,
        LinuxPlayer
    }

    public static class Application
    {
        // the host's loop ends when this is set
        public static bool quitting;

        public static RuntimePlatform platform
        {
            // Fixed here; Unity reports the platform it is actually running on.
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static void Quit()
        {
            quitting = true;
        }

        // no store app here: the URL is logged
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    // the host's part: runs one frame of game time
    public static class PlayerLoop
    {
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void Run(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour mb in behaviours.Where(b => !b.started))
            {
                mb.started = true;
                mb.Call("Start");
            }
            Array.ForEach(behaviours, b => b.Call("Update"));
            Array.ForEach(Object.FindObjectsOfType<MonoBehaviour>(), b => b.Resume());
            Triggers();
            Array.ForEach(Object.FindObjectsOfType<MonoBehaviour>(), b => b.Call("LateUpdate"));
            Input.held = KeyCode.None;
            SceneManagement.SceneManager.LoadPending();
        }

        // colliders that begin to overlap get OnTriggerEnter2D, on both sides, once a contact
        static void Triggers()
        {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    (Collider2D, Collider2D) pair = (colliders[i], colliders[j]);
                    if (colliders[i].Overlaps(colliders[j]))
                    {
                        touching.Add(pair);
                        if (!contacts.Contains(pair))
                        {
                            colliders[i].Enter(colliders[j]);
                            colliders[j].Enter(colliders[i]);
                        }
                    }
                }
            }
            // a collider deactivated on contact leaves it
            touching.RemoveWhere(pair => !pair.Item1.gameObject.activeInHierarchy || !pair.Item2.gameObject.activeInHierarchy);
            contacts = touching;
        }

        // a fresh start: every object goes, kept ones too
        public static void Reset()
        {
            GameObject.scene.ToList().ForEach(Object.Destroy);
            Application.quitting = false;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // the host registers a builder for each scene
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;

        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            GameObject.scene.Where(g => !Root(g).kept).ToList().ForEach(Object.Destroy);
            Time.timeSinceLevelLoad = 0f;
            GameObject.waking = new List<MonoBehaviour>();
            scenes[pending]();
            pending = null;
            List<MonoBehaviour> waking = GameObject.waking;
            GameObject.waking = null;
            // Awake runs for every behaviour the builder added, active or not; Unity skips scripts
            // on inactive objects.
            waking.ForEach(mb => mb.Call("Awake"));
        }

        static GameObject Root(GameObject go)
        {
            return go.transform.parent == null ? go : Root(go.transform.parent.gameObject);
        }
    }
}
