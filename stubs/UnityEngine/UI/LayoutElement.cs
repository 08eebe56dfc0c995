// Stand-in for the Unity engine: UnityEngine.UI.LayoutElement, a holder of sizes that override what the layout would compute (-1 leaves a size alone).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class LayoutElement : UIBehaviour, ILayoutElement
    {
        float m_MinWidth = -1f, m_MinHeight = -1f, m_PreferredWidth = -1f, m_PreferredHeight = -1f, m_FlexibleWidth = -1f, m_FlexibleHeight = -1f;

        /// <summary>
        /// Setting ignoreLayout or layoutPriority here does not lay the parent out again, unlike
        /// Unity, which marks the layout for rebuild.
        /// </summary>
        public virtual bool ignoreLayout { get; set; }
        public virtual float minWidth { get { return m_MinWidth; } set { m_MinWidth = value; SetDirty(); } }
        public virtual float minHeight { get { return m_MinHeight; } set { m_MinHeight = value; SetDirty(); } }
        public virtual float preferredWidth { get { return m_PreferredWidth; } set { m_PreferredWidth = value; SetDirty(); } }
        public virtual float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; SetDirty(); } }
        public virtual float flexibleWidth { get { return m_FlexibleWidth; } set { m_FlexibleWidth = value; SetDirty(); } }
        public virtual float flexibleHeight { get { return m_FlexibleHeight; } set { m_FlexibleHeight = value; SetDirty(); } }
        public virtual int layoutPriority { get; set; } = 1;
        public virtual void CalculateLayoutInputHorizontal() { }
        public virtual void CalculateLayoutInputVertical() { }

        // A change lays out the parent group again.
        protected void SetDirty()
        {
            if (gameObject == null || transform.parent == null) return;
            var group = transform.parent.GetComponent<LayoutGroup>();
            if (group != null) group.Relayout();
        }
        protected override void OnEnable() { base.OnEnable(); SetDirty(); }
    }
}
