// Stand-in for Unity's UnityEngine.Renderer and SpriteRenderer (outside code, not rebuilt): what is drawn and
// in what order, kept as plain values; nothing is drawn headless.
namespace UnityEngine
{
    /// <summary>
    /// Draws its object; keeps its material, sorting order and enabled flag.
    /// </summary>
    public class Renderer : Component
    {
        [SerializeField] Material m_Shared;
        bool m_OwnsInstance;

        /// <summary>Whether the object is drawn.</summary>
        [field: SerializeField]
        public bool enabled { get; set; } = true;

        /// <summary>Draw order within its sorting layer.</summary>
        [field: SerializeField]
        public int sortingOrder { get; set; }

        /// <summary>The material, shared with other renderers that use it.</summary>
        public Material sharedMaterial
        {
            get { return m_Shared; }
            set { m_Shared = value; m_OwnsInstance = false; }
        }

        /// <summary>
        /// This renderer's own material: on first read a shared material is copied, as Unity does,
        /// so changes reach only this renderer.
        /// </summary>
        public Material material
        {
            get
            {
                if (m_Shared != null && !m_OwnsInstance)
                {
                    m_Shared = new Material(m_Shared);
                    m_Shared.name += " (Instance)";
                    m_OwnsInstance = true;
                }
                return m_Shared;
            }
            set { m_Shared = value; m_OwnsInstance = true; }
        }
    }

    /// <summary>
    /// Draws a sprite tinted with a colour.
    /// </summary>
    public class SpriteRenderer : Renderer
    {
        [field: SerializeField]
        public Sprite sprite { get; set; }

        [field: SerializeField]
        public Color color { get; set; } = Color.white;
    }
}
