// Stand-in for Unity's UnityEngine.Texture and TextureFormat (outside code, not rebuilt): the base of every
// texture, with its size.
namespace UnityEngine
{
    /// <summary>
    /// Base class of every texture; holds no pixels itself.
    /// </summary>
    public class Texture : Object
    {
        protected Texture()
        {
        }

        /// <summary>Width in pixels.</summary>
        public virtual int width
        {
            get { return 0; }
        }

        /// <summary>Height in pixels.</summary>
        public virtual int height
        {
            get { return 0; }
        }
    }

    /// <summary>
    /// Pixel layouts a texture can have (Unity's numbering).
    /// </summary>
    public enum TextureFormat
    {
        Alpha8 = 1,
        ARGB4444 = 2,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }
}
