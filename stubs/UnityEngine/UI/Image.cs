// Stand-in for Unity's UnityEngine.UI.Image (outside code, not rebuilt): keeps its sprite, fill amount and hit-test threshold; nothing rendered.

namespace UnityEngine.UI
{
    /// <summary>
    /// Shows a sprite.
    /// </summary>
    public class Image : MaskableGraphic
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;
        [SerializeField] private float m_AlphaHitTestMinimumThreshold;
        [System.NonSerialized] private Sprite m_OverrideSprite;

        protected Image()
        {
        }

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        /// <summary>
        /// A sprite shown instead of sprite without replacing it; reads back the sprite shown.
        /// </summary>
        public Sprite overrideSprite
        {
            get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; }
            set { m_OverrideSprite = value; }
        }

        /// <summary>
        /// How much of a filled image shows, clamped to 0..1.
        /// </summary>
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); }
        }

        /// <summary>
        /// Pixels with a lower alpha let pointer input through.
        /// </summary>
        public float alphaHitTestMinimumThreshold
        {
            get { return m_AlphaHitTestMinimumThreshold; }
            set { m_AlphaHitTestMinimumThreshold = value; }
        }
    }
}
