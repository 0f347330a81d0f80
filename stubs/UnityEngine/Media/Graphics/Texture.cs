// Stand-in for Unity's UnityEngine.Texture and TextureFormat (outside code, not rebuilt): the base of every
// texture, with its size.
namespace UnityEngine
{
    public class Texture : Object
    {
        protected Texture()
        {
        }

        public virtual int width
        {
            get { return 0; }
        }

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
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }
}
