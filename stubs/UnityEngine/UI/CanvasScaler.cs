// Stand-in for Unity's UnityEngine.UI.CanvasScaler (outside code, not rebuilt): keeps its scale settings; the headless canvas is not rescaled.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// How a canvas scales with the screen.
    /// </summary>
    public class CanvasScaler : UIBehaviour
    {
        /// <summary>
        /// Fixed pixel size, scale with the screen against a reference resolution, or fixed
        /// physical size.
        /// </summary>
        public enum ScaleMode
        {
            ConstantPixelSize = 0,
            ScaleWithScreenSize = 1,
            ConstantPhysicalSize = 2,
        }

        [SerializeField] private ScaleMode m_UiScaleMode = ScaleMode.ConstantPixelSize;
        [SerializeField] private Vector2 m_ReferenceResolution = new Vector2(800f, 600f);
        [SerializeField] private float m_MatchWidthOrHeight;

        protected CanvasScaler()
        {
        }

        public ScaleMode uiScaleMode
        {
            get { return m_UiScaleMode; }
            set { m_UiScaleMode = value; }
        }

        /// <summary>
        /// The resolution the layout was made for, in ScaleWithScreenSize mode.
        /// </summary>
        public Vector2 referenceResolution
        {
            get { return m_ReferenceResolution; }
            set { m_ReferenceResolution = value; }
        }

        /// <summary>
        /// 0 scales by width, 1 by height, between blends them.
        /// </summary>
        public float matchWidthOrHeight
        {
            get { return m_MatchWidthOrHeight; }
            set { m_MatchWidthOrHeight = value; }
        }
    }
}
