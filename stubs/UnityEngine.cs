// Stand-in for the Unity engine (namespace UnityEngine), which can't be had here: only the members
// that the game's scripts and the start (play/) call. It keeps the scene's objects, runs the player
// loop as Unity does (Engine), hit-tests 2D colliders, maps screen points through the orthographic
// main camera, writes a played sound or an opened address as a line and keeps PlayerPrefs in a file.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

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

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Sprite
    {
        public string name;
        public Bounds bounds;
    }

    public class AudioClip
    {
        public string name;
    }

    public enum KeyCode
    {
        None = 0,
        Space = 32
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            // Objects that become active for the first time wake at once, as in Unity.
            if (value && Engine.begun)
            {
                Engine.AwakeTree(this);
            }
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (Engine.begun && activeInHierarchy)
            {
                Engine.Awake(component);
            }
            return component;
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public string tag
        {
            get { return gameObject.tag; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            // The parent's position is simply added: neither the parent's scale nor its rotation
            // applies, unlike Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            // Here the local position is kept, so the world position changes with the new parent.
            // Unity's SetParent(parent) keeps the world position by default.
            parent = newParent;
            newParent?.children.Add(this);
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Transform Find(string name)
        {
            // Only a direct child with exactly this name matches. Unity's Transform.Find also
            // follows paths such as "a/b".
            return children.FirstOrDefault(child => child.gameObject.name == name);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        /// <summary>
        /// The rotation argument is ignored here, unlike Unity, which applies it to the clone.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = Clone(original, null);
            clone.name = original.name + "(Clone)";
            clone.transform.position = position;
            if (clone.activeInHierarchy)
            {
                Engine.AwakeTree(clone);
            }
            return clone;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject clone = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            clone.transform.SetParent(parent);
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                // Each component is a shallow copy, so references to other objects still point at
                // the original's objects. Unity instead remaps references within the copied
                // hierarchy to the clone's own objects.
                Component copy = component.Copy();
                copy.gameObject = clone;
                if (copy is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                clone.components.Add(copy);
            }
            for (int i = 0; i < original.transform.childCount; i++)
            {
                Clone(original.transform.GetChild(i).gameObject, clone.transform);
            }
            return clone;
        }
    }

    public class Camera : Component
    {
        public float orthographicSize = 5f;

        /// <summary>The active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
            }
        }

        float HalfWidth
        {
            get { return orthographicSize * Screen.width / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (point.x / Screen.width * 2f - 1f) * HalfWidth,
                c.y + (point.y / Screen.height * 2f - 1f) * orthographicSize, c.z + point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 c = transform.position;
            return new Vector3(((point.x - c.x) / HalfWidth + 1f) / 2f * Screen.width,
                ((point.y - c.y) / orthographicSize + 1f) / 2f * Screen.height, point.z - c.z);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider2D : Component
    {
    }

    /// <summary>A box of size world units centred on its object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip)
        {
            Console.WriteLine("sound: " + clip.name);
        }
    }

    public static class Physics2D
    {
        /// <summary>The collider of an active object under the point, or null.</summary>
        public static Collider2D OverlapPoint(Vector2 point)
        {
            foreach (GameObject obj in Engine.objects.Where(o => o.activeInHierarchy))
            {
                foreach (BoxCollider2D box in obj.components.OfType<BoxCollider2D>())
                {
                    Vector3 p = obj.transform.position;
                    // Only BoxCollider2D is tested, and the object's scale is ignored. Unity
                    // scales the box with its transform.
                    if (Math.Abs(point.x - p.x) <= box.size.x / 2f && Math.Abs(point.y - p.y) <= box.size.y / 2f)
                    {
                        return box;
                    }
                }
            }
            return null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain fields that the host sets. In Unity they are read-only and report the
        /// real screen.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    /// <summary>The input that the host gives for one frame (Engine.Step).</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static bool mouseDown;
        internal static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && keyDown == key;
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only the left button (0) is ever down here. Unity also reports buttons 1 and 2.
            return button == 0 && mouseDown;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>An int from min up to max, max excluded.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            Console.WriteLine("open: " + url);
        }
    }

    /// <summary>Kept in a plain file of key=value lines; path can point it elsewhere.</summary>
    public static class PlayerPrefs
    {
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "PlayerPrefs.txt";
        internal static Dictionary<string, int> prefs;
        static string loadedPath;

        static Dictionary<string, int> Prefs()
        {
            if (prefs == null || loadedPath != path)
            {
                loadedPath = path;
                prefs = File.Exists(path)
                    ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                    : new Dictionary<string, int>();
            }
            return prefs;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return Prefs().TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            // Values set here reach the file only through Save. Unity also writes PlayerPrefs when
            // the application quits.
            Prefs()[key] = value;
        }

        public static void Save()
        {
            File.WriteAllLines(path, Prefs().Select(p => p.Key + "=" + p.Value));
        }
    }

    /// <summary>
    /// The host's side of the engine: the scene's objects and the player loop. Begin wakes every
    /// active component; each Step is one frame: the tap fires the UI button under it, then Start
    /// on each active behaviour before its first Update, Update on active objects, and coroutines
    /// resumed after Update on game time.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Each frame advances game time by a fixed 1/64 s, unlike Unity's measured frame time, so
        /// one second is exactly 64 Steps.
        /// </summary>
        public const float deltaTime = 1f / 64f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static bool begun;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float resumeAt)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

        /// <summary>Empties the scene and starts game time, input and PlayerPrefs afresh, as a new run.</summary>
        public static void Reset()
        {
            objects.Clear();
            coroutines.Clear();
            begun = false;
            Time.time = 0f;
            Input.mousePosition = default;
            PlayerPrefs.prefs = null;
        }

        public static void Begin()
        {
            begun = true;
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
            {
                AwakeTree(root);
            }
        }

        public static void Step(Vector3? tap = null, KeyCode key = KeyCode.None)
        {
            Time.time += deltaTime;
            Input.mouseDown = tap != null;
            Input.mousePosition = tap ?? Input.mousePosition;
            Input.keyDown = key;
            if (tap != null)
            {
                Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(tap.Value))?.GetComponent<UI.Button>()?.onClick.Invoke();
            }

            List<MonoBehaviour> behaviours = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (behaviour.gameObject.activeInHierarchy)
                {
                    Call(behaviour, "Update");
                }
            }

            foreach (var coroutine in coroutines.ToList())
            {
                // A coroutine ends with its object's deactivation, as in Unity.
                bool active = coroutine.owner.gameObject.activeInHierarchy;
                if (!active || Time.time >= coroutine.resumeAt)
                {
                    coroutines.Remove(coroutine);
                    if (active)
                    {
                        Resume(coroutine.owner, coroutine.routine);
                    }
                }
            }

            Input.mouseDown = false;
            Input.keyDown = KeyCode.None;
        }

        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end)
            {
                Step();
            }
        }

        /// <summary>Runs the coroutine to its next yield, as StartCoroutine does at once.</summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                // Any yield other than WaitForSeconds, a nested coroutine or IEnumerator included,
                // resumes on the next frame. Unity would wait for a nested routine to finish.
                float wait = (routine.Current as WaitForSeconds)?.seconds ?? 0f;
                coroutines.Add((owner, routine, Time.time + wait));
            }
        }

        internal static void AwakeTree(GameObject obj)
        {
            if (!obj.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in obj.components.ToList())
            {
                Awake(component);
            }
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                AwakeTree(obj.transform.GetChild(i).gameObject);
            }
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour behaviour && !behaviour.awoken)
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        static void Call(MonoBehaviour behaviour, string method)
        {
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(behaviour, null);
        }
    }
}
