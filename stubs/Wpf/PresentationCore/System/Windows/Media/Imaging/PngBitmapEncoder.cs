// Stands in for WPF's System.Windows.Media.Imaging.BitmapFrame, BitmapEncoder and
// PngBitmapEncoder under Mono, for the tests: the encoder writes the first frame as a valid PNG
// of the frame's size, fully transparent, since nothing is rendered into it.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace System.Windows.Media.Imaging
{
    public sealed class BitmapFrame : BitmapSource
    {
        /// <summary>
        /// Only the source's pixel size is kept, unlike WPF, whose frame carries the source's
        /// pixels; so every frame this stub saves is blank whatever was drawn into the source.
        /// </summary>
        private BitmapFrame(BitmapSource source)
        {
            PixelWidth = source.PixelWidth;
            PixelHeight = source.PixelHeight;
        }

        public static BitmapFrame Create(BitmapSource source)
        {
            return new BitmapFrame(source);
        }
    }

    public abstract class BitmapEncoder
    {
        public virtual IList<BitmapFrame> Frames { get; set; } = new List<BitmapFrame>();

        public virtual void Save(Stream stream)
        {
            throw new NotSupportedException();
        }
    }

    public sealed class PngBitmapEncoder : BitmapEncoder
    {
        /// <summary>
        /// This stub writes the image again on each call, unlike WPF, which allows one Save per
        /// encoder and throws InvalidOperationException on a second.
        /// </summary>
        public override void Save(Stream stream)
        {
            if (Frames.Count == 0)
            {
                throw new NotSupportedException("Cannot save an encoder with no frames.");
            }

            var frame = Frames[0];
            stream.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);

            var header = new MemoryStream();
            WriteBigEndian(header, (uint)frame.PixelWidth);
            WriteBigEndian(header, (uint)frame.PixelHeight);
            // 8 bits a channel, RGBA, deflate, no filter method, no interlace.
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            WriteChunk(stream, "IHDR", header.ToArray());

            // Each row: filter byte 0 and four zero bytes a pixel (transparent black).
            var raw = new byte[frame.PixelHeight * (1 + 4 * frame.PixelWidth)];
            var data = new MemoryStream();
            data.WriteByte(0x78);
            data.WriteByte(0x9C);
            using (var deflate = new DeflateStream(data, CompressionMode.Compress, true))
            {
                deflate.Write(raw, 0, raw.Length);
            }

            WriteBigEndian(data, Adler32(raw));
            WriteChunk(stream, "IDAT", data.ToArray());
            WriteChunk(stream, "IEND", new byte[0]);
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            var typeBytes = Encoding.ASCII.GetBytes(type);
            WriteBigEndian(stream, (uint)data.Length);
            stream.Write(typeBytes, 0, 4);
            stream.Write(data, 0, data.Length);

            var crc = 0xFFFFFFFFu;
            foreach (var b in typeBytes)
            {
                crc = Crc(crc, b);
            }

            foreach (var b in data)
            {
                crc = Crc(crc, b);
            }

            WriteBigEndian(stream, crc ^ 0xFFFFFFFFu);
        }

        private static uint Crc(uint crc, byte b)
        {
            crc ^= b;
            for (var k = 0; k < 8; k++)
            {
                crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }

            return crc;
        }

        private static uint Adler32(byte[] data)
        {
            uint a = 1, b = 0;
            foreach (var d in data)
            {
                a = (a + d) % 65521;
                b = (b + a) % 65521;
            }

            return (b << 16) | a;
        }

        private static void WriteBigEndian(Stream stream, uint value)
        {
            stream.WriteByte((byte)(value >> 24));
            stream.WriteByte((byte)(value >> 16));
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }
    }
}
