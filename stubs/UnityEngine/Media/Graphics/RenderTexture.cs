// Stand-in for Unity's UnityEngine.RenderTexture (outside code, not rebuilt): a render target whose pixels
// stay blank, since nothing is drawn headless; RenderTexture.active is what ReadPixels reads.
namespace UnityEngine
{
    /// <summary>
    /// A texture cameras render into. Headless it keeps blank (transparent black) pixels.
    /// </summary>
    public class RenderTexture : Texture
    {
        readonly int m_Width;
        readonly int m_Height;

        /// <summary>The render target ReadPixels reads from; null means the screen.</summary>
        public static RenderTexture active { get; set; }

        public RenderTexture(int width, int height, int depth)
        {
            m_Width = width;
            m_Height = height;
        }

        public override int width
        {
            get { return m_Width; }
        }

        public override int height
        {
            get { return m_Height; }
        }
    }
}
