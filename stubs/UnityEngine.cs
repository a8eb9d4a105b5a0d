// Stand-in for the Unity engine core (namespace UnityEngine), which cannot run here. It holds only
// what the game's scripts and the example call, plus Engine: the host's side, which registers the
// scenes, runs frames, presses keys and keeps the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>The host's side of the engine: scenes built in code, frames and key presses.</summary>
    public static class Engine
    {
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        /// <summary>Every message given to Debug.Log, in order.</summary>
        public static readonly List<string> log = new List<string>();
        internal static int level = -1, pendingLevel = -1, frame;
        internal static float time;
        public static string sceneName;
        public static bool quit;

        public static IEnumerable<GameObject> Objects => objects;

        public static void Scene(int index, string name, Action build) => scenes[index] = (name, build);

        /// <summary>Replaces the open scene's objects with those of the scene registered under index.</summary>
        public static void Load(int index)
        {
            foreach (GameObject o in objects.ToArray()) o.Kill();
            routines.Clear();
            level = index;
            sceneName = scenes[index].name;
            scenes[index].build();
        }

        public static void Press(KeyCode key) => pressed.Add(key);

        /// <summary>Runs one frame of the given length: Awake, Start, Update, coroutines, then
        /// what Destroy and LoadLevel asked for.</summary>
        public static void Frame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
            MonoBehaviour[] live = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToArray();
            foreach (MonoBehaviour b in live)
                if (Live(b) && !b.awoken) { b.awoken = true; b.Call("Awake"); }
            foreach (MonoBehaviour b in live)
                if (Live(b) && b.enabled && !b.started)
                {
                    b.started = true;
                    if (b.Call("Start") is IEnumerator routine) b.StartCoroutine(routine);
                }
            foreach (MonoBehaviour b in live)
                if (Live(b) && b.enabled && b.started) b.Call("Update");
            foreach (Routine r in routines.ToArray())
                if (!r.owner) routines.Remove(r);
                else if (r.frame < frame && time + 1e-4f >= r.until) Step(r);
            foreach (Object o in doomed) o.Kill();
            doomed.Clear();
            if (pendingLevel >= 0) { int next = pendingLevel; pendingLevel = -1; Load(next); }
        }

        static bool Live(MonoBehaviour b) => b && b.gameObject.activeInHierarchy;

        internal static void Step(Routine r)
        {
            bool more;
            try { more = r.routine.MoveNext(); }
            catch (Exception e) { Debug.Log(e); more = false; }
            if (!more) { routines.Remove(r); return; }
            r.frame = frame;
            r.until = r.routine.Current is WaitForSeconds wait ? time + wait.seconds : 0;
        }
    }

    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator routine;
        public int frame;
        public float until;
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        /// <summary>A destroyed object reads as false, as in the engine.</summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;

        public static void Destroy(Object o) => Engine.doomed.Add(o);

        /// <summary>
        /// A destroyed component is only marked: it stays in its object's list, and GetComponent
        /// still returns it (reading false). Unity removes the component.
        /// </summary>
        internal virtual void Kill() => destroyed = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component[] GetComponents() => components.ToArray();
        /// <summary>
        /// Only the flag changes, and no OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) => active = value;

        /// <summary>
        /// Matches the whole name only, so a path such as Parent/Child finds nothing here, while
        /// Unity's Find follows the path.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        internal override void Kill()
        {
            destroyed = true;
            foreach (Component c in components) c.destroyed = true;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Transform _parent;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => _parent;
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>Runs the routine at once up to its first yield; the frames resume it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Routine r = new Routine { owner = this, routine = routine };
            Engine.routines.Add(r);
            Engine.Step(r);
            return new Coroutine();
        }

        /// <summary>Calls the script's own message method, as the engine does; an exception is logged.</summary>
        internal object Call(string method)
        {
            MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try { return m?.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); return null; }
        }
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Downloads at once from an http URL or a local file; a coroutine that yields it resumes next frame.</summary>
    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        public readonly string text, error;
        public readonly Texture texture;

        public WWW(string url)
        {
            try
            {
                bool web = url.StartsWith("http");
                byte[] data = web ? http.GetByteArrayAsync(url).Result : File.ReadAllBytes(url.Contains("://") ? new Uri(url).LocalPath : url);
                text = Encoding.UTF8.GetString(data);
                texture = new Texture { name = Path.GetFileName(url) };
            }
            catch (Exception e) { error = e.GetBaseException().Message; }
        }
    }

    public class Texture : Object { }
    public class Material : Object { }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color clear => new Color(0, 0, 0, 0);
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Saved values, kept in memory; a key read as the other type, or missing, reads 0.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        public static IReadOnlyDictionary<string, object> All => values;
        public static int GetInt(string key) => values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => values.TryGetValue(key, out object v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public static class Application
    {
        public static int loadedLevel => Engine.level;
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
        public static void Quit() { Debug.Log("Application.Quit"); Engine.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.log.Add(message?.ToString());
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public bool isLoaded;
    }

    public static class SceneManager
    {
        public static Scene GetSceneByName(string name) => new Scene { isLoaded = Engine.sceneName == name };
    }
}
