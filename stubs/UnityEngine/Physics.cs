// Stand-in for the Unity engine (UnityEngine): colliders as plain geometry, raycasts, triggers, Rigidbody, LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        int m_Mask;
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int v) => new LayerMask { m_Mask = v };
    }

    /// <summary>
    /// Has no normal field, unlike Unity's RaycastHit.normal; each collider's Cast computes a
    /// surface normal, but Physics.Cast drops it.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        internal Collider c;
        /// <summary>As in Unity: the attached Rigidbody's transform when there is one, else the collider's.</summary>
        public Transform transform { get { if (c == null) return null; Rigidbody r = c.attachedRigidbody; return r != null ? r.transform : c.transform; } }
    }

    public class Rigidbody : Component
    {
        public float mass = 1, angularDrag = 0.05f;
        public bool isKinematic, freezeRotation;
        [NonSerialized] Vector3 v, last;
        [NonSerialized] bool has_last, set;
        /// <summary>Measured from the movement of the transform over the last frame, unless set this frame.</summary>
        public Vector3 velocity { get => v; set { v = value; set = true; } }
        // No simulation: forces do not move the body.
        public void AddForce(Vector3 force) { }
        internal void Measure()
        {
            Vector3 p = transform.position;
            if (set) set = false;
            else if (has_last && Time.deltaTime > 0) v = (p - last) / Time.deltaTime;
            last = p;
            has_last = true;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Rigidbody attachedRigidbody => _go.GetComponentInParent<Rigidbody>();
        internal bool Usable => enabled && !Gone && _go.Live;
        internal virtual Vector3 Center => transform.position;
        // Radius of a sphere around Center that holds the whole shape.
        internal virtual float Extent => 0;
        internal virtual bool Inside(Vector3 p) => false;
        internal virtual Vector3 Closest(Vector3 p) => p;
        internal virtual bool Cast(Vector3 o, Vector3 d, out float t, out Vector3 n) { t = 0; n = Vector3.zero; return false; }
        internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        void World(out Vector3 c, out float r)
        {
            Vector3 s = Abs(transform.lossyScale);
            c = transform.TransformPoint(center);
            r = radius * Math.Max(s.x, Math.Max(s.y, s.z));
        }
        internal override Vector3 Center { get { World(out Vector3 c, out _); return c; } }
        internal override float Extent { get { World(out _, out float r); return r; } }
        internal override bool Inside(Vector3 p) { World(out Vector3 c, out float r); return (p - c).magnitude < r - 1e-5f; }
        internal override Vector3 Closest(Vector3 p) { World(out Vector3 c, out float r); return Geo.Ball(p, c, r); }
        internal override bool Cast(Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            World(out Vector3 c, out float r);
            n = Vector3.zero;
            if (!Geo.RaySphere(o, d, c, r, out t)) return false;
            n = (o + d * t - c).normalized;
            return true;
        }
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2;
        void World(out Vector3 a, out Vector3 b, out float r)
        {
            Transform t = transform;
            Vector3 s = Abs(t.lossyScale), c = t.TransformPoint(center);
            Vector3 axis = t.rotation * Vector3.up;
            r = radius * Math.Max(s.z, s.x);
            float half = Math.Max(0, height * s.y / 2 - r);
            a = c - axis * half;
            b = c + axis * half;
        }
        internal override Vector3 Center { get { World(out Vector3 a, out Vector3 b, out _); return (a + b) / 2; } }
        internal override float Extent { get { World(out Vector3 a, out Vector3 b, out float r); return (b - a).magnitude / 2 + r; } }
        internal override bool Inside(Vector3 p) { World(out Vector3 a, out Vector3 b, out float r); return (p - Geo.OnSegment(p, a, b)).magnitude < r - 1e-5f; }
        internal override Vector3 Closest(Vector3 p) { World(out Vector3 a, out Vector3 b, out float r); return Geo.Ball(p, Geo.OnSegment(p, a, b), r); }
        internal override bool Cast(Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            World(out Vector3 a, out Vector3 b, out float r);
            t = float.MaxValue;
            if (Geo.RaySphere(o, d, a, r, out float ta)) t = ta;
            if (Geo.RaySphere(o, d, b, r, out float tb) && tb < t) t = tb;
            Vector3 ab = b - a, ao = o - a;
            float l2 = ab.sqrMagnitude;
            if (l2 > 1e-12f)
            {
                // Side of the cylinder between the two end spheres.
                Vector3 dp = d - ab * (Vector3.Dot(ab, d) / l2), op = ao - ab * (Vector3.Dot(ab, ao) / l2);
                float qa = Vector3.Dot(dp, dp), qb = 2 * Vector3.Dot(dp, op), qc = Vector3.Dot(op, op) - r * r, disc = qb * qb - 4 * qa * qc;
                if (qa > 1e-12f && disc >= 0)
                {
                    float tc = (-qb - (float)Math.Sqrt(disc)) / (2 * qa);
                    float proj = (Vector3.Dot(ab, ao) + tc * Vector3.Dot(ab, d)) / l2;
                    if (tc >= 0 && proj >= 0 && proj <= 1 && tc < t) t = tc;
                }
            }
            n = Vector3.zero;
            if (t == float.MaxValue) return false;
            Vector3 p = o + d * t;
            n = (p - Geo.OnSegment(p, a, b)).normalized;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        void World(out Vector3 c, out Quaternion q, out Vector3 h)
        {
            c = transform.TransformPoint(center);
            q = transform.rotation;
            h = Vector3.Scale(Abs(size), Abs(transform.lossyScale)) / 2;
        }
        internal override Vector3 Center { get { World(out Vector3 c, out _, out _); return c; } }
        internal override float Extent { get { World(out _, out _, out Vector3 h); return h.magnitude; } }
        internal override bool Inside(Vector3 p)
        {
            World(out Vector3 c, out Quaternion q, out Vector3 h);
            Vector3 l = Quaternion.Inverse(q) * (p - c);
            return Math.Abs(l.x) < h.x - 1e-5f && Math.Abs(l.y) < h.y - 1e-5f && Math.Abs(l.z) < h.z - 1e-5f;
        }
        internal override Vector3 Closest(Vector3 p)
        {
            World(out Vector3 c, out Quaternion q, out Vector3 h);
            Vector3 l = Quaternion.Inverse(q) * (p - c);
            return c + q * new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
        }
        internal override bool Cast(Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            World(out Vector3 c, out Quaternion q, out Vector3 h);
            Quaternion inv = Quaternion.Inverse(q);
            Vector3 lo = inv * (o - c), ld = inv * d;
            float tmin = float.MinValue, tmax = float.MaxValue;
            int axis = 0;
            float sign = 0;
            t = 0;
            n = Vector3.zero;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ld[i]) < 1e-9f) { if (Math.Abs(lo[i]) > h[i]) return false; continue; }
                float t1 = (-h[i] - lo[i]) / ld[i], t2 = (h[i] - lo[i]) / ld[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tmin) { tmin = t1; axis = i; sign = ld[i] > 0 ? -1 : 1; }
                tmax = Math.Min(tmax, t2);
            }
            if (tmin > tmax || tmax < 0 || tmin < 0) return false;
            Vector3 ln = Vector3.zero;
            ln[axis] = sign;
            t = tmin;
            n = q * ln;
            return true;
        }
    }

    static class Geo
    {
        internal static Vector3 OnSegment(Vector3 p, Vector3 a, Vector3 b)
        {
            Vector3 ab = b - a;
            float l2 = ab.sqrMagnitude;
            return l2 < 1e-12f ? a : a + ab * Mathf.Clamp01(Vector3.Dot(p - a, ab) / l2);
        }
        internal static Vector3 Ball(Vector3 p, Vector3 c, float r) { Vector3 d = p - c; float m = d.magnitude; return m <= r ? p : c + d / m * r; }
        /// <summary>Entry distance along a normalized ray; false when it misses or starts inside.</summary>
        internal static bool RaySphere(Vector3 o, Vector3 d, Vector3 c, float r, out float t)
        {
            Vector3 oc = o - c;
            float b = Vector3.Dot(oc, d), k = Vector3.Dot(oc, oc) - r * r, disc = b * b - k;
            t = 0;
            if (disc < 0) return false;
            t = -b - (float)Math.Sqrt(disc);
            return t >= 0;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = -5;
        static Dictionary<long, (Collider, Collider)> touching = new Dictionary<long, (Collider, Collider)>();

        internal static void Reset() => touching.Clear();

        /// <summary>Nearest hit over enabled non-trigger colliders of active objects; colliders holding the origin are skipped; layer masks are ignored.</summary>
        static bool Cast(Vector3 origin, Vector3 dir, float max, out RaycastHit hit)
        {
            hit = default;
            if (dir.sqrMagnitude < 1e-12f) return false;
            dir = dir.normalized;
            bool found = false;
            foreach (Collider c in Host.colliders.ToArray())
            {
                if (c.isTrigger || !c.Usable || c.Inside(origin) || !c.Cast(origin, dir, out float t, out _) || t > max) continue;
                if (found && t >= hit.distance) continue;
                hit = new RaycastHit { point = origin + dir * t, distance = t, c = c };
                found = true;
            }
            return found;
        }

        /// <summary>
        /// The layerMask argument never reaches Cast, so every layer is hit; Unity's Raycast skips
        /// colliders whose layer is not in the mask.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask = DefaultRaycastLayers) => Cast(origin, direction, maxDistance, out hit);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask = DefaultRaycastLayers) => Cast(ray.origin, ray.direction, maxDistance, out hit);
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask = DefaultRaycastLayers) => Cast(start, end - start, (end - start).magnitude, out hit);

        // Alternating projections between two convex shapes: they meet when the points coincide.
        static bool Overlap(Collider a, Collider b)
        {
            Vector3 p = a.Center;
            for (int i = 0; i < 32; i++)
            {
                Vector3 q = b.Closest(p), p2 = a.Closest(q);
                if ((p2 - q).sqrMagnitude < 1e-8f) return true;
                if ((p2 - p).sqrMagnitude < 1e-12f) return false;
                p = p2;
            }
            return false;
        }

        /// <summary>Rigidbody velocities, then trigger messages. As in Unity a pair needs a Rigidbody on one side, and colliders on the same Rigidbody ignore each other.</summary>
        internal static void Step()
        {
            foreach (Rigidbody r in Host.bodies.ToArray()) if (!r.Gone) r.Measure();
            List<(Collider c, Rigidbody r, Vector3 at, float size)> live = new List<(Collider, Rigidbody, Vector3, float)>();
            foreach (Collider c in Host.colliders) if (c.Usable) live.Add((c, c.attachedRigidbody, c.Center, c.Extent));
            Dictionary<long, (Collider, Collider)> now = new Dictionary<long, (Collider, Collider)>();
            foreach ((Collider c, Rigidbody r, Vector3 at, float size) t in live)
            {
                // Only triggers are paired here, so non-trigger contacts never produce
                // OnCollisionEnter, OnCollisionStay or OnCollisionExit, which Unity sends for
                // solid contacts involving a non-kinematic Rigidbody.
                if (!t.c.isTrigger) continue;
                foreach ((Collider c, Rigidbody r, Vector3 at, float size) o in live)
                {
                    if (ReferenceEquals(o.c, t.c) || t.r == null && o.r == null || t.r != null && ReferenceEquals(t.r, o.r)) continue;
                    if ((t.at - o.at).magnitude > t.size + o.size) continue;
                    long key = t.c.id < o.c.id ? (long)t.c.id << 32 | (uint)o.c.id : (long)o.c.id << 32 | (uint)t.c.id;
                    if (!now.ContainsKey(key) && Overlap(t.c, o.c)) now[key] = (t.c, o.c);
                }
            }
            // Each overlapping pair gets OnTriggerStay from the very frame it starts overlapping
            // and no OnTriggerEnter is ever sent, whereas Unity sends OnTriggerEnter when a pair
            // begins.
            foreach (KeyValuePair<long, (Collider, Collider)> k in now)
            {
                Pair("OnTriggerStay", k.Value);
            }
            foreach (KeyValuePair<long, (Collider, Collider)> k in touching) if (!now.ContainsKey(k.Key)) Pair("OnTriggerExit", k.Value);
            touching = now;
        }

        static void Pair(string message, (Collider a, Collider b) k)
        {
            Deliver(k.a, message, k.b);
            Deliver(k.b, message, k.a);
        }

        // To the collider's object, and to its Rigidbody's object when that is another one (as Unity does).
        static void Deliver(Collider to, string message, Collider other)
        {
            if (to.Gone) return;
            Rigidbody r = to.attachedRigidbody;
            foreach (GameObject g in r != null && !ReferenceEquals(r._go, to._go) ? new[] { to._go, r._go } : new[] { to._go })
            {
                if (!g.Live) continue;
                foreach (Component c in g.comps.ToArray())
                    if (c is MonoBehaviour m && !m.Gone) Host.Send(m, message, other, true);
            }
        }
    }
}
