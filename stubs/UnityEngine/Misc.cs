// Stand-in for the Unity engine (UnityEngine): Time, Debug, Screen, PlayerPrefs, Application, rendering, audio, Animator, Camera, NavMeshAgent.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaled, level_start;
        static float scale = 1;
        public static float time => (float)timeD;
        public static float deltaTime { get; private set; } = 0.02f;
        public static float unscaledDeltaTime { get; private set; } = 0.02f;
        public static float unscaledTime => (float)unscaled;
        public static float realtimeSinceStartup => (float)unscaled;
        public static float timeSinceLevelLoad => (float)(timeD - level_start);
        public static float smoothDeltaTime => deltaTime;
        public static float fixedTime => time;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.333f;
        public static int frameCount { get; private set; }
        public static float timeScale { get => scale; set => scale = Mathf.Clamp(value, 0, 100); }
        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * scale;
            timeD += deltaTime;
            unscaled += dt;
            frameCount++;
        }
        internal static void Reset()
        {
            timeD = unscaled = level_start = 0;
            scale = 1;
            deltaTime = unscaledDeltaTime = 0.02f;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        static void Write(string kind, object message)
        {
            string s = kind + (message == null ? "Null" : message.ToString());
            if (Host.log.Count < 10000) Host.log.Add(s);
            if (Host.echo) Console.WriteLine(s);
        }
        public static void Log(object message) => Write("", message);
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogError(object message) { Write("Error: ", message); if (Host.errors.Count < 1000) Host.errors.Add("" + message); }
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception e) => Host.Error(e, null, "LogException");
        // Lines are drawn only in the editor's scene view; a build draws nothing.
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0) { }
        public static void Break() { }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1280;
        public static int height { get; set; } = 720;
        public static float dpi { get; set; } = 96;
        public static bool fullScreen { get; set; }
        public static bool showCursor { get; set; } = true;
        public static bool lockCursor { get; set; }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    /// <summary>Kept in memory for the process (cleared by Host.Reset).</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> keys = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => keys.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => keys.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => keys.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => keys[key] = value;
        public static void SetFloat(string key, float value) => keys[key] = value;
        public static void SetString(string key, string value) => keys[key] = value ?? "";
        public static bool HasKey(string key) => keys.ContainsKey(key);
        public static void DeleteKey(string key) => keys.Remove(key);
        public static void DeleteAll() => keys.Clear();
        public static void Save() { }
    }

    public static class Application
    {
        static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        static int pending = -1;
        static bool loading;
        public static int loadedLevel { get; private set; }
        public static string loadedLevelName { get; private set; } = "";
        public static int levelCount => scenes.Count;
        public static bool isLoadingLevel => loading;
        public static bool isPlaying => true;
        public static bool isEditor => false;
        public static bool quit_requested;
        public static int targetFrameRate = -1;
        public static bool runInBackground;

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
                    loadedLevelName = scenes[index].name;
                    Time.level_start = Time.timeD;
                    scenes[index].build?.Invoke();
                    foreach (MonoBehaviour m in Host.monos.ToArray()) if (m._on && !m.Gone) Host.Send(m, "OnLevelWasLoaded", index, true);
                }
                finally { loading = false; }
            }
        }
        internal static void Reset() { pending = -1; loading = false; loadedLevel = 0; loadedLevelName = ""; quit_requested = false; }
        public static void Quit() => quit_requested = true;
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { _name = name };
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Shader shader;
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            _name = source._name; color = source.color; mainTexture = source.mainTexture; shader = source.shader;
            props = new Dictionary<string, object>(source.props);
        }
        public void SetColor(string n, Color c) { if (n == "_Color") color = c; else props[n] = c; }
        public Color GetColor(string n) => n == "_Color" ? color : props.TryGetValue(n, out object v) && v is Color c ? c : default;
        public void SetFloat(string n, float f) => props[n] = f;
        public float GetFloat(string n) => props.TryGetValue(n, out object v) && v is float f ? f : 0;
        public void SetTexture(string n, Texture t) { if (n == "_MainTex") mainTexture = t; else props[n] = t; }
        public Texture GetTexture(string n) => n == "_MainTex" ? mainTexture : props.TryGetValue(n, out object v) ? v as Texture : null;
    }

    public class Renderer : Component
    {
        public bool enabled = true, castShadows = true, receiveShadows = true;
        Material mat;
        [NonSerialized] bool own;
        /// <summary>As in Unity, the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get { if (!own) { mat = mat == null ? new Material() : new Material(mat); own = true; } return mat; }
            set { mat = value; own = true; }
        }
        public Material sharedMaterial { get => mat; set { mat = value; own = false; } }
        public Material[] materials { get => new[] { material }; set => material = value.Length > 0 ? value[0] : null; }
        public bool isVisible => enabled && _go.activeInHierarchy;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name, float length = 1) { _name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1, minDistance = 1, maxDistance = 500;
        public bool loop, mute, playOnAwake = true;
        [NonSerialized] double end = -1;
        public bool isPlaying => end >= 0 && (loop || Time.unscaled < end);
        public void Play() { end = clip == null ? -1 : Time.unscaled + clip.length / Math.Max(0.01f, Math.Abs(pitch)); }
        public void Stop() => end = -1;
        public void Pause() => end = -1;
        public void PlayOneShot(AudioClip c, float volumeScale = 1) { }
        // There is no audio device: a clip played at a point is not heard.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1) { }
    }

    /// <summary>Keeps parameters only; the host's unit controller reads them.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public float speed = 1;
        public bool applyRootMotion;
        public string state = "";
        public void SetFloat(string name, float value) => floats[name] = value;
        /// <summary>Damped: moves toward value by deltaTime / dampTime of the remaining difference.</summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime)
        {
            float cur = GetFloat(name);
            floats[name] = dampTime <= 0 ? value : cur + (value - cur) * Mathf.Clamp01(deltaTime / dampTime);
        }
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
        public void SetTrigger(string name) => bools[name] = true;
        public void ResetTrigger(string name) => bools[name] = false;
        public void Play(string stateName, int layer = -1, float normalizedTime = 0) => state = stateName;
        public void CrossFade(string stateName, float transition, int layer = -1, float normalizedTime = 0) => state = stateName;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, depth, orthographicSize = 5;
        public bool orthographic;
        public int cullingMask = -1;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0);
        public float aspect => (float)Screen.width / Screen.height;
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        /// <summary>The first enabled camera tagged MainCamera, else the first enabled camera.</summary>
        public static Camera main
        {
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
        public static Camera[] allCameras => Host.cameras.FindAll(c => c._enabled && !c.Gone && c._go.Live).ToArray();

        float TanY => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 local = new Vector3((2 * p.x / Screen.width - 1) * TanY * aspect, (2 * p.y / Screen.height - 1) * TanY, 1);
            Vector3 dir = transform.rotation * local;
            return new Ray(transform.position + dir * nearClipPlane, dir);
        }
        public Ray ViewportPointToRay(Vector3 v) => ScreenPointToRay(new Vector3(v.x * Screen.width, v.y * Screen.height, v.z));
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            float z = Math.Abs(l.z) < 1e-6f ? 1e-6f : l.z;
            return new Vector3((l.x / (z * TanY * aspect) + 1) / 2 * Screen.width, (l.y / (z * TanY) + 1) / 2 * Screen.height, l.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
        public Vector3 ScreenToWorldPoint(Vector3 p) =>
            transform.position + transform.rotation * new Vector3((2 * p.x / Screen.width - 1) * TanY * aspect * p.z, (2 * p.y / Screen.height - 1) * TanY * p.z, p.z);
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
        public float speed = 3.5f, angularSpeed = 120, acceleration = 8, stoppingDistance, radius = 0.5f, height = 2, baseOffset;
        public bool updatePosition = true, updateRotation = true, autoBraking = true, autoRepath = true;
        public int avoidancePriority = 50;
        [NonSerialized] Vector3 own;
        [NonSerialized] bool has_own, has_path, stopped;
        [NonSerialized] Vector3 dest;
        [NonSerialized] NavMeshPath p = new NavMeshPath();

        Vector3 Pos => updatePosition || !has_own ? transform.position : own;
        public Vector3 nextPosition { get => Pos; set { own = value; has_own = true; } }
        public Vector3 destination { get => has_path ? dest : Pos; set => SetDestination(value); }
        public bool SetDestination(Vector3 target)
        {
            if (!has_own) { own = transform.position; has_own = true; }
            dest = target;
            p.corners = new[] { Pos, target };
            has_path = true;
            stopped = false;
            return true;
        }
        public bool CalculatePath(Vector3 target, NavMeshPath path) { path.corners = new[] { Pos, target }; return true; }
        public bool Warp(Vector3 position)
        {
            own = position;
            has_own = true;
            if (updatePosition) transform.position = position;
            ResetPath();
            return true;
        }
        public void ResetPath() { has_path = false; p.ClearCorners(); }
        public void Stop() => stopped = true;
        public void Resume() => stopped = false;
        public NavMeshPath path { get => p; set { p = value; has_path = value.corners.Length > 0; if (has_path) dest = value.corners[value.corners.Length - 1]; } }
        public bool hasPath => has_path;
        public bool pathPending => false;
        public bool isOnNavMesh => true;
        public Vector3 pathEndPosition => has_path ? dest : Pos;
        public float remainingDistance => has_path ? Vector3.Distance(Pos, dest) : 0;
        public Vector3 desiredVelocity
        {
            get
            {
                if (!has_path || stopped || !_enabled || remainingDistance <= stoppingDistance) return Vector3.zero;
                return (dest - Pos).normalized * speed;
            }
        }
        public Vector3 velocity => updatePosition ? desiredVelocity : Vector3.zero;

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
