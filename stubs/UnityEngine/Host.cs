// Stand-in for the Unity engine (UnityEngine): the host part (frame loop, message dispatch, destroy, invokes) used by example/ and tests/.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        public class Drawn
        {
            public string kind, text, owner;
            public bool value;
        }

        internal class Pending { public MonoBehaviour b; public string m; public double due; }
        class Msg { public MethodInfo m; public int argc; public Type arg; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> comps = new List<Component>();
        internal static readonly List<MonoBehaviour> monos = new List<MonoBehaviour>();
        internal static readonly List<Collider> colliders = new List<Collider>();
        internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        internal static readonly List<NavMeshAgent> agents = new List<NavMeshAgent>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<(Object o, double due)> delayed = new List<(Object, double)>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<(Type, string, bool), Msg> methods = new Dictionary<(Type, string, bool), Msg>();
        static readonly HashSet<string> reported = new HashSet<string>();
        static string click;
        static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
        static bool silent;

        /// <summary>The MonoBehaviour whose message is running (GUI owner).</summary>
        public static MonoBehaviour current;
        /// <summary>What the OnGUI pass of the last completed frame drew.</summary>
        public static List<Drawn> drawn = new List<Drawn>();
        public static bool last_click_done;
        /// <summary>Exceptions thrown by messages and Debug.LogError texts (Unity logs them and goes on).</summary>
        public static List<string> errors = new List<string>();
        public static List<string> log = new List<string>();
        public static bool in_frame { get; private set; }

        public static void Reset()
        {
            silent = true;
            try { foreach (GameObject g in objects.ToArray()) if (ReferenceEquals(g._t._parent, null)) DestroyNow(g, true); }
            finally { silent = false; }
            objects.Clear(); comps.Clear(); monos.Clear(); colliders.Clear(); bodies.Clear(); agents.Clear(); cameras.Clear();
            invokes.Clear(); delayed.Clear(); doomed.Clear();
            PlayerPrefs.DeleteAll();
            Input.Reset();
            Physics.Reset();
            GUI.Reset();
            click = null; typed.Clear(); drawn = new List<Drawn>(); last_click_done = false;
            errors.Clear(); log.Clear(); reported.Clear(); current = null;
            Time.Reset();
            Application.Reset();
        }

        public static GameObject Prefab(GameObject go)
        {
            go._asset = true;
            RefreshTree(go._t);
            return go;
        }

        public static void Click(string key) { click = key; last_click_done = false; }
        public static void Type(string object_name, string text) => typed[object_name] = text;

        public static void Run(float seconds, float dt = 0.02f)
        {
            for (double t = 0; t < seconds - 1e-6; t += dt) Frame(dt);
        }

        public static void Frame(float dt = 0.02f)
        {
            if (in_frame) throw new InvalidOperationException("Host.Frame inside a frame");
            in_frame = true;
            try
            {
                Time.Advance(dt);
                Input.BeginFrame();
                RunInvokes();
                Starts();
                Pass("Update");
                foreach (NavMeshAgent a in agents.ToArray()) if (a._on && !a.Gone) a.Step(Time.deltaTime);
                // Unity simulates physics in fixed steps before Update and sends FixedUpdate at
                // each step. Here no FixedUpdate is ever sent, and physics advances once per frame
                // by that frame's dt, after Update and the agents have moved.
                Physics.Step();
                Starts();
                Pass("LateUpdate");
                Starts();
                GUI.Begin(click, typed);
                bool had_click = click != null;
                click = null;
                typed.Clear();
                // Unity can call OnGUI several times a frame, once per GUI event. Here it runs
                // once per frame, and what it draws becomes Host.drawn.
                Pass("OnGUI");
                drawn = GUI.End(out bool done);
                if (had_click) last_click_done = done;
                double now = Time.timeD + 1e-6;
                foreach ((Object o, double due) d in delayed.ToArray())
                    if (d.due <= now) { delayed.Remove(d); doomed.Add(d.o); }
                while (doomed.Count > 0)
                {
                    Object[] l = doomed.ToArray();
                    doomed.Clear();
                    foreach (Object o in l) DestroyNow(o, false);
                }
            }
            finally { in_frame = false; }
            Application.LoadPending();
        }

        static void Starts()
        {
            for (int round = 0; round < 20; round++)
            {
                bool any = false;
                foreach (MonoBehaviour b in monos.ToArray())
                    if (b._on && !b._started && !b.Gone && b._go.Live) { b._started = true; any = true; Send(b, "Start"); }
                if (!any) return;
            }
        }

        static void Pass(string message)
        {
            foreach (MonoBehaviour b in monos.ToArray())
            {
                if (!b._on || !b._started || b.Gone || !b._go.Live) continue;
                Msg m = Find(b.GetType(), message, false);
                if (m == null) continue;
                if (message == "OnGUI") { GUI.enabled = true; GUI.color = Color.white; }
                Call(b, m, null);
            }
        }

        static void RunInvokes()
        {
            double now = Time.timeD + 1e-6;
            foreach (Pending p in invokes.Where(i => i.due <= now).OrderBy(i => i.due).ToArray())
            {
                if (!invokes.Remove(p) || p.b.Gone) continue;
                if (!Send(p.b, p.m)) Debug.LogError("Trying to Invoke method: " + p.b.GetType().Name + "." + p.m + " couldn't be called.");
            }
        }

        internal static void AddInvoke(MonoBehaviour b, string m, float t) =>
            invokes.Add(new Pending { b = b, m = m, due = Time.timeD + t });

        // ---- messages ----
        static Msg Find(Type t, string name, bool withArg)
        {
            if (methods.TryGetValue((t, name, withArg), out Msg r)) return r;
            MethodInfo best = null;
            for (Type k = t; k != null && k != typeof(MonoBehaviour) && best == null; k = k.BaseType)
                foreach (MethodInfo mi in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    int n = mi.GetParameters().Length;
                    if (n > 1) continue;
                    if (best == null || n == (withArg ? 1 : 0)) best = mi;
                }
            if (best != null)
            {
                ParameterInfo[] ps = best.GetParameters();
                r = new Msg { m = best, argc = ps.Length, arg = ps.Length > 0 ? ps[0].ParameterType : null };
            }
            return methods[(t, name, withArg)] = r;
        }

        /// <summary>Calls a message (private too) on b; false when b has no such method.</summary>
        internal static bool Send(MonoBehaviour b, string name, object arg = null, bool withArg = false)
        {
            Msg m = Find(b.GetType(), name, withArg);
            if (m == null) return false;
            Call(b, m, arg);
            return true;
        }

        static void Call(MonoBehaviour b, Msg m, object arg)
        {
            MonoBehaviour prev = current;
            current = b;
            try
            {
                object[] args = null;
                if (m.argc == 1)
                {
                    if (arg != null && !m.arg.IsInstanceOfType(arg) && arg is IConvertible && m.arg.IsPrimitive) arg = Convert.ChangeType(arg, m.arg, CultureInfo.InvariantCulture);
                    if (arg == null && m.arg.IsValueType) arg = Activator.CreateInstance(m.arg);
                    args = new[] { arg };
                }
                m.m.Invoke(b, args);
            }
            catch (TargetInvocationException e) { Error(e.InnerException ?? e, b, m.m.Name); }
            finally { current = prev; }
        }

        internal static void Error(Exception e, Object where, string what)
        {
            string text = e.GetType().Name + ": " + e.Message + " in " + (where != null ? where.GetType().Name + "." : "") + what + " (" + (where != null ? where.name : "") + ")";
            if (errors.Count < 1000) errors.Add(text + "\n" + e.StackTrace);
            string at = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0];
            if (reported.Add(text + at)) Console.Error.WriteLine(text + "\n" + e.StackTrace);
        }

        // ---- registry, activation ----
        internal static void Register(Component c)
        {
            if (c is Transform) return;
            comps.Add(c);
            if (c is MonoBehaviour m) monos.Add(m);
            if (c is Collider k) colliders.Add(k);
            if (c is Rigidbody r) bodies.Add(r);
            if (c is NavMeshAgent a) agents.Add(a);
            if (c is Camera cam) cameras.Add(cam);
        }

        static void Unregister(Component c)
        {
            if (!comps.Remove(c)) return;
            if (c is MonoBehaviour m) monos.Remove(m);
            if (c is Collider k) colliders.Remove(k);
            if (c is Rigidbody r) bodies.Remove(r);
            if (c is NavMeshAgent a) agents.Remove(a);
            if (c is Camera cam) cameras.Remove(cam);
        }

        /// <summary>t and its descendants, depth first.</summary>
        internal static List<Transform> Subtree(Transform t)
        {
            List<Transform> l = new List<Transform>();
            Walk(t, l);
            return l;
        }
        static void Walk(Transform t, List<Transform> l) { l.Add(t); foreach (Transform c in t._children) Walk(c, l); }

        /// <summary>Awake on first activation, then OnDisable when the live state goes off.</summary>
        internal static void Refresh(Behaviour b)
        {
            if (b._destroyed || ReferenceEquals(b._go, null)) return;
            MonoBehaviour m = b as MonoBehaviour;
            bool live = !b.Gone && b._go.Live;
            if (live && !b._awake)
            {
                b._awake = true;
                if (!ReferenceEquals(m, null)) Send(m, "Awake");
                live = !b.Gone && b._go.Live;
            }
            // Unity sends OnEnable after Awake and again whenever the behaviour becomes active and
            // enabled. This stub never sends OnEnable; it only sends OnDisable when the live state
            // goes off.
            bool on = live && b._enabled;
            if (on == b._on) return;
            b._on = on;
            if (!on && !ReferenceEquals(m, null)) Send(m, "OnDisable");
        }

        internal static void RefreshTree(Transform t)
        {
            List<Behaviour> l = new List<Behaviour>();
            foreach (Transform k in Subtree(t)) foreach (Component c in k._go.comps) if (c is Behaviour b) l.Add(b);
            foreach (Behaviour b in l) Refresh(b);
        }

        // ---- destroy ----
        internal static void Destroy(Object o, float t)
        {
            if (ReferenceEquals(o, null) || o._destroyed) return;
            if (o is Transform) { Debug.LogError("Can't destroy Transform component of '" + o.name + "'. Destroy the game object instead."); return; }
            if (t > 0) { delayed.Add((o, Time.timeD + t)); return; }
            // Unity destroys after the current Update loop and before rendering. Here a destroy
            // requested inside a frame waits until after the OnGUI pass, and one requested outside
            // a frame happens at once.
            if (!in_frame) { DestroyNow(o, false); return; }
            o._pending = true;
            doomed.Add(o);
        }

        internal static void DestroyNow(Object o, bool any)
        {
            if (ReferenceEquals(o, null) || o._destroyed) return;
            if (o is GameObject g)
            {
                foreach (Transform c in g._t._children.ToArray()) DestroyNow(c._go, any);
                foreach (Component c in g.comps.ToArray()) Kill(c);
                g._destroyed = true;
                objects.Remove(g);
                g._t._parent?._children.Remove(g._t);
            }
            else if (o is Transform) { if (any) DestroyNow(((Transform)o)._go, any); }
            else if (o is Component c) { Kill(c); c._go.comps.Remove(c); }
            else o._destroyed = true;
        }

        static void Kill(Component c)
        {
            if (c._destroyed) return;
            // Unity also sends OnDestroy to a behaviour that is destroyed. This stub sends only
            // OnDisable, only to a behaviour that is on, and nothing at all while Reset runs
            // silent.
            if (c is Behaviour b && !silent)
            {
                MonoBehaviour m = b as MonoBehaviour;
                if (b._on) { b._on = false; if (!ReferenceEquals(m, null)) Send(m, "OnDisable"); }
            }
            c._destroyed = true;
            Unregister(c);
            invokes.RemoveAll(i => ReferenceEquals(i.b, c));
        }
    }
}
