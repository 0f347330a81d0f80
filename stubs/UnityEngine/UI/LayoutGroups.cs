// Stand-in for Unity's UnityEngine.UI layout groups (LayoutGroup, HorizontalOrVerticalLayoutGroup, HorizontalLayoutGroup, VerticalLayoutGroup, GridLayoutGroup) (outside code, not rebuilt): they keep their settings; a LoopScrollRect reads the spacing and places its cells itself.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Base of the layout groups. Headless, a group does not move its children.
    /// </summary>
    public abstract class LayoutGroup : UIBehaviour
    {
        protected LayoutGroup()
        {
        }
    }

    /// <summary>
    /// A row or column of children.
    /// </summary>
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] private float m_Spacing;

        protected HorizontalOrVerticalLayoutGroup()
        {
        }

        /// <summary>
        /// Gap between neighbouring children.
        /// </summary>
        public float spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }
    }

    /// <summary>
    /// Children side by side from left to right.
    /// </summary>
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected HorizontalLayoutGroup()
        {
        }
    }

    /// <summary>
    /// Children one below another from the top.
    /// </summary>
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected VerticalLayoutGroup()
        {
        }
    }

    /// <summary>
    /// Children in a grid of equal cells.
    /// </summary>
    public class GridLayoutGroup : LayoutGroup
    {
        /// <summary>
        /// What fixes the grid's shape: nothing, the number of columns, or the number of rows.
        /// </summary>
        public enum Constraint
        {
            Flexible = 0,
            FixedColumnCount = 1,
            FixedRowCount = 2,
        }

        [SerializeField] private Vector2 m_Spacing = Vector2.zero;
        [SerializeField] private Constraint m_Constraint = Constraint.Flexible;

        protected GridLayoutGroup()
        {
        }

        /// <summary>
        /// Gap between cells, horizontally and vertically.
        /// </summary>
        public Vector2 spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }

        public Constraint constraint
        {
            get { return m_Constraint; }
            set { m_Constraint = value; }
        }
    }
}
