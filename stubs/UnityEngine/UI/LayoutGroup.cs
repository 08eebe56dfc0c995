// Stand-in for the Unity engine: UnityEngine.UI.LayoutGroup, the base of the layout groups. A change
// (SetProperty, enabling, children changing) lays the group out at once, horizontal pass then vertical.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement
    {
        [SerializeField] protected RectOffset m_Padding = new RectOffset();
        [SerializeField] protected TextAnchor m_ChildAlignment = TextAnchor.UpperLeft;
        readonly List<RectTransform> m_RectChildren = new List<RectTransform>();
        Vector2 m_TotalMinSize, m_TotalPreferredSize, m_TotalFlexibleSize;
        bool laying;

        protected LayoutGroup() { }

        public RectOffset padding { get { return m_Padding; } set { SetProperty(ref m_Padding, value); } }
        public TextAnchor childAlignment { get { return m_ChildAlignment; } set { SetProperty(ref m_ChildAlignment, value); } }
        protected RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
        protected List<RectTransform> rectChildren { get { return m_RectChildren; } }

        // Gathers the active children that take part in the layout.
        public virtual void CalculateLayoutInputHorizontal()
        {
            m_RectChildren.Clear();
            var rt = rectTransform;
            if (rt == null) return;
            for (int i = 0; i < rt.childCount; i++)
            {
                var child = rt.GetChild(i) as RectTransform;
                if (child == null || !child.gameObject.activeInHierarchy) continue;
                var le = child.GetComponent<LayoutElement>();
                // Only a LayoutElement can exclude a child here, while Unity skips a child when
                // any active ILayoutIgnorer on it asks to be ignored.
                if (le != null && le.isActiveAndEnabled && le.ignoreLayout) continue;
                m_RectChildren.Add(child);
            }
        }
        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutHorizontal();
        public abstract void SetLayoutVertical();

        public virtual float minWidth { get { return GetTotalMinSize(0); } }
        public virtual float preferredWidth { get { return GetTotalPreferredSize(0); } }
        public virtual float flexibleWidth { get { return GetTotalFlexibleSize(0); } }
        public virtual float minHeight { get { return GetTotalMinSize(1); } }
        public virtual float preferredHeight { get { return GetTotalPreferredSize(1); } }
        public virtual float flexibleHeight { get { return GetTotalFlexibleSize(1); } }
        public virtual int layoutPriority { get { return 0; } }

        protected float GetTotalMinSize(int axis) { return m_TotalMinSize[axis]; }
        protected float GetTotalPreferredSize(int axis) { return m_TotalPreferredSize[axis]; }
        protected float GetTotalFlexibleSize(int axis) { return m_TotalFlexibleSize[axis]; }

        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
        {
            m_TotalMinSize[axis] = totalMin;
            m_TotalPreferredSize[axis] = totalPreferred;
            m_TotalFlexibleSize[axis] = totalFlexible;
        }

        // Where the children start on an axis so that the space they need sits as childAlignment says.
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float required = requiredSpaceWithoutPadding + (axis == 0 ? padding.horizontal : padding.vertical);
            float available = rectTransform != null ? rectTransform.rect.size[axis] : 0f;
            float alignment = axis == 0 ? ((int)childAlignment % 3) * 0.5f : ((int)childAlignment / 3) * 0.5f;
            return (axis == 0 ? padding.left : padding.top) + (available - required) * alignment;
        }

        // Places a child at pos from the left (axis 0) or top (axis 1) edge of this rect, with the given size.
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null) return;
            Vector2 aMin = rect.anchorMin, aMax = rect.anchorMax, sd = rect.sizeDelta, ap = rect.anchoredPosition;
            if (axis == 0)
            {
                aMin.x = aMax.x = 0f; sd.x = size; ap.x = pos + size * rect.pivot.x;
            }
            else
            {
                aMin.y = aMax.y = 1f; sd.y = size; ap.y = -(pos + size * (1f - rect.pivot.y));
            }
            rect.anchorMin = aMin; rect.anchorMax = aMax; rect.sizeDelta = sd; rect.anchoredPosition = ap;
        }
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos) { SetChildAlongAxis(rect, axis, pos, rect != null ? rect.sizeDelta[axis] : 0f); }

        protected void SetProperty<T>(ref T currentValue, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(currentValue, newValue)) return;
            currentValue = newValue;
            SetDirty();
        }

        protected void SetDirty() { if (IsActive()) Relayout(); }

        internal void Relayout()
        {
            if (laying || rectTransform == null) return;
            laying = true;
            try
            {
                // Only this group's own inputs are computed here. Unity first computes the inputs
                // of every layout element below the group, so here a nested group reports the
                // sizes from its own last layout.
                CalculateLayoutInputHorizontal();
                SetLayoutHorizontal();
                CalculateLayoutInputVertical();
                SetLayoutVertical();
            }
            finally { laying = false; }
        }

        protected override void OnEnable() { base.OnEnable(); SetDirty(); }
        protected override void OnRectTransformDimensionsChange() { SetDirty(); }
        protected virtual void OnTransformChildrenChanged() { SetDirty(); }
    }
}
