// Stand-in for Unity's UnityEngine.UI layout groups (LayoutGroup, HorizontalOrVerticalLayoutGroup, HorizontalLayoutGroup, GridLayoutGroup) (outside code, not rebuilt): they keep their settings; a horizontal group lines its children up; a LoopScrollRect reads the spacing and places its cells itself.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : UIBehaviour
    {
        protected LayoutGroup()
        {
        }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] private float m_Spacing;

        protected HorizontalOrVerticalLayoutGroup()
        {
        }

        public float spacing
        {
            get { return m_Spacing; }
            set { m_Spacing = value; }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected HorizontalLayoutGroup()
        {
        }

        /// <summary>
        /// Unity's layout pass: the active children side by side from the left edge, each as wide
        /// as its preferred width (its own width without one), spacing apart. A loop scroll rect
        /// places its cells itself.
        /// </summary>
        protected virtual void LateUpdate()
        {
            RectTransform rt = transform as RectTransform;
            if (rt == null || GetComponentInParent<LoopScrollRect>() != null) return;
            float x = rt.rect.xMin;
            foreach (Transform child in transform)
            {
                RectTransform c = child as RectTransform;
                if (c == null || !child.gameObject.activeSelf) continue;
                float w = LayoutUtility.GetPreferredWidth(c);
                if (w <= 0f) w = c.rect.width;
                c.anchoredPosition = new Vector2(x + w * c.pivot.x, c.anchoredPosition.y);
                x += w + spacing;
            }
        }
    }

    public class GridLayoutGroup : LayoutGroup
    {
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
