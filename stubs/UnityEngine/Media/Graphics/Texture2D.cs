// Stand-in for Unity's UnityEngine.Texture2D (outside code, not rebuilt): keeps real pixels in memory, reads
// pixels from the active render texture, and writes and reads real PNG files.
using System;

namespace UnityEngine
{
    /// <summary>
    /// A texture with pixels in memory. Rows are stored bottom row first, as Unity has them.
    /// </summary>
    public class Texture2D : Texture
    {
        int m_Width;
        int m_Height;
        TextureFormat m_Format;
        // Four bytes (RGBA) per pixel whatever the format, bottom row first.
        byte[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = Math.Max(0, width);
            m_Height = Math.Max(0, height);
            m_Format = textureFormat;
            m_Pixels = new byte[m_Width * m_Height * 4];
        }

        public override int width
        {
            get { return m_Width; }
        }

        public override int height
        {
            get { return m_Height; }
        }

        /// <summary>
        /// Copies a rectangle of the active render texture (or of the screen when none is active)
        /// into this texture at (destX, destY); pixels that fall outside the texture are skipped.
        /// Nothing is drawn headless: a render texture is transparent black, the screen opaque black.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            byte alpha = RenderTexture.active != null ? (byte)0 : (byte)255;
            int w = (int)source.width;
            int h = (int)source.height;
            for (int y = destY; y < destY + h; y++)
            {
                if (y < 0 || y >= m_Height) continue;
                for (int x = destX; x < destX + w; x++)
                {
                    if (x < 0 || x >= m_Width) continue;
                    int d = (y * m_Width + x) * 4;
                    m_Pixels[d] = 0;
                    m_Pixels[d + 1] = 0;
                    m_Pixels[d + 2] = 0;
                    m_Pixels[d + 3] = alpha;
                }
            }
        }

        /// <summary>
        /// Uploads the pixels to the graphics card in Unity; nothing to do headless.
        /// </summary>
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
        {
        }

        /// <summary>
        /// A PNG file of the pixels: RGB for RGB24, RGBA otherwise.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            byte[] topFirst = new byte[m_Pixels.Length];
            int stride = m_Width * 4;
            for (int y = 0; y < m_Height; y++)
            {
                Array.Copy(m_Pixels, y * stride, topFirst, (m_Height - 1 - y) * stride, stride);
            }
            return PngCodec.Encode(m_Width, m_Height, topFirst, m_Format != TextureFormat.RGB24);
        }

        /// <summary>
        /// Replaces the texture with a PNG image: size changes to the image's, the format becomes
        /// ARGB32. Returns false and leaves the texture as it was when the bytes are no PNG it reads.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable = false)
        {
            int w, h;
            byte[] rgba;
            if (!PngCodec.TryDecode(data, out w, out h, out rgba)) return false;
            m_Width = w;
            m_Height = h;
            m_Format = TextureFormat.ARGB32;
            m_Pixels = new byte[rgba.Length];
            int stride = w * 4;
            for (int y = 0; y < h; y++)
            {
                Array.Copy(rgba, y * stride, m_Pixels, (h - 1 - y) * stride, stride);
            }
            return true;
        }
    }
}
