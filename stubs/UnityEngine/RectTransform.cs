// Stand-in for the Unity engine: UnityEngine.RectTransform, a transform with a rectangle, held as values.
using System;

namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchoredPosition = new Vector2(0f, 0f);
        Vector2 m_SizeDelta = new Vector2(100f, 100f);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        public delegate void ReapplyDrivenProperties(RectTransform driven);
        public static event ReapplyDrivenProperties reapplyDrivenProperties;

        public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }
        public enum Axis { Horizontal = 0, Vertical = 1 }

        public RectTransform() { }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            RectTransform r = other as RectTransform;
            if (r != null)
            {
                m_AnchorMin = r.m_AnchorMin; m_AnchorMax = r.m_AnchorMax; m_AnchoredPosition = r.m_AnchoredPosition;
                m_SizeDelta = r.m_SizeDelta; m_Pivot = r.m_Pivot;
            }
            else
            {
                m_AnchoredPosition = new Vector2(other.m_LocalPosition.x, other.m_LocalPosition.y);
            }
        }

        internal override void CopyValues(Transform other)
        {
            base.CopyValues(other);
            RectTransform r = other as RectTransform;
            if (r == null) return;
            m_AnchorMin = r.m_AnchorMin; m_AnchorMax = r.m_AnchorMax; m_AnchoredPosition = r.m_AnchoredPosition;
            m_SizeDelta = r.m_SizeDelta; m_Pivot = r.m_Pivot;
        }

        Vector2 ParentSize()
        {
            RectTransform p = parentTransform as RectTransform;
            if (p == null) return new Vector2(0f, 0f);
            Rect r = p.rect;
            return new Vector2(r.width, r.height);
        }
        Vector2 ParentMin()
        {
            RectTransform p = parentTransform as RectTransform;
            if (p == null) return new Vector2(0f, 0f);
            Rect r = p.rect;
            return new Vector2(r.x, r.y);
        }
        Vector2 AnchorReference()
        {
            Vector2 size = ParentSize(), min = ParentMin();
            float ax = m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x;
            float ay = m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y;
            return new Vector2(min.x + size.x * ax, min.y + size.y * ay);
        }

        internal override Vector3 GetLocalPosition()
        {
            Vector2 a = AnchorReference();
            return new Vector3(a.x + m_AnchoredPosition.x, a.y + m_AnchoredPosition.y, m_LocalPosition.z);
        }
        internal override void SetLocalPosition(Vector3 v)
        {
            Vector2 a = AnchorReference();
            m_AnchoredPosition = new Vector2(v.x - a.x, v.y - a.y);
            m_LocalPosition = v;
        }

        public Vector2 anchorMin { get { return m_AnchorMin; } set { if (m_AnchorMin.x == value.x && m_AnchorMin.y == value.y) return; m_AnchorMin = value; Changed(); } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { if (m_AnchorMax.x == value.x && m_AnchorMax.y == value.y) return; m_AnchorMax = value; Changed(); } }
        public Vector2 anchoredPosition { get { return m_AnchoredPosition; } set { m_AnchoredPosition = value; hasChanged = true; } }
        public Vector3 anchoredPosition3D
        {
            get { return new Vector3(m_AnchoredPosition.x, m_AnchoredPosition.y, m_LocalPosition.z); }
            set { m_AnchoredPosition = new Vector2(value.x, value.y); m_LocalPosition = new Vector3(m_LocalPosition.x, m_LocalPosition.y, value.z); hasChanged = true; }
        }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { if (m_SizeDelta.x == value.x && m_SizeDelta.y == value.y) return; m_SizeDelta = value; Changed(); } }
        public Vector2 pivot { get { return m_Pivot; } set { if (m_Pivot.x == value.x && m_Pivot.y == value.y) return; m_Pivot = value; Changed(); } }
        /// <summary>
        /// Always null in this stub, so no layout component is ever reported as driving this rect;
        /// Unity returns the driving object when there is one.
        /// </summary>
        public Object drivenByObject { get { return null; } }

        // A root canvas covers the screen, as Unity drives its RectTransform.
        bool IsRootCanvas()
        {
            if (parentTransform is RectTransform || gameObject == null) return false;
            foreach (Component c in gameObject.components)
                for (System.Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
                    if (t.Name == "Canvas" && t.Namespace == "UnityEngine") return true;
            return false;
        }

        public Rect rect
        {
            get
            {
                if (IsRootCanvas()) return new Rect(-m_Pivot.x * Screen.width, -m_Pivot.y * Screen.height, Screen.width, Screen.height);
                Vector2 ps = ParentSize();
                float w = ps.x * (m_AnchorMax.x - m_AnchorMin.x) + m_SizeDelta.x;
                float h = ps.y * (m_AnchorMax.y - m_AnchorMin.y) + m_SizeDelta.y;
                return new Rect(-m_Pivot.x * w, -m_Pivot.y * h, w, h);
            }
        }

        public Vector2 offsetMin
        {
            get { return new Vector2(m_AnchoredPosition.x - m_SizeDelta.x * m_Pivot.x, m_AnchoredPosition.y - m_SizeDelta.y * m_Pivot.y); }
            set
            {
                Vector2 cur = offsetMin;
                float ox = value.x - cur.x, oy = value.y - cur.y;
                m_SizeDelta = new Vector2(m_SizeDelta.x - ox, m_SizeDelta.y - oy);
                m_AnchoredPosition = new Vector2(m_AnchoredPosition.x + ox * (1f - m_Pivot.x), m_AnchoredPosition.y + oy * (1f - m_Pivot.y));
                Changed();
            }
        }
        public Vector2 offsetMax
        {
            get { return new Vector2(m_AnchoredPosition.x + m_SizeDelta.x * (1f - m_Pivot.x), m_AnchoredPosition.y + m_SizeDelta.y * (1f - m_Pivot.y)); }
            set
            {
                Vector2 cur = offsetMax;
                float ox = value.x - cur.x, oy = value.y - cur.y;
                m_SizeDelta = new Vector2(m_SizeDelta.x + ox, m_SizeDelta.y + oy);
                m_AnchoredPosition = new Vector2(m_AnchoredPosition.x + ox * m_Pivot.x, m_AnchoredPosition.y + oy * m_Pivot.y);
                Changed();
            }
        }

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            Vector2 ps = ParentSize();
            if (axis == Axis.Horizontal) m_SizeDelta = new Vector2(size - ps.x * (m_AnchorMax.x - m_AnchorMin.x), m_SizeDelta.y);
            else m_SizeDelta = new Vector2(m_SizeDelta.x, size - ps.y * (m_AnchorMax.y - m_AnchorMin.y));
            Changed();
        }

        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = (edge == Edge.Top || edge == Edge.Bottom) ? 1 : 0;
            bool end = edge == Edge.Top || edge == Edge.Right;
            float anchor = end ? 1f : 0f;
            if (axis == 0) { m_AnchorMin = new Vector2(anchor, m_AnchorMin.y); m_AnchorMax = new Vector2(anchor, m_AnchorMax.y); }
            else { m_AnchorMin = new Vector2(m_AnchorMin.x, anchor); m_AnchorMax = new Vector2(m_AnchorMax.x, anchor); }
            if (axis == 0) m_SizeDelta = new Vector2(size, m_SizeDelta.y); else m_SizeDelta = new Vector2(m_SizeDelta.x, size);
            float p = axis == 0 ? m_Pivot.x : m_Pivot.y;
            float pos = end ? -inset - size * (1f - p) : inset + size * p;
            if (axis == 0) m_AnchoredPosition = new Vector2(pos, m_AnchoredPosition.y); else m_AnchoredPosition = new Vector2(m_AnchoredPosition.x, pos);
            Changed();
        }

        public void GetLocalCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4) { Debug.LogError("Calling GetLocalCorners with an array that is null or has less than 4 elements."); return; }
            Rect r = rect;
            fourCornersArray[0] = new Vector3(r.x, r.y, 0f);
            fourCornersArray[1] = new Vector3(r.x, r.y + r.height, 0f);
            fourCornersArray[2] = new Vector3(r.x + r.width, r.y + r.height, 0f);
            fourCornersArray[3] = new Vector3(r.x + r.width, r.y, 0f);
        }

        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            if (fourCornersArray == null || fourCornersArray.Length < 4) { Debug.LogError("Calling GetWorldCorners with an array that is null or has less than 4 elements."); return; }
            GetLocalCorners(fourCornersArray);
            for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(fourCornersArray[i]);
        }

        /// <summary>
        /// Empty in this stub; rect and positions are worked out on every read. Unity recalculates
        /// driven layout here.
        /// </summary>
        public void ForceUpdateRectTransforms() { }

        void Changed()
        {
            hasChanged = true;
            if (gameObject != null && !gameObject.destroyed)
                foreach (Component c in gameObject.components.ToArray())
                    if (c.awoken && c is MonoBehaviour) Engine.CallMessage(c, "OnRectTransformDimensionsChange");
        }
    }
}
