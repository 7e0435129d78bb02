// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour, attributes, cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        static int next_id;
        [NonSerialized] internal int id = ++next_id;
        [NonSerialized] internal string _name = "";
        [NonSerialized] internal bool _destroyed, _pending;

        public virtual string name { get => _name; set => _name = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool Null(Object o) => ReferenceEquals(o, null) || o._destroyed;
        public static implicit operator bool(Object o) => !Null(o);
        public static bool operator ==(Object a, Object b) => Null(a) || Null(b) ? Null(a) && Null(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && Null(this);
        public override int GetHashCode() => id;

        internal Object ShallowCopy() { Object o = (Object)MemberwiseClone(); o.id = ++next_id; o._pending = false; return o; }

        public static Object Instantiate(Object original) => Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Cloner.Clone(original, true, position, rotation);
        public static void Destroy(Object obj) => Host.Destroy(obj, 0);
        public static void Destroy(Object obj, float t) => Host.Destroy(obj, t);
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g != null) g.transform.root.gameObject._keep = true;
        }

        /// <summary>Scene objects only (not prefabs); objects on active GameObjects come first, then inactive ones.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> on = new List<Object>(), off = new List<Object>();
            foreach (GameObject g in Host.objects.ToArray())
            {
                if (!g.InScene) continue;
                List<Object> l = g.activeInHierarchy ? on : off;
                if (type.IsInstanceOfType(g)) l.Add(g);
                foreach (Component c in g.comps) if (!c._destroyed && type.IsInstanceOfType(c)) l.Add(c);
            }
            // Unity's FindObjectsOfType(Type) leaves out objects on inactive GameObjects. This
            // stub appends them after the active ones.
            on.AddRange(off);
            return on.ToArray();
        }
        /// <summary>
        /// So an inactive match is returned when no active one exists, where Unity's
        /// FindObjectOfType gives null.
        /// </summary>
        public static Object FindObjectOfType(Type type) { Object[] a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static T[] FindObjectsOfType<T>() where T : Object => Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
    }

    /// <summary>
    /// Only RequireReceiver is defined here. Unity's enum also has DontRequireReceiver.
    /// </summary>
    public enum SendMessageOptions { RequireReceiver }

    public sealed class GameObject : Object
    {
        internal List<Component> comps = new List<Component>();
        internal Transform _t;
        internal bool _active = true, _asset, _keep;
        /// <summary>
        /// Any string is accepted, whereas Unity throws when a tag that is not defined in the tag
        /// manager is set.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        internal GameObject(string name, bool bare)
        {
            _name = name;
            _t = new Transform { _go = this };
            comps.Add(_t);
        }
        public GameObject(string name) : this(name, true) { Host.objects.Add(this); }

        // Walks self and ancestors: false if one is destroyed or a prefab, or (by the flags) pending destroy or inactive.
        internal bool Check(bool needActive, bool allowPending)
        {
            for (Transform t = _t; !ReferenceEquals(t, null); t = t._parent)
            {
                GameObject g = t._go;
                if (g._destroyed || g._asset || (!allowPending && g._pending) || (needActive && !g._active)) return false;
            }
            return true;
        }
        internal bool Live => Check(true, false);
        internal bool InScene => Check(false, true);

        public Transform transform => _t;
        public bool activeSelf => _active;
        public bool activeInHierarchy { get { for (Transform t = _t; !ReferenceEquals(t, null); t = t._parent) if (!t._go._active) return false; return true; } }
        public bool active { get => activeInHierarchy; set => SetActive(value); }
        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            Host.RefreshTree(_t);
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform)) return _t;
            Component c = (Component)Activator.CreateInstance(type, true);
            c._go = this;
            comps.Add(c);
            if (!_destroyed) Host.Register(c);
            if (c is Behaviour b) Host.Refresh(b);
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in comps) if (!c._destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component[] GetComponents(Type type) => comps.FindAll(c => !c._destroyed && type.IsInstanceOfType(c)).ToArray();
        public Component GetComponentInChildren(Type type)
        {
            foreach (Transform t in Host.Subtree(_t))
                if (t._go.activeInHierarchy) { Component c = t._go.GetComponent(type); if (c != null) return c; }
            return null;
        }
        public T GetComponentInChildren<T>() where T : Component => (T)GetComponentInChildren(typeof(T));
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            List<Component> l = new List<Component>();
            foreach (Transform t in Host.Subtree(_t))
                if (includeInactive || t._go.activeInHierarchy) l.AddRange(t._go.GetComponents(type));
            return l.ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component => Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)c);
        public T GetComponentInParent<T>() where T : Component
        {
            // Every ancestor is searched whether it is active or not, while Unity's
            // GetComponentInParent without includeInactive skips inactive GameObjects.
            for (Transform t = _t; !ReferenceEquals(t, null); t = t._parent) { T c = t._go.GetComponent<T>(); if (c != null) return c; }
            return null;
        }

        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Collider collider => GetComponent<Collider>();
        public AudioSource audio => GetComponent<AudioSource>();

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            if (!Live) return;
            bool any = false;
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour m && !m._destroyed && !m._pending && Host.Send(m, methodName, value, value != null)) any = true;
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject g in Host.objects) if (g._name == name && g.Check(true, true)) return g;
            return null;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject _go;
        public GameObject gameObject => _go;
        public Transform transform => _go?._t;
        public override string name { get => _go != null ? _go.name : _name; set { if (_go != null) _go.name = value; else _name = value; } }
        public string tag { get => _go.tag; set => _go.tag = value; }
        public bool active { get => _go.active; set => _go.active = value; }
        // True once this component or its object (or an ancestor) is destroyed or waiting for destruction.
        internal bool Gone
        {
            get
            {
                if (_destroyed || _pending || ReferenceEquals(_go, null)) return true;
                for (Transform t = _go._t; !ReferenceEquals(t, null); t = t._parent) if (t._go._destroyed || t._go._pending) return true;
                return false;
            }
        }

        public T GetComponent<T>() where T : Component => _go.GetComponent<T>();

        public Renderer renderer => _go.renderer;
        public Rigidbody rigidbody => _go.rigidbody;
        public Collider collider => _go.collider;
        public AudioSource audio => _go.audio;

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => _go.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component
    {
        internal bool _enabled = true;
        [NonSerialized] internal bool _awake, _started, _on;
        public bool enabled
        {
            get => _enabled;
            set { if (_enabled == value) return; _enabled = value; Host.Refresh(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time);
        public void CancelInvoke(string methodName) => Host.invokes.RemoveAll(i => i.b == (object)this && i.m == methodName);
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }

    /// <summary>
    /// Instantiate as Unity does it: new component instances (field initializers run), then the serialized fields
    /// are copied; references into the cloned hierarchy are remapped, [Serializable] classes, arrays and lists are
    /// deep-copied, and (as Unity's serializer does) null strings, arrays, lists and [Serializable] classes come
    /// out empty rather than null.
    /// </summary>
    static class Cloner
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();

        #pragma warning disable SYSLIB0050
        static bool Ser(Type t) => (t.Attributes & TypeAttributes.Serializable) != 0;
        static bool NotSer(FieldInfo f) => (f.Attributes & FieldAttributes.NotSerialized) != 0;
#pragma warning restore SYSLIB0050
        static bool Engine(Type t) => t.Assembly == typeof(Object).Assembly;
        static bool Base(Type t) => t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);

        static FieldInfo[] Fields(Type type)
        {
            if (cache.TryGetValue(type, out FieldInfo[] r)) return r;
            List<FieldInfo> l = new List<FieldInfo>();
            for (Type k = type; k != null && !Base(k); k = k.BaseType)
                foreach (FieldInfo f in k.GetFields(All))
                {
                    if (f.IsStatic || NotSer(f) || f.IsLiteral) continue;
                    if (Engine(k) || !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Storable(f.FieldType, true)) l.Add(f);
                }
            return cache[type] = l.ToArray();
        }

        static bool Storable(Type t, bool collection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return collection && t.GetArrayRank() == 1 && Storable(t.GetElementType(), false);
            if (t.IsGenericType) return collection && t.GetGenericTypeDefinition() == typeof(List<>) && Storable(t.GetGenericArguments()[0], false);
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface) return false;
            return t.IsValueType ? Engine(t) || Ser(t) : Ser(t) && !Engine(t);
        }

        static object New(Type t) => t.IsValueType || t.GetConstructor(All & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) == null
            ? RuntimeHelpers.GetUninitializedObject(t) : Activator.CreateInstance(t, true);

        static void Copy(object dst, object src, Dictionary<Object, Object> map, int depth)
        {
            bool user = !Engine(dst.GetType());
            foreach (FieldInfo f in Fields(dst.GetType()))
                f.SetValue(dst, Value(src == null ? null : f.GetValue(src), f.FieldType, map, depth, user));
        }

        static object Value(object v, Type t, Dictionary<Object, Object> map, int depth, bool user)
        {
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (v == null)
            {
                if (!user || depth > 7 || typeof(Object).IsAssignableFrom(t)) return null;
                if (t == typeof(string)) return "";
                if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
                if (t.IsGenericType) return Activator.CreateInstance(t);
                if (t.IsValueType || !Ser(t)) return null;
                object fresh = New(t);
                Copy(fresh, fresh, map, depth + 1);
                return fresh;
            }
            if (v is string || t.IsPrimitive || t.IsEnum) return v;
            if (v is Array a)
            {
                Type et = a.GetType().GetElementType();
                Array r = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Value(a.GetValue(i), et, map, depth + 1, user), i);
                return r;
            }
            Type vt = v.GetType();
            if (v is IList list && vt.IsGenericType)
            {
                Type et = vt.GetGenericArguments()[0];
                IList r = (IList)Activator.CreateInstance(vt);
                foreach (object e in list) r.Add(Value(e, et, map, depth + 1, user));
                return r;
            }
            if (Engine(vt) && vt.IsValueType || !user) return v;
            if (depth > 7) return null;
            object c = New(vt);
            Copy(c, v, map, depth + 1);
            return c;
        }

        internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = original.ShallowCopy();
                copy._name = original._name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Transform> tree = Host.Subtree(src._t);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            foreach (Transform t in tree)
            {
                GameObject g = t._go, n = new GameObject(g._name, true) { tag = g.tag, _active = g._active };
                map[g] = n;
                map[t] = n._t;
                pairs.Add((t, n._t));
                if (!ReferenceEquals(t, src._t))
                {
                    n._t._parent = (Transform)map[t._parent];
                    n._t._parent._children.Add(n._t);
                }
                foreach (Component c in g.comps)
                {
                    if (c is Transform || c._destroyed) continue;
                    Component nc = (Component)New(c.GetType());
                    nc._go = n;
                    n.comps.Add(nc);
                    map[c] = nc;
                    pairs.Add((c, nc));
                }
            }
            foreach ((Component c, Component nc) in pairs)
            {
                Copy(nc, c, map, 0);
                if (c is Behaviour b) ((Behaviour)nc)._enabled = b._enabled;
            }
            Transform root = (Transform)map[src._t];
            root._go._name = src._name + "(Clone)";
            root.localPosition = placed ? position : src._t.position;
            root.localRotation = placed ? rotation : src._t.rotation;
            foreach (Transform t in tree)
            {
                GameObject n = (GameObject)map[t._go];
                Host.objects.Add(n);
                foreach (Component c in n.comps) Host.Register(c);
            }
            Host.RefreshTree(root);
            return map[original];
        }
    }
}
