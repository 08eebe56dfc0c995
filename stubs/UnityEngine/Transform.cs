// Stand-in for the Unity engine: UnityEngine.Transform, the object tree with positions held as values.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        internal Vector3 m_LocalPosition = new Vector3(0f, 0f, 0f);
        internal Quaternion m_LocalRotation = new Quaternion(0f, 0f, 0f, 1f);
        internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);

        protected internal Transform() { }

        internal virtual void CopyFrom(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalRotation = other.m_LocalRotation;
            m_LocalScale = other.m_LocalScale;
            parentTransform = other.parentTransform;
            if (parentTransform != null)
            {
                int i = parentTransform.children.IndexOf(other);
                if (i >= 0) parentTransform.children[i] = this;
            }
            children.AddRange(other.children);
            foreach (Transform c in children) c.parentTransform = this;
            other.children.Clear();
            other.parentTransform = null;
        }

        internal virtual void CopyValues(Transform other)
        {
            m_LocalPosition = other.m_LocalPosition;
            m_LocalRotation = other.m_LocalRotation;
            m_LocalScale = other.m_LocalScale;
        }

        internal List<Transform> ChildrenCopy() { return new List<Transform>(children); }

        // ---- hierarchy ----
        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }
        public Transform root
        {
            get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; }
        }
        public int childCount { get { return children.Count; } }
        public bool hasChanged { get; set; }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, null) == false && p.destroyed) p = null;
            if (ReferenceEquals(p, parentTransform)) return;
            for (Transform t = p; t != null; t = t.parentTransform)
                if (ReferenceEquals(t, this)) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool wasActive = gameObject != null && gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                rotation = wr;
                position = wp;
                Vector3 ps = p != null ? p.lossyScale : new Vector3(1f, 1f, 1f);
                m_LocalScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            hasChanged = true;
            bool isActive = gameObject != null && gameObject.activeInHierarchy;
            if (gameObject != null)
            {
                if (wasActive != isActive) Engine.HierarchyActiveChanged(gameObject, isActive);
                Engine.ParentChanged(this);
            }
        }
        static float Div(float a, float b) { return b == 0f ? a : a / b; }
        public void SetPositionAndRotation(Vector3 position, Quaternion rotation) { this.rotation = rotation; this.position = position; }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
            return children[index];
        }
        public int GetChildCount() { return children.Count; }
        public Transform Find(string n)
        {
            if (n == null) return null;
            string[] parts = n.Split('/');
            Transform cur = this;
            foreach (string part in parts)
            {
                if (part.Length == 0) continue;
                Transform next = null;
                if (part == "..") next = cur.parentTransform;
                else
                    foreach (Transform c in cur.children)
                        if (c.gameObject != null && c.gameObject.name == part) { next = c; break; }
                if (next == null) return null;
                cur = next;
            }
            return cur;
        }
        public Transform FindChild(string n) { return Find(n); }
        public bool IsChildOf(Transform p)
        {
            for (Transform t = this; t != null; t = t.parentTransform) if (ReferenceEquals(t, p)) return true;
            return false;
        }
        public void DetachChildren()
        {
            foreach (Transform c in ChildrenCopy()) c.SetParent(null, true);
        }
        public int GetSiblingIndex() { return parentTransform != null ? parentTransform.children.IndexOf(this) : Engine.RootIndex(this); }
        public void SetSiblingIndex(int index)
        {
            // A root object is left where it is, unlike Unity, which reorders it among the scene's
            // root objects, even though GetSiblingIndex does give a root's index.
            if (parentTransform == null) return;
            List<Transform> l = parentTransform.children;
            l.Remove(this);
            if (index < 0) index = 0;
            if (index > l.Count) index = l.Count;
            l.Insert(index, this);
            Engine.ChildrenOrderChanged(parentTransform);
        }
        public void SetAsFirstSibling() { SetSiblingIndex(0); }
        public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
        public IEnumerator GetEnumerator() { return ChildrenCopy().GetEnumerator(); }

        // ---- local values ----
        public Vector3 localPosition { get { return GetLocalPosition(); } set { SetLocalPosition(value); hasChanged = true; } }
        internal virtual Vector3 GetLocalPosition() { return m_LocalPosition; }
        internal virtual void SetLocalPosition(Vector3 v) { m_LocalPosition = v; }
        public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = Normalize(value); hasChanged = true; } }
        public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; hasChanged = true; } }
        public Vector3 localEulerAngles { get { return ToEuler(m_LocalRotation); } set { localRotation = FromEuler(value); } }

        // ---- world values ----
        public Vector3 position
        {
            get { return parentTransform != null ? parentTransform.TransformPoint(localPosition) : localPosition; }
            set { localPosition = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value; }
        }
        public Quaternion rotation
        {
            get { return parentTransform != null ? Mul(parentTransform.rotation, m_LocalRotation) : m_LocalRotation; }
            set { localRotation = parentTransform != null ? Mul(Inverse(parentTransform.rotation), value) : value; }
        }
        public Vector3 eulerAngles { get { return ToEuler(rotation); } set { rotation = FromEuler(value); } }
        /// <summary>
        /// This multiplies the local scales component by component up the chain and ignores
        /// rotations, so for a rotated child under a non-uniformly scaled parent it differs from
        /// Unity, whose value comes from the world matrix.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                Vector3 s = m_LocalScale;
                if (parentTransform == null) return s;
                Vector3 p = parentTransform.lossyScale;
                return new Vector3(s.x * p.x, s.y * p.y, s.z * p.z);
            }
        }
        public Vector3 forward { get { return Rotate(rotation, new Vector3(0f, 0f, 1f)); } set { rotation = LookRotation(value); } }
        public Vector3 up { get { return Rotate(rotation, new Vector3(0f, 1f, 0f)); } }
        public Vector3 right { get { return Rotate(rotation, new Vector3(1f, 0f, 0f)); } }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 lp = localPosition;
            Vector3 v = Rotate(m_LocalRotation, new Vector3(p.x * m_LocalScale.x, p.y * m_LocalScale.y, p.z * m_LocalScale.z));
            v = new Vector3(v.x + lp.x, v.y + lp.y, v.z + lp.z);
            return parentTransform != null ? parentTransform.TransformPoint(v) : v;
        }
        public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = parentTransform != null ? parentTransform.InverseTransformPoint(p) : p;
            Vector3 lp = localPosition;
            v = Rotate(Inverse(m_LocalRotation), new Vector3(v.x - lp.x, v.y - lp.y, v.z - lp.z));
            return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
        }
        public Vector3 InverseTransformPoint(float x, float y, float z) { return InverseTransformPoint(new Vector3(x, y, z)); }
        public Vector3 TransformDirection(Vector3 d) { return Rotate(rotation, d); }
        public Vector3 TransformDirection(float x, float y, float z) { return TransformDirection(new Vector3(x, y, z)); }
        public Vector3 InverseTransformDirection(Vector3 d) { return Rotate(Inverse(rotation), d); }
        public Vector3 TransformVector(Vector3 v)
        {
            Vector3 s = lossyScale;
            return Rotate(rotation, new Vector3(v.x * s.x, v.y * s.y, v.z * s.z));
        }
        public Vector3 InverseTransformVector(Vector3 v)
        {
            Vector3 r = Rotate(Inverse(rotation), v); Vector3 s = lossyScale;
            return new Vector3(Div(r.x, s.x), Div(r.y, s.y), Div(r.z, s.z));
        }

        public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
        public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }
        public void Translate(Vector3 translation, Space relativeTo)
        {
            Vector3 d = relativeTo == Space.World ? translation : TransformDirection(translation);
            Vector3 p = position;
            position = new Vector3(p.x + d.x, p.y + d.y, p.z + d.z);
        }
        public void Translate(Vector3 translation, Transform relativeTo)
        {
            Vector3 d = relativeTo != null ? relativeTo.TransformDirection(translation) : translation;
            Vector3 p = position;
            position = new Vector3(p.x + d.x, p.y + d.y, p.z + d.z);
        }
        public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
        public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }
        public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Quaternion q = FromEuler(eulers);
            if (relativeTo == Space.Self) localRotation = Mul(m_LocalRotation, q);
            else rotation = Mul(q, rotation);
        }
        public void Rotate(Vector3 axis, float angle) { Rotate(axis, angle, Space.Self); }
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            Quaternion q = AxisAngle(axis, angle);
            if (relativeTo == Space.Self) localRotation = Mul(m_LocalRotation, q);
            else rotation = Mul(q, rotation);
        }
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = AxisAngle(axis, angle);
            Vector3 p = position;
            Vector3 d = Rotate(q, new Vector3(p.x - point.x, p.y - point.y, p.z - point.z));
            position = new Vector3(point.x + d.x, point.y + d.y, point.z + d.z);
            rotation = Mul(q, rotation);
        }
        public void LookAt(Transform target) { if (target != null) LookAt(target.position); }
        /// <summary>
        /// worldUp is ignored, unlike Unity, and the result always has no roll about the view
        /// direction.
        /// </summary>
        public void LookAt(Transform target, Vector3 worldUp) { if (target != null) LookAt(target.position); }
        /// <summary>
        /// worldUp is ignored here too.
        /// </summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp) { LookAt(worldPosition); }
        public void LookAt(Vector3 worldPosition)
        {
            Vector3 p = position;
            rotation = LookRotation(new Vector3(worldPosition.x - p.x, worldPosition.y - p.y, worldPosition.z - p.z));
        }

        // ---- quaternion helpers on plain fields ----
        internal static Quaternion Normalize(Quaternion q)
        {
            double m = Math.Sqrt((double)q.x * q.x + (double)q.y * q.y + (double)q.z * q.z + (double)q.w * q.w);
            if (m < 1e-12) return new Quaternion(0f, 0f, 0f, 1f);
            return new Quaternion((float)(q.x / m), (float)(q.y / m), (float)(q.z / m), (float)(q.w / m));
        }
        internal static Quaternion Mul(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        internal static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
        internal static Vector3 Rotate(Quaternion q, Vector3 v)
        {
            float x = q.x * 2f, y = q.y * 2f, z = q.z * 2f;
            float xx = q.x * x, yy = q.y * y, zz = q.z * z, xy = q.x * y, xz = q.x * z, yz = q.y * z;
            float wx = q.w * x, wy = q.w * y, wz = q.w * z;
            return new Vector3(
                (1f - (yy + zz)) * v.x + (xy - wz) * v.y + (xz + wy) * v.z,
                (xy + wz) * v.x + (1f - (xx + zz)) * v.y + (yz - wx) * v.z,
                (xz - wy) * v.x + (yz + wx) * v.y + (1f - (xx + yy)) * v.z);
        }
        internal static Quaternion AxisAngle(Vector3 axis, float angle)
        {
            double m = Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            if (m < 1e-12) return new Quaternion(0f, 0f, 0f, 1f);
            double h = angle * Math.PI / 360.0, s = Math.Sin(h) / m;
            return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(h));
        }
        // Unity's order: Z, then X, then Y.
        internal static Quaternion FromEuler(Vector3 e)
        {
            Quaternion qx = AxisAngle(new Vector3(1f, 0f, 0f), e.x);
            Quaternion qy = AxisAngle(new Vector3(0f, 1f, 0f), e.y);
            Quaternion qz = AxisAngle(new Vector3(0f, 0f, 1f), e.z);
            return Mul(Mul(qy, qx), qz);
        }
        internal static Vector3 ToEuler(Quaternion q)
        {
            double x = q.x, y = q.y, z = q.z, w = q.w;
            double sinx = 2.0 * (w * x - y * z);
            if (sinx > 1.0) sinx = 1.0; if (sinx < -1.0) sinx = -1.0;
            double ex = Math.Asin(sinx), ey, ez;
            if (Math.Abs(sinx) < 0.9999)
            {
                ey = Math.Atan2(2.0 * (w * y + x * z), 1.0 - 2.0 * (x * x + y * y));
                ez = Math.Atan2(2.0 * (w * z + x * y), 1.0 - 2.0 * (x * x + z * z));
            }
            else
            {
                ey = Math.Atan2(-2.0 * (x * z - w * y), 1.0 - 2.0 * (y * y + z * z));
                ez = 0.0;
            }
            return new Vector3(Deg(ex), Deg(ey), Deg(ez));
        }
        static float Deg(double r)
        {
            double d = r * 180.0 / Math.PI;
            d %= 360.0; if (d < 0) d += 360.0;
            if (d >= 359.9999) d = 0.0;
            return (float)d;
        }
        internal static Quaternion LookRotation(Vector3 f)
        {
            double m = Math.Sqrt(f.x * f.x + f.y * f.y + f.z * f.z);
            if (m < 1e-12) return new Quaternion(0f, 0f, 0f, 1f);
            double yaw = Math.Atan2(f.x, f.z), pitch = -Math.Asin(f.y / m);
            return FromEuler(new Vector3((float)(pitch * 180.0 / Math.PI), (float)(yaw * 180.0 / Math.PI), 0f));
        }
    }
}
