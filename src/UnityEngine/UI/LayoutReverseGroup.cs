/*
 * Lays out children in a single row or column, walking rectChildren from last to first, so the
 * last child is placed at the start. The abstract base does all the work: CalcAlongAxis reports
 * min, preferred and flexible totals for one axis, and SetChildrenAlongAxis positions children
 * using those totals. The two subclasses only route Unity's four layout callbacks to these
 * methods, passing isVertical as false or true.
 */
using UnityEngine;

namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalReverseLayoutGroup : LayoutGroup
    {
        /// <summary>
        /// Gap between neighbouring children along the main axis only; it is not applied on the
        /// cross axis.
        /// </summary>
        [SerializeField]
        protected float m_Spacing = 0;

        /// <summary>
        /// When set, each child's flexible width is raised to at least 1 in both calculation and
        /// placement.
        /// </summary>
        [SerializeField]
        protected bool m_ChildForceExpandWidth = true;

        [SerializeField]
        protected bool m_ChildForceExpandHeight = true;

        protected HorizontalOrVerticalReverseLayoutGroup()
        { }

        public float spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }
        public bool childForceExpandWidth { get { return m_ChildForceExpandWidth; } set { SetProperty(ref m_ChildForceExpandWidth, value); } }
        public bool childForceExpandHeight { get { return m_ChildForceExpandHeight; } set { SetProperty(ref m_ChildForceExpandHeight, value); } }

        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            float combinedPadding = (axis == 0 ? padding.horizontal : padding.vertical);

            float totalMin = combinedPadding;
            float totalPreferred = totalMin;
            float totalFlexible = 0;

            // True when axis is the cross axis: axis 1 for a horizontal group and axis 0 for a
            // vertical one. Cross-axis totals keep the largest child plus padding, while main-axis
            // totals add up children and spacing.
            bool alongOtherAxis = (isVertical ^ (axis == 1));
            for (int i = rectChildren.Count - 1; 0 <= i; i--)
            {
                RectTransform child = rectChildren[i];
                float min = LayoutUtility.GetMinSize(child, axis);
                float preferred = LayoutUtility.GetPreferredSize(child, axis);
                float flexible = LayoutUtility.GetFlexibleSize(child, axis);

                if (axis == 0 ? childForceExpandWidth : childForceExpandHeight)
                    flexible = Mathf.Max(flexible, 1);

                if (alongOtherAxis)
                {
                    totalMin = Mathf.Max(min + combinedPadding, totalMin);
                    totalPreferred = Mathf.Max(preferred + combinedPadding, totalPreferred);
                    totalFlexible = Mathf.Max(flexible, totalFlexible);
                }
                else
                {
                    totalMin += min + spacing;
                    totalPreferred += preferred + spacing;
                    totalFlexible += flexible;
                }
            }

            // The loop adds spacing after every child, so one gap is removed; for example, 3
            // children with spacing 5 keep 10 of the 15 added.
            if (!alongOtherAxis && rectChildren.Count > 0)
            {
                totalMin -= spacing;
                totalPreferred -= spacing;
            }
            // Keeps preferred from falling below min, which Unity's layout input expects.
            totalPreferred = Mathf.Max(totalMin, totalPreferred);
            SetLayoutInputForAxis(totalMin, totalPreferred, totalFlexible, axis);
        }

        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            float size = rectTransform.rect.size[axis];
            bool alongOtherAxis = (isVertical ^ (axis == 1));
            if (alongOtherAxis)
            {
                float innerSize = size - (axis == 0 ? padding.horizontal : padding.vertical);
                for (int i = rectChildren.Count - 1; 0 <= i; i--)
                {
                    RectTransform child = rectChildren[i];
                    float min = LayoutUtility.GetMinSize(child, axis);
                    float preferred = LayoutUtility.GetPreferredSize(child, axis);
                    float flexible = LayoutUtility.GetFlexibleSize(child, axis);

                    if (axis == 0 ? childForceExpandWidth : childForceExpandHeight)
                        flexible = Mathf.Max(flexible, 1);

                    // The size is the inner size clamped between min and either the full rect
                    // size, when flexible, or the preferred size. For example, inner 80, min 20,
                    // preferred 50 and not flexible gives 50.
                    float requiredSpace = Mathf.Clamp(innerSize, min, flexible > 0 ? size : preferred);
                    float startOffset = GetStartOffset(axis, requiredSpace);
                    SetChildAlongAxis(child, axis, startOffset, requiredSpace);
                }
            }
            else
            {
                float pos = (axis == 0 ? padding.left : padding.top);
                // With no flexible children and spare room, the start position follows
                // childAlignment instead of the leading padding.
                if (GetTotalFlexibleSize(axis) == 0 && GetTotalPreferredSize(axis) < size)
                    pos = GetStartOffset(axis, GetTotalPreferredSize(axis) - (axis == 0 ? padding.horizontal : padding.vertical));

                float minMaxLerp = 0;
                // Scales children between min and preferred by the space available. For example,
                // min total 100, preferred total 200 and size 150 give 0.5, so a child with min 20
                // and preferred 60 gets 40. This is skipped when the totals are equal, which would
                // divide by zero.
                if (GetTotalMinSize(axis) != GetTotalPreferredSize(axis))
                    minMaxLerp = Mathf.Clamp01((size - GetTotalMinSize(axis)) / (GetTotalPreferredSize(axis) - GetTotalMinSize(axis)));

                float extraFlexSpace = 0;
                // Space beyond the preferred total is shared per flexible unit; for example, size
                // 300, preferred 200 and total flexible 2 give 50 per unit.
                if (size > GetTotalPreferredSize(axis) && GetTotalFlexibleSize(axis) > 0)
                    extraFlexSpace = (size - GetTotalPreferredSize(axis)) / GetTotalFlexibleSize(axis);

                // Starting from the last child places it at pos first, and each earlier child
                // follows after the previous size plus spacing.
                for (int i = rectChildren.Count - 1; 0 <= i; i--)
                {
                    RectTransform child = rectChildren[i];
                    float min = LayoutUtility.GetMinSize(child, axis);
                    float preferred = LayoutUtility.GetPreferredSize(child, axis);
                    float flexible = LayoutUtility.GetFlexibleSize(child, axis);

                    if (axis == 0 ? childForceExpandWidth : childForceExpandHeight)
                        flexible = Mathf.Max(flexible, 1);

                    float childSize = Mathf.Lerp(min, preferred, minMaxLerp);
                    childSize += flexible * extraFlexSpace;
                    SetChildAlongAxis(child, axis, pos, childSize);
                    pos += childSize + spacing;
                }
            }
        }
    }


    [AddComponentMenu("Layout/Horizontal Reverse Layout Group", 150)]
    public class HorizontalReverseLayoutGroup : HorizontalOrVerticalReverseLayoutGroup
    {
        protected HorizontalReverseLayoutGroup()
        {}

        /// <summary>
        /// The base call lets LayoutGroup rebuild rectChildren. The vertical pass has no such call
        /// and uses that list, since Unity runs horizontal layout input before vertical.
        /// </summary>
        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            CalcAlongAxis(0, false);
        }

        public override void CalculateLayoutInputVertical()
        {
            CalcAlongAxis(1, false);
        }

        public override void SetLayoutHorizontal()
        {
            SetChildrenAlongAxis(0, false);
        }

        public override void SetLayoutVertical()
        {
            SetChildrenAlongAxis(1, false);
        }
    }


    [AddComponentMenu("Layout/Vertical Reverse Layout Group", 151)]
    public class VerticalReverseLayoutGroup : HorizontalOrVerticalReverseLayoutGroup {
        protected VerticalReverseLayoutGroup()
        {}

        /// <summary>
        /// Same pass order as the horizontal group; isVertical true makes axis 1 the main axis.
        /// </summary>
        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            CalcAlongAxis(0, true);
        }

        public override void CalculateLayoutInputVertical()
        {
            CalcAlongAxis(1, true);
        }

        public override void SetLayoutHorizontal()
        {
            SetChildrenAlongAxis(0, true);
        }

        public override void SetLayoutVertical()
        {
            SetChildrenAlongAxis(1, true);
        }
    }
}
