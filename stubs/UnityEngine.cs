// Stand-in for the Unity engine's core (namespace UnityEngine): objects, components, behaviours,
// the services the scripts call, and the frame loop that the engine runs. Only what src/, the
// example and the tests use; what a player would see or hear is printed as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

[assembly: InternalsVisibleTo("Example")]
[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Gone => destroyed;

        public static void Destroy(Object obj) => obj.destroyed = true;

        public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

        // As in the engine, a destroyed object counts as null.
        public static bool operator ==(Object a, Object b) =>
            a is null || a.Gone ? b is null || b.Gone : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => base.Equals(other);

        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept;
        bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        internal override bool Gone => destroyed || transform.parent is not null && transform.parent.gameObject.Gone;
        internal bool Kept => transform.parent is null ? kept : transform.parent.gameObject.Kept;
        internal bool Shown => !Gone && activeInHierarchy;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => active = value;

        public static GameObject Find(string name) => all.FirstOrDefault(g => g.name == name && g.Shown);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        internal override bool Gone => destroyed || gameObject.Gone;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform = value; value.children.Add(this); }
        }

        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Engine.now + time));

        /// <summary>Runs the routine to its first yield at once; the frame loop resumes it.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Engine.coroutines.Add((this, routine));
        }

        /// <summary>Calls a message by name, whatever its access, as the engine does.</summary>
        internal void Send(string message, params object[] args)
        {
            var method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    /// <summary>The engine's player loop: one call is one frame.</summary>
    internal static class Engine
    {
        internal const float step = 0.02f;
        internal static double now;
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static readonly List<string> labels = new List<string>();

        static IEnumerable<GameObject> Shown => GameObject.all.Where(g => g.Shown).ToList();

        static void Each(Func<MonoBehaviour, bool> which, Action<MonoBehaviour> act)
        {
            foreach (var behaviour in Shown.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(which).ToList())
                if (!behaviour.Gone && behaviour.gameObject.activeInHierarchy)
                    act(behaviour);
        }

        internal static void Frame()
        {
            SceneManager.LoadPending();
            Time.deltaTime = step * Time.timeScale;
            Each(b => !b.awoken, b => { b.awoken = true; b.Send("Awake"); });
            Each(b => b.awoken && !b.started, b => { b.started = true; b.Send("Start"); });
            Each(b => b.started, b => b.Send("Update"));
            for (int i; (i = invokes.FindIndex(x => x.due <= now + 1e-6)) >= 0;)
            {
                var (owner, method, _) = invokes[i];
                invokes.RemoveAt(i);
                if (!owner.Gone)
                    owner.Send(method);
            }
            foreach (var c in coroutines.ToList())
                if (c.owner.Gone || !c.routine.MoveNext())
                    coroutines.Remove(c);
            foreach (var agent in Shown.Select(g => g.GetComponent<AI.NavMeshAgent>()).Where(a => a is not null))
                agent.Move(Time.deltaTime);
            labels.Clear();
            Each(b => b.started, b => b.Send("OnGUI"));
            Input.keys.Clear();
            Input.mouseUp = false;
            now += step * Time.timeScale;
        }

        /// <summary>A scene load: every object not kept goes, with its Invokes and coroutines.</summary>
        internal static void Unload(bool all = false)
        {
            foreach (var g in GameObject.all)
                g.destroyed |= all || !g.Kept;
            GameObject.all.RemoveAll(g => g.Gone);
            invokes.RemoveAll(i => i.owner.Gone);
            coroutines.RemoveAll(c => c.owner.Gone);
        }

        /// <summary>For a new start in the same process: no objects, time at zero.</summary>
        internal static void Reset()
        {
            Unload(true);
            now = 0;
            Time.timeScale = 1;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static float Distance(Vector3 a, Vector3 b) =>
            MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public struct Ray
    {
        public Vector3 origin;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class Collider : Component { }

    public class Camera : Component
    {
        public static Camera main =>
            GameObject.all.FirstOrDefault(g => g.tag == "MainCamera" && g.Shown)?.GetComponent<Camera>();

        /// <summary>A screen point is the world's x and y; the ray looks along +z.</summary>
        public Ray ScreenPointToRay(Vector3 position) =>
            new Ray { origin = new Vector3(position.x, position.y, transform.position.z) };
    }

    public static class Physics
    {
        /// <summary>Hits the nearest active collider within half a unit of the ray, in a layer the mask allows.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            var hit = GameObject.all
                .Where(g => g.Shown && g.GetComponent<Collider>() is not null && (layerMask & 1 << g.layer) != 0)
                .Select(g => g.transform)
                .Where(t => MathF.Sqrt(MathF.Pow(t.position.x - ray.origin.x, 2) + MathF.Pow(t.position.y - ray.origin.y, 2)) <= 0.5f)
                .Where(t => t.position.z >= ray.origin.z && t.position.z - ray.origin.z <= maxDistance)
                .OrderBy(t => t.position.z)
                .FirstOrDefault();
            hitInfo = new RaycastHit { transform = hit };
            return hit is not null;
        }
    }

    public class Animator : Component
    {
        internal readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();
        public float speed = 1;

        public void SetBool(string name, bool value) => flags[name] = value;

        public bool GetBool(string name) => flags.TryGetValue(name, out var value) && value;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; internal set; }

        public void Play()
        {
            isPlaying = true;
            Console.WriteLine("music: plays " + clip.name);
        }

        public void Stop()
        {
            if (isPlaying)
                Console.WriteLine("music: stops");
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    /// <summary>Kept in a file between runs, as the engine keeps them.</summary>
    public static class PlayerPrefs
    {
        static string path;
        static SortedDictionary<string, int> prefs;

        internal static SortedDictionary<string, int> All
        {
            get
            {
                if (prefs == null)
                    Use(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game", "PlayerPrefs.txt"));
                return prefs;
            }
        }

        internal static void Use(string file)
        {
            path = file;
            prefs = new SortedDictionary<string, int>(File.Exists(file)
                ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
                : new Dictionary<string, int>());
        }

        public static int GetInt(string key) => All.TryGetValue(key, out var value) ? value : 0;

        public static bool HasKey(string key) => All.ContainsKey(key);

        public static void SetInt(string key, int value)
        {
            All[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public enum KeyCode { Escape, P }

    /// <summary>Set by the host for one frame.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static bool mouseUp;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static bool GetKeyUp(KeyCode key) => keys.Contains(key);

        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Application
    {
        public static event Action quitting;

        public static void OpenURL(string url) => Console.WriteLine("url: " + url);

        public static void Quit()
        {
            Console.WriteLine("quit");
            quitting?.Invoke();
        }

        // No renderer here: the capture is printed, not written.
        public static void CaptureScreenshot(string filename, int superSize) => Console.WriteLine($"screenshot: {filename} x{superSize}");
    }

    // Where and in what colour a label is drawn does not matter here: nothing is rendered.
    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public struct Color
    {
        public Color(float r, float g, float b, float a) { }
    }

    public enum TextAnchor { UpperCenter }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static void Label(Rect position, string text, GUIStyle style) => Engine.labels.Add(text);
    }

    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip) { }
    }
}
