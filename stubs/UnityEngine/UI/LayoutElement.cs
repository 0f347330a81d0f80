// Stand-in for Unity's UnityEngine.UI.LayoutElement and LayoutUtility (outside code, not rebuilt): the sizes an element asks of a layout; nothing is laid out by them.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Sizes an element asks of the layout that places it; -1 means not set.
    /// </summary>
    public class LayoutElement : UIBehaviour
    {
        [SerializeField] private bool m_IgnoreLayout;
        [SerializeField] private float m_MinWidth = -1f;
        [SerializeField] private float m_MinHeight = -1f;
        [SerializeField] private float m_PreferredWidth = -1f;
        [SerializeField] private float m_PreferredHeight = -1f;

        protected LayoutElement()
        {
        }

        public virtual bool ignoreLayout
        {
            get { return m_IgnoreLayout; }
            set { m_IgnoreLayout = value; }
        }

        public virtual float minWidth
        {
            get { return m_MinWidth; }
            set { m_MinWidth = value; }
        }

        public virtual float minHeight
        {
            get { return m_MinHeight; }
            set { m_MinHeight = value; }
        }

        public virtual float preferredWidth
        {
            get { return m_PreferredWidth; }
            set { m_PreferredWidth = value; }
        }

        public virtual float preferredHeight
        {
            get { return m_PreferredHeight; }
            set { m_PreferredHeight = value; }
        }
    }

    /// <summary>
    /// Reads the sizes an element asks for. Only LayoutElement components are asked here (images
    /// and texts give no size of their own headless); an element that asks nothing gets 0.
    /// </summary>
    public static class LayoutUtility
    {
        /// <summary>
        /// The larger of the element's preferred and minimum width, 0 if none is set.
        /// </summary>
        public static float GetPreferredWidth(RectTransform rect)
        {
            return GetPreferred(rect, true);
        }

        /// <summary>
        /// The larger of the element's preferred and minimum height, 0 if none is set.
        /// </summary>
        public static float GetPreferredHeight(RectTransform rect)
        {
            return GetPreferred(rect, false);
        }

        private static float GetPreferred(RectTransform rect, bool width)
        {
            float size = 0f;
            if (rect == null)
            {
                return size;
            }
            foreach (LayoutElement element in rect.GetComponents<LayoutElement>())
            {
                if (!element.isActiveAndEnabled || element.ignoreLayout)
                {
                    continue;
                }
                float min = width ? element.minWidth : element.minHeight;
                float preferred = width ? element.preferredWidth : element.preferredHeight;
                size = System.Math.Max(size, System.Math.Max(min, preferred));
            }
            return size;
        }
    }
}
