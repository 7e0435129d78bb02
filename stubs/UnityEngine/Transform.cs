// Stand-in for the Unity engine (UnityEngine): Transform hierarchy with local/world position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion lr = Quaternion.identity;
        [NonSerialized] internal Transform _parent;
        [NonSerialized] internal List<Transform> _children = new List<Transform>();

        internal Transform() { }
        bool Top => ReferenceEquals(_parent, null);

        static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);

        public Vector3 localPosition { get => lp; set => lp = value; }
        public Quaternion localRotation { get => lr; set => lr = Quaternion.Normalized(value); }
        public Vector3 localScale { get => ls; set => ls = value; }
        public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
        public Vector3 position
        {
            get => Top ? lp : _parent.TransformPoint(lp);
            set => lp = Top ? value : _parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => Top ? lr : Quaternion.Normalized(_parent.rotation * lr);
            set => lr = Quaternion.Normalized(Top ? value : Quaternion.Inverse(_parent.rotation) * value);
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Multiplies local scales component by component and ignores rotation between levels;
        /// Unity derives lossyScale from the world matrix, so the two differ under rotated
        /// non-uniform scale.
        /// </summary>
        public Vector3 lossyScale => Top ? ls : Vector3.Scale(_parent.lossyScale, ls);
        /// <summary>
        /// Read-only in this stub; Unity's forward also has a setter that turns the transform.
        /// </summary>
        public Vector3 forward => rotation * Vector3.forward;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return Top ? v : _parent.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 q = Top ? p : _parent.InverseTransformPoint(p);
            return Div(Quaternion.Inverse(lr) * (q - lp), ls);
        }
        public Vector3 TransformDirection(Vector3 d) => rotation * d;

        public Transform parent { get => _parent; set => SetParent(value, true); }
        /// <summary>worldPositionStays keeps the world position, rotation and (as far as it can) scale.</summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            if (ReferenceEquals(p, _parent)) return;
            for (Transform k = p; !ReferenceEquals(k, null); k = k._parent) if (ReferenceEquals(k, this)) return;
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            _parent?._children.Remove(this);
            _parent = p;
            p?._children.Add(this);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                ls = ReferenceEquals(p, null) ? ws : Div(ws, p.lossyScale);
            }
            Host.RefreshTree(this);
        }
        public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }
        public int childCount => _children.Count;
        public Transform GetChild(int index)
        {
            if (index < 0 || index >= _children.Count) throw new IndexOutOfRangeException("Transform child out of bounds");
            return _children[index];
        }
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform found = null;
                foreach (Transform c in t._children) if (c._go._name == part) { found = c; break; }
                if (found == null) return null;
                t = found;
            }
            return t;
        }
        public Transform FindChild(string name) => Find(name);

        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
        }
    }
}
