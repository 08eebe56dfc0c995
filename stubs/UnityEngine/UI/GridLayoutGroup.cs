// Stand-in for the Unity engine: UnityEngine.UI.GridLayoutGroup, cells of a fixed size placed in rows from the upper left.
using System;

namespace UnityEngine.UI
{
    public class GridLayoutGroup : LayoutGroup
    {
        public enum Corner { UpperLeft, UpperRight, LowerLeft, LowerRight }
        public enum Axis { Horizontal, Vertical }
        public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

        /// <summary>
        /// Setting startCorner or startAxis here does not lay the group out again, unlike Unity.
        /// startAxis is never read, so cells always fill row by row, while Unity fills columns
        /// first when it is Vertical.
        /// </summary>
        [SerializeField] protected Vector2 m_CellSize = new Vector2(100f, 100f);
        [SerializeField] protected Vector2 m_Spacing = Vector2.zero;
        [SerializeField] protected Constraint m_Constraint;
        [SerializeField] protected int m_ConstraintCount = 2;

        protected GridLayoutGroup() { }

        public Corner startCorner { get; set; }
        public Axis startAxis { get; set; }
        public Vector2 cellSize { get { return m_CellSize; } set { SetProperty(ref m_CellSize, value); } }
        public Vector2 spacing { get { return m_Spacing; } set { SetProperty(ref m_Spacing, value); } }
        public Constraint constraint { get { return m_Constraint; } set { SetProperty(ref m_Constraint, value); } }
        public int constraintCount { get { return m_ConstraintCount; } set { SetProperty(ref m_ConstraintCount, Math.Max(1, value)); } }

        int Columns
        {
            get
            {
                int n = Math.Max(1, rectChildren.Count);
                if (constraint == Constraint.FixedColumnCount) return constraintCount;
                if (constraint == Constraint.FixedRowCount) return (n + constraintCount - 1) / constraintCount;
                float width = rectTransform != null ? rectTransform.rect.width : 0f;
                return Math.Max(1, Math.Min(n, (int)Math.Floor((width - padding.horizontal + spacing.x + 0.001f) / (cellSize.x + spacing.x))));
            }
        }

        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            int cols = Columns;
            float w = padding.horizontal + (cellSize.x + spacing.x) * cols - spacing.x;
            // Min and preferred width are both set from the fitted column count. Under Flexible,
            // Unity instead uses one column for the min and the rounded-up square root of the
            // child count for the preferred width.
            SetLayoutInputForAxis(w, w, -1f, 0);
        }
        public override void CalculateLayoutInputVertical()
        {
            int rows = (rectChildren.Count + Columns - 1) / Columns;
            float h = padding.vertical + (cellSize.y + spacing.y) * rows - spacing.y;
            SetLayoutInputForAxis(h, h, -1f, 1);
        }
        public override void SetLayoutHorizontal() { SetCells(0); }
        public override void SetLayoutVertical() { SetCells(1); }

        void SetCells(int axis)
        {
            int cols = Columns, rows = (rectChildren.Count + cols - 1) / cols;
            float start = GetStartOffset(axis, axis == 0 ? (cellSize.x + spacing.x) * Math.Min(cols, rectChildren.Count) - spacing.x : (cellSize.y + spacing.y) * rows - spacing.y);
            for (int i = 0; i < rectChildren.Count; i++)
            {
                int x = i % cols, y = i / cols;
                if (startCorner == Corner.UpperRight || startCorner == Corner.LowerRight) x = cols - 1 - x;
                if (startCorner == Corner.LowerLeft || startCorner == Corner.LowerRight) y = rows - 1 - y;
                if (axis == 0) SetChildAlongAxis(rectChildren[i], 0, start + (cellSize.x + spacing.x) * x, cellSize.x);
                else SetChildAlongAxis(rectChildren[i], 1, start + (cellSize.y + spacing.y) * y, cellSize.y);
            }
        }
    }
}
