// Stand-in for the Unity engine (UnityEngine): Time, Debug, Screen, PlayerPrefs, Application, rendering, audio, Animator, Camera, NavMeshAgent.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD;
        static float scale = 1;
        public static float deltaTime { get; private set; } = 0.02f;
        public static float unscaledDeltaTime { get; private set; } = 0.02f;
        public static float timeScale { get => scale; set => scale = Mathf.Clamp(value, 0, 100); }
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * scale;
            timeD += deltaTime;
        }
        internal static void Reset()
        {
            timeD = 0;
            scale = 1;
            deltaTime = unscaledDeltaTime = 0.02f;
        }
    }

    public static class Debug
    {
        static void Write(string kind, object message)
        {
            string s = kind + (message == null ? "Null" : message.ToString());
            if (Host.log.Count < 10000) Host.log.Add(s);
            Console.WriteLine(s);
        }
        public static void Log(object message) => Write("", message);
        public static void LogError(object message) { Write("Error: ", message); if (Host.errors.Count < 1000) Host.errors.Add("" + message); }
    }

    public static class Screen
    {
        /// <summary>
        /// Unity's Screen.width and Screen.height are read-only. These setters are extra and let
        /// the host choose the size that Camera.aspect and ScreenPointToRay use.
        /// </summary>
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
    }

    /// <summary>Kept in memory (cleared by Host.Reset); with a file named by the host, read from it at the first
    /// use and written to it at each change, so the keys outlive the program as in the engine.</summary>
    public static class PlayerPrefs
    {
        public static string file;
        static Dictionary<string, object> keys;
        static Dictionary<string, object> Keys => keys ??= Read();
        public static int GetInt(string key, int defaultValue = 0) => Keys.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Keys.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Keys.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static bool HasKey(string key) => Keys.ContainsKey(key);
        public static void DeleteKey(string key) { Keys.Remove(key); Write(); }
        public static void DeleteAll() { Keys.Clear(); Write(); }
        static void Set(string key, object value) { Keys[key] = value; Write(); }

        /// <summary>The file's lines are "kind key value", tab-separated: kind i int, f float, s string.</summary>
        static Dictionary<string, object> Read()
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            if (file == null || !File.Exists(file)) return d;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] p = line.Split('\t', 3);
                d[p[1]] = p[0] == "i" ? (object)int.Parse(p[2], CultureInfo.InvariantCulture) : p[0] == "f" ? (object)float.Parse(p[2], CultureInfo.InvariantCulture) : p[2];
            }
            return d;
        }

        static void Write()
        {
            if (file == null) return;
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> k in keys)
                lines.Add((k.Value is int ? "i" : k.Value is float ? "f" : "s") + "\t" + k.Key + "\t" + Convert.ToString(k.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(file, lines);
        }
    }

    public static class Application
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int pending = -1;
        static bool loading;
        public static int loadedLevel { get; private set; }

        /// <summary>Host: registers a scene; its index is the order of registration.</summary>
        public static void AddScene(string name, Action build) => scenes.Add((name, build));
        public static void LoadLevel(string name)
        {
            int i = scenes.FindIndex(s => s.name == name);
            if (i < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
            else LoadLevel(i);
        }
        /// <summary>Inside a frame the level loads at the end of it; outside at once.</summary>
        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= scenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded."); return; }
            pending = index;
            if (!Host.in_frame && !loading) LoadPending();
        }
        internal static void LoadPending()
        {
            while (pending >= 0 && !loading)
            {
                int index = pending;
                pending = -1;
                loading = true;
                try
                {
                    foreach (GameObject g in Host.objects.ToArray())
                        if (ReferenceEquals(g._t._parent, null) && !g._keep && !g._asset) Host.DestroyNow(g, false);
                    loadedLevel = index;
                    scenes[index].build?.Invoke();
                }
                finally { loading = false; }
            }
        }
        internal static void Reset() { pending = -1; loading = false; loadedLevel = 0; }
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// The width and height are ignored and kept nowhere, whereas a Unity Texture2D reports
        /// them through its width and height properties.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Material() { }
        public Material(Material source)
        {
            _name = source._name; color = source.color; mainTexture = source.mainTexture;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material mat;
        [NonSerialized] bool own;
        /// <summary>As in Unity, the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get { if (!own) { mat = mat == null ? new Material() : new Material(mat); own = true; } return mat; }
            set { mat = value; own = true; }
        }
    }
    public class MeshRenderer : Renderer { }

    public class AudioClip : Object
    {
        public AudioClip(string name) { _name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        /// <summary>
        /// Play does nothing here, while Unity's AudioSource.Play starts the clip.
        /// </summary>
        public void Play() { }
        // There is no audio device: a clip played at a point is not heard.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { }
    }

    /// <summary>Keeps parameters only; the host's unit controller reads them.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetFloat(string name, float value) => floats[name] = value;
        /// <summary>Damped: moves toward value by deltaTime / dampTime of the remaining difference.</summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float cur = GetFloat(name);
            floats[name] = dampTime <= 0 ? value : cur + (value - cur) * Mathf.Clamp01(deltaTime / dampTime);
        }
        /// <summary>
        /// A name that was never set gives 0 (or false for GetBool) with no message, where Unity
        /// logs a warning that the parameter does not exist.
        /// </summary>
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The first enabled camera tagged MainCamera, else the first enabled camera.</summary>
        public static Camera main
        {
            // When no enabled camera is tagged MainCamera, this falls back to the first enabled
            // camera, whereas Unity's Camera.main then gives null.
            get
            {
                Camera first = null;
                foreach (Camera c in Host.cameras)
                {
                    if (!c._enabled || c.Gone || !c._go.Live) continue;
                    if (c._go.tag == "MainCamera") return c;
                    if (first == null) first = c;
                }
                return first;
            }
        }

        float TanY => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 local = new Vector3((2 * p.x / Screen.width - 1) * TanY * aspect, (2 * p.y / Screen.height - 1) * TanY, 1);
            Vector3 dir = transform.rotation * local;
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }
    }

    public class NavMeshPath
    {
        public Vector3[] corners = new Vector3[0];
        public void ClearCorners() => corners = new Vector3[0];
    }

    /// <summary>
    /// Straight paths: corners {agent position, destination}. The agent keeps its own position (set by Warp);
    /// with updatePosition it walks its transform toward the destination at speed and follows it.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, angularSpeed = 120, stoppingDistance, radius = 0.5f, height = 2;
        public bool updatePosition = true, updateRotation = true;
        [NonSerialized] Vector3 own;
        [NonSerialized] bool has_own, has_path;
        [NonSerialized] Vector3 dest;
        [NonSerialized] NavMeshPath p = new NavMeshPath();

        Vector3 Pos => updatePosition || !has_own ? transform.position : own;
        public bool SetDestination(Vector3 target)
        {
            if (!has_own) { own = transform.position; has_own = true; }
            dest = target;
            p.corners = new[] { Pos, target };
            has_path = true;
            return true;
        }
        public bool Warp(Vector3 position)
        {
            own = position;
            has_own = true;
            if (updatePosition) transform.position = position;
            ResetPath();
            return true;
        }
        public void ResetPath() { has_path = false; p.ClearCorners(); }
        public NavMeshPath path => p;
        public bool hasPath => has_path;
        /// <summary>
        /// A path here is ready as soon as SetDestination returns, while Unity may report
        /// pathPending as true for some frames while it computes the path.
        /// </summary>
        public bool pathPending => false;
        public Vector3 pathEndPosition => has_path ? dest : Pos;
        public float remainingDistance => has_path ? Vector3.Distance(Pos, dest) : 0;
        public Vector3 desiredVelocity
        {
            get
            {
                if (!has_path || !_enabled || remainingDistance <= stoppingDistance) return Vector3.zero;
                return (dest - Pos).normalized * speed;
            }
        }

        internal void Step(float dt)
        {
            if (!updatePosition) return;
            Vector3 v = desiredVelocity;
            if (v == Vector3.zero) return;
            float left = remainingDistance - stoppingDistance;
            transform.position += v.normalized * Math.Min(speed * dt, left);
            own = transform.position;
            has_own = true;
            Vector3 flat = new Vector3(v.x, 0, v.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f)
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * dt);
        }
    }
}
