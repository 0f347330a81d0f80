// Stand-in for the PNG reader and writer inside Unity's UnityEngine.Texture2D (outside code, not rebuilt):
// real PNG files, 8-bit, non-interlaced; zlib through System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>
    /// Writes and reads PNG files. Pixels are RGBA bytes, top row first (PNG order).
    /// </summary>
    internal static class PngCodec
    {
        static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        static uint[] crcTable;

        /// <summary>
        /// Encodes RGBA pixels (top row first) as an 8-bit PNG, with alpha (colour type 6) or
        /// without it (colour type 2). Every row uses filter 0.
        /// </summary>
        public static byte[] Encode(int width, int height, byte[] rgba, bool withAlpha)
        {
            int channels = withAlpha ? 4 : 3;
            MemoryStream raw = new MemoryStream();
            using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + width * channels];
                for (int y = 0; y < height; y++)
                {
                    row[0] = 0;
                    for (int x = 0; x < width; x++)
                    {
                        int s = (y * width + x) * 4;
                        int d = 1 + x * channels;
                        row[d] = rgba[s];
                        row[d + 1] = rgba[s + 1];
                        row[d + 2] = rgba[s + 2];
                        if (withAlpha) row[d + 3] = rgba[s + 3];
                    }
                    z.Write(row, 0, row.Length);
                }
            }

            MemoryStream png = new MemoryStream();
            png.Write(Signature, 0, Signature.Length);
            byte[] header = new byte[13];
            WriteUInt(header, 0, (uint)width);
            WriteUInt(header, 4, (uint)height);
            header[8] = 8;
            header[9] = (byte)(withAlpha ? 6 : 2);
            WriteChunk(png, "IHDR", header);
            WriteChunk(png, "IDAT", raw.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>
        /// Decodes an 8-bit non-interlaced PNG (grey, grey+alpha, RGB, RGBA or palette) into RGBA
        /// bytes, top row first. Returns false for anything else or damaged data.
        /// </summary>
        public static bool TryDecode(byte[] data, out int width, out int height, out byte[] rgba)
        {
            width = 0;
            height = 0;
            rgba = null;
            try
            {
                return Decode(data, ref width, ref height, ref rgba);
            }
            catch (Exception e) when (e is IOException || e is InvalidDataException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException)
            {
                return false;
            }
        }

        static bool Decode(byte[] data, ref int width, ref int height, ref byte[] rgba)
        {
            if (data == null || data.Length < 8) return false;
            for (int i = 0; i < 8; i++)
            {
                if (data[i] != Signature[i]) return false;
            }

            int colorType = -1;
            byte[] palette = null;
            byte[] paletteAlpha = null;
            MemoryStream idat = new MemoryStream();
            int pos = 8;
            while (pos + 8 <= data.Length)
            {
                int length = (int)ReadUInt(data, pos);
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                int body = pos + 8;
                if (length < 0 || body + length > data.Length) return false;
                if (type == "IHDR")
                {
                    width = (int)ReadUInt(data, body);
                    height = (int)ReadUInt(data, body + 4);
                    int bitDepth = data[body + 8];
                    colorType = data[body + 9];
                    int interlace = data[body + 12];
                    if (bitDepth != 8 || interlace != 0 || width <= 0 || height <= 0) return false;
                }
                else if (type == "PLTE")
                {
                    palette = new byte[length];
                    Array.Copy(data, body, palette, 0, length);
                }
                else if (type == "tRNS")
                {
                    paletteAlpha = new byte[length];
                    Array.Copy(data, body, paletteAlpha, 0, length);
                }
                else if (type == "IDAT")
                {
                    idat.Write(data, body, length);
                }
                else if (type == "IEND")
                {
                    break;
                }
                pos = body + length + 4;
            }

            int channels;
            switch (colorType)
            {
                case 0: channels = 1; break;
                case 2: channels = 3; break;
                case 3: channels = 1; if (palette == null) return false; break;
                case 4: channels = 2; break;
                case 6: channels = 4; break;
                default: return false;
            }

            int stride = width * channels;
            byte[] pixels = new byte[stride * height];
            idat.Position = 0;
            using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
            {
                byte[] filter = new byte[1];
                byte[] prev = new byte[stride];
                byte[] row = new byte[stride];
                for (int y = 0; y < height; y++)
                {
                    ReadFully(z, filter, 1);
                    ReadFully(z, row, stride);
                    Unfilter(filter[0], row, prev, channels);
                    Array.Copy(row, 0, pixels, y * stride, stride);
                    byte[] t = prev;
                    prev = row;
                    row = t;
                }
            }

            rgba = new byte[width * height * 4];
            for (int i = 0; i < width * height; i++)
            {
                int s = i * channels;
                int d = i * 4;
                switch (colorType)
                {
                    case 0:
                        rgba[d] = rgba[d + 1] = rgba[d + 2] = pixels[s];
                        rgba[d + 3] = 255;
                        break;
                    case 2:
                        rgba[d] = pixels[s];
                        rgba[d + 1] = pixels[s + 1];
                        rgba[d + 2] = pixels[s + 2];
                        rgba[d + 3] = 255;
                        break;
                    case 3:
                        int p = pixels[s];
                        rgba[d] = palette[p * 3];
                        rgba[d + 1] = palette[p * 3 + 1];
                        rgba[d + 2] = palette[p * 3 + 2];
                        rgba[d + 3] = paletteAlpha != null && p < paletteAlpha.Length ? paletteAlpha[p] : (byte)255;
                        break;
                    case 4:
                        rgba[d] = rgba[d + 1] = rgba[d + 2] = pixels[s];
                        rgba[d + 3] = pixels[s + 1];
                        break;
                    default:
                        Array.Copy(pixels, s, rgba, d, 4);
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Undoes one row's filter (0 none, 1 sub, 2 up, 3 average, 4 Paeth) in place.
        /// </summary>
        static void Unfilter(int filter, byte[] row, byte[] prev, int bpp)
        {
            for (int i = 0; i < row.Length; i++)
            {
                int a = i >= bpp ? row[i - bpp] : 0;
                int b = prev[i];
                int c = i >= bpp ? prev[i - bpp] : 0;
                int add;
                switch (filter)
                {
                    case 0: add = 0; break;
                    case 1: add = a; break;
                    case 2: add = b; break;
                    case 3: add = (a + b) / 2; break;
                    case 4:
                        int p = a + b - c;
                        int pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                        add = pa <= pb && pa <= pc ? a : (pb <= pc ? b : c);
                        break;
                    default: throw new InvalidDataException("Unknown PNG filter " + filter);
                }
                row[i] = (byte)(row[i] + add);
            }
        }

        static void ReadFully(Stream s, byte[] buffer, int count)
        {
            int read = 0;
            while (read < count)
            {
                int n = s.Read(buffer, read, count - read);
                if (n <= 0) throw new InvalidDataException("PNG data ends early");
                read += n;
            }
        }

        static void WriteChunk(Stream s, string type, byte[] body)
        {
            byte[] len = new byte[4];
            WriteUInt(len, 0, (uint)body.Length);
            s.Write(len, 0, 4);
            byte[] typeAndBody = new byte[4 + body.Length];
            System.Text.Encoding.ASCII.GetBytes(type, 0, 4, typeAndBody, 0);
            Array.Copy(body, 0, typeAndBody, 4, body.Length);
            s.Write(typeAndBody, 0, typeAndBody.Length);
            byte[] crc = new byte[4];
            WriteUInt(crc, 0, Crc32(typeAndBody));
            s.Write(crc, 0, 4);
        }

        static uint Crc32(byte[] bytes)
        {
            if (crcTable == null)
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                    {
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    }
                    table[n] = c;
                }
                crcTable = table;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in bytes)
            {
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFFu;
        }

        static void WriteUInt(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        static uint ReadUInt(byte[] buffer, int offset)
        {
            return (uint)(buffer[offset] << 24 | buffer[offset + 1] << 16 | buffer[offset + 2] << 8 | buffer[offset + 3]);
        }
    }
}
