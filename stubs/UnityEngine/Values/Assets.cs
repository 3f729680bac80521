// Stand-in for UnityEngine's Texture2D, Sprite and TextAsset (nothing renders: textures stay black).
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
        }

        public int width { get; }
        public int height { get; }

        // No frame is rendered, so what is read is blank and the pixels stay black.
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        /// <summary>
        /// Does nothing here; in Unity this uploads pixel changes to the graphics card.
        /// </summary>
        public void Apply()
        {
        }

        // An 8-bit RGB PNG of the (black) pixels.
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });

            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            // Colour type 2 is RGB with no alpha, whatever format the constructor was given, while
            // Unity keeps an alpha channel for formats that have one.
            header[8] = 8;
            header[9] = 2;
            WriteChunk(png, "IHDR", header);

            MemoryStream data = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(data, CompressionLevel.Optimal, true))
            {
                // Each row: filter type 0, then 3 bytes a pixel.
                byte[] row = new byte[1 + width * 3];
                for (int y = 0; y < height; y++)
                {
                    zlib.Write(row);
                }
            }
            WriteChunk(png, "IDAT", data.ToArray());
            WriteChunk(png, "IEND", Array.Empty<byte>());
            return png.ToArray();
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] typeAndData = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
            data.CopyTo(typeAndData, 4);
            byte[] number = new byte[4];
            BigEndian(number, 0, (uint)data.Length);
            png.Write(number);
            png.Write(typeAndData);
            BigEndian(number, 0, Crc32(typeAndData));
            png.Write(number);
        }

        static void BigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        // The CRC-32 that PNG uses (reflected polynomial 0xEDB88320).
        static uint Crc32(byte[] bytes)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return ~crc;
        }
    }

    public class Sprite : Object
    {
        Sprite(Rect rect, float pixelsPerUnit)
        {
            this.rect = rect;
            this.pixelsPerUnit = pixelsPerUnit;
        }

        public Rect rect { get; }
        public float pixelsPerUnit { get; }

        // The texture stays blank, so only the rectangle and scale are kept.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            // The texture and pivot are dropped, unlike Unity's sprite, which keeps both.
            return new Sprite(rect, pixelsPerUnit);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }
}
