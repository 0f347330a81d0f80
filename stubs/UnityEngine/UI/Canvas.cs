// Stand-in for Unity's UnityEngine.Canvas and RenderMode (outside code, not rebuilt): keeps its render settings and sorting; nothing rendered.

namespace UnityEngine
{
    /// <summary>
    /// How a canvas is placed: over the screen, in front of a camera, or in the world.
    /// </summary>
    public enum RenderMode
    {
        ScreenSpaceOverlay = 0,
        ScreenSpaceCamera = 1,
        WorldSpace = 2,
    }

    /// <summary>
    /// The root area UI elements are drawn in. Here it only keeps its settings.
    /// </summary>
    public sealed class Canvas : Behaviour
    {
        [SerializeField] private RenderMode m_RenderMode = RenderMode.ScreenSpaceOverlay;
        [SerializeField] private Camera m_Camera;
        [SerializeField] private float m_PlaneDistance = 100f;
        [SerializeField] private bool m_OverrideSorting;
        [SerializeField] private int m_SortingOrder;

        public RenderMode renderMode
        {
            get { return m_RenderMode; }
            set { m_RenderMode = value; }
        }

        /// <summary>
        /// The camera a ScreenSpaceCamera canvas is drawn by.
        /// </summary>
        public Camera worldCamera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }

        /// <summary>
        /// Distance from the camera of a ScreenSpaceCamera canvas.
        /// </summary>
        public float planeDistance
        {
            get { return m_PlaneDistance; }
            set { m_PlaneDistance = value; }
        }

        /// <summary>
        /// When true a nested canvas uses its own sortingOrder instead of its parent's.
        /// </summary>
        public bool overrideSorting
        {
            get { return m_OverrideSorting; }
            set { m_OverrideSorting = value; }
        }

        /// <summary>
        /// Draw order among canvases; higher draws on top.
        /// </summary>
        public int sortingOrder
        {
            get { return m_SortingOrder; }
            set { m_SortingOrder = value; }
        }
    }
}
