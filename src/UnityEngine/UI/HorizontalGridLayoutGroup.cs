using UnityEngine;

namespace UnityEngine.UI
{
    [AddComponentMenu("Layout/Horizontal Grid Layout Group", 152)]
    public class HorizontalGridLayoutGroup : LayoutGroup
    {
        [SerializeField] protected Vector2 m_Spacing = Vector2.zero;

        protected HorizontalGridLayoutGroup() { }

        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { SetProperty(ref m_Spacing, value); }
        }

        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            CalcAlongAxis(0);

        }

        public override void CalculateLayoutInputVertical()
        {
            CalcAlongAxis(1);
        }

        /// <summary>
        /// Wraps children left to right into rows; min and preferred are each summed per row and
        /// the widest row and sum of row heights are kept.
        /// </summary>
        protected void CalcAlongAxis(int axis)
        {
            Vector2 totalPreferredSize = Vector2.zero;
            Vector2 totalMinSize = Vector2.zero;

            Vector2 rowSize = Vector2.zero;
            Vector2 rowMinSize = Vector2.zero;
            Vector2 childSize = Vector2.zero;

            Vector2 actualRowSize = Vector2.zero;
            Vector2 actualRowMinSize = Vector2.zero;

            // Vertical padding is counted once up front; horizontal padding is added per row
            // width.
            totalPreferredSize.y = padding.vertical;
            totalMinSize.y = padding.vertical;


            // Uses the current rect width, so the result depends on the last applied size and can
            // change after a resize.
            float parentWidth = rectTransform.rect.size.x - padding.horizontal;

            // Iterate through all children
            int i;
            for (i = 0; i < rectChildren.Count; i++)
            {
                RectTransform child = rectChildren[i];

                childSize.x = LayoutUtility.GetMinSize(child, 0);
                childSize.y = LayoutUtility.GetMinSize(child, 1);

                float childWidth = LayoutUtility.GetPreferredSize(child, 0);
                float childHeight = LayoutUtility.GetPreferredSize(child, 1);


                // Enough space for another child on the row?
                if (parentWidth < rowSize.x + childSize.x || parentWidth < actualRowSize.x + childWidth)
                {
                    // Nope - Move to next row, then add another
                    rowSize.x = Mathf.Max(0, rowSize.x - spacing.x);
                    // Trailing spacing is subtracted before comparing, so a row of widths 40 and
                    // 60 with spacing 10 counts as 110, not 120.
                    totalPreferredSize.x = Mathf.Max(totalPreferredSize.x, rowSize.x + padding.horizontal);
                    totalPreferredSize.y += rowSize.y + spacing.y;

                    actualRowSize.x = Mathf.Max(0, actualRowSize.x - spacing.x);
                    totalMinSize.x = Mathf.Max(totalMinSize.x, actualRowSize.x + padding.horizontal);
                    totalMinSize.y += actualRowSize.y + spacing.y;

                    // Reset our row with
                    rowSize.x = rowSize.y = 0;
                    actualRowSize.x = actualRowSize.y = 0;
                }

                // Add the next child to our row
                rowSize.x += childSize.x + spacing.x;
                rowSize.y = Mathf.Max(rowSize.y, childSize.y);

                actualRowSize.x += childWidth + spacing.x;
                actualRowSize.y = Mathf.Max(actualRowSize.y, childHeight);
            }

            // Add the last row 
            rowSize.x = Mathf.Max(0, rowSize.x - spacing.x);
            totalPreferredSize.x = Mathf.Max(totalPreferredSize.x, rowSize.x + padding.horizontal);
            totalPreferredSize.y += rowSize.y + spacing.y;

            actualRowSize.x = Mathf.Max(0, actualRowSize.x - spacing.x);
            totalMinSize.x = Mathf.Max(totalMinSize.x, actualRowSize.x + padding.horizontal);
            totalMinSize.y += actualRowSize.y + spacing.y;

            // The extra spacing at the end is not required
            totalPreferredSize.y -= spacing.y;
            totalMinSize.y -= spacing.y;

            // Set layout input, we're willing to use our preferred size as our prefferred value and set min to the remaining space
            if (axis == 0)
            {
                // Min is raised to at least preferred so the parent never shrinks below the
                // wrapped preferred size.
                totalMinSize.x = Mathf.Max(totalPreferredSize.x, totalMinSize.x);
                SetLayoutInputForAxis(totalPreferredSize.x, totalMinSize.x, 0, axis);
            }
            else
            {
                totalMinSize.y = Mathf.Max(totalPreferredSize.y, totalMinSize.y);
                SetLayoutInputForAxis(totalPreferredSize.y, totalMinSize.y, 0, axis);
            }
        }

        public override void SetLayoutHorizontal()
        {
            SetCellsAlongAxis(0);
        }

        public override void SetLayoutVertical()
        {
            SetCellsAlongAxis(1);
        }

        /// <summary>
        /// Runs once per axis but repeats the same row wrapping each time, so both passes must
        /// agree on where rows break.
        /// </summary>
        private void SetCellsAlongAxis(int axis)
        {
            // Recalc, Just in case the flexability of the children changed
            Vector2 childSize = Vector2.zero;
            Vector2 rowSize = Vector2.zero;

            Vector2 size = rectTransform.rect.size;

            Vector2 startPos = new Vector2(padding.left, padding.top);

            // If our area is fixed but our minimum vary than we need to recalc our start offset. 
            if (flexibleWidth == 0 && preferredWidth < size.x)
                startPos.x = GetStartOffset(0, preferredWidth - padding.horizontal);

            if (flexibleHeight == 0 && preferredHeight < size.y)
                startPos.y = GetStartOffset(1, preferredHeight - padding.vertical);


            // Respect min width to avoid a absurd layout that causes RowSize.x to be only 1px or the like
            float parentWidth = Mathf.Min(size.x, preferredWidth);

            float maxRowHeight = 0;
            float x = startPos.x;

            for (int i = 0; i < rectChildren.Count; i++)
            {
                RectTransform child = rectChildren[i];

                childSize.x = LayoutUtility.GetMinSize(child, 0);
                childSize.y = LayoutUtility.GetMinSize(child, 1);
                rowSize.x = LayoutUtility.GetPreferredSize(child, 0);
                rowSize.y = LayoutUtility.GetPreferredSize(child, 1);

                rowSize.x = Mathf.Max(childSize.x, rowSize.x);
                rowSize.y = Mathf.Max(childSize.y, rowSize.y);

                // Is next cell going to be within bounds?
                if (parentWidth < startPos.x + rowSize.x + padding.right)
                {
                    // Nope, move to next row
                    if (flexibleWidth == 0 && preferredWidth < size.x)
                        startPos.x = GetStartOffset(0, preferredWidth - padding.horizontal);
                    else
                        startPos.x = x;

                    // An empty row adds no spacing, so the first wrap does not push the first row
                    // down.
                    startPos.y += maxRowHeight > 0 ? maxRowHeight + spacing.y : 0;
                    maxRowHeight = 0;
                }

                // Set the next cell
                SetChildAlongAxis(child, axis, axis == 0 ? startPos.x : startPos.y, axis == 0 ? rowSize.x : rowSize.y);

                // move right and update row height
                startPos.x += rowSize.x + spacing.x;
                maxRowHeight = Mathf.Max(maxRowHeight, rowSize.y);
            }
        }
    }

}
