using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace ScreenGrabber
{
    /// <summary>
    /// Writes an endlessly looping animated GIF (GIF89a) to a stream, one frame per AddFrame.
    /// Each frame is encoded by System.Drawing's own GIF encoder, and its colour table and LZW
    /// image data are copied into the animation behind a graphic control extension holding the
    /// frame delay. Dispose writes the trailer and leaves the stream open for the caller to read.
    /// </summary>
    public class GifEncoder : IDisposable
    {
        private readonly Stream stream;
        private readonly int? width;
        private readonly int? height;
        private bool headerWritten;
        private bool disposed;

        /// <summary>
        /// The logical screen has the given size, or without one the size of the first frame.
        /// </summary>
        public GifEncoder(Stream stream, int? width = null, int? height = null)
        {
            this.stream = stream;
            this.width = width;
            this.height = height;
        }

        /// <summary>
        /// Adds img with its top-left corner at (x, y), shown for frameDelay, which GIF stores in
        /// hundredths of a second (a 333.33 ms delay becomes 33).
        /// </summary>
        public void AddFrame(Image img, int x = 0, int y = 0, TimeSpan? frameDelay = null)
        {
            byte[] gif;
            using (MemoryStream single = new MemoryStream())
            {
                img.Save(single, ImageFormat.Gif);
                gif = single.ToArray();
            }
            if (!headerWritten)
            {
                WriteHeader(width ?? img.Width, height ?? img.Height);
                headerWritten = true;
            }

            // The single-frame file: 6-byte signature, 7-byte screen descriptor (flags at 10),
            // optional global colour table, extensions, then the image descriptor.
            int pos = 13;
            if ((gif[10] & 0x80) != 0)
            {
                pos += 3 << ((gif[10] & 7) + 1);
            }
            while (gif[pos] == 0x21)
            {
                pos = SkipSubBlocks(gif, pos + 2);
            }
            // Image descriptor: 0x2C, left, top, width, height, flags. Its colour table is the
            // local one if present, else the global one; either way it becomes this frame's
            // local table.
            int flags = gif[pos + 9];
            bool hasLocal = (flags & 0x80) != 0;
            int sizeBits = hasLocal ? flags & 7 : gif[10] & 7;
            int tableLength = 3 << (sizeBits + 1);
            int tableStart = hasLocal ? pos + 10 : 13;
            int dataStart = hasLocal ? pos + 10 + tableLength : pos + 10;
            // The LZW data is the minimum code size byte and sub-blocks up to an empty one.
            int dataEnd = SkipSubBlocks(gif, dataStart + 1);

            int delay = (int)Math.Round(frameDelay.GetValueOrDefault().TotalMilliseconds / 10);
            // Graphic control extension: disposal "leave in place", no transparency.
            stream.Write(new byte[] { 0x21, 0xF9, 4, 0x04, (byte)delay, (byte)(delay >> 8), 0, 0 }, 0, 8);
            stream.WriteByte(0x2C);
            WriteShort(x);
            WriteShort(y);
            stream.Write(gif, pos + 5, 4);
            stream.WriteByte((byte)(0x80 | (flags & 0x40) | sizeBits));
            stream.Write(gif, tableStart, tableLength);
            stream.Write(gif, dataStart, dataEnd - dataStart);
        }

        /// <summary>
        /// Writes the trailer once (callers dispose both explicitly and through using) and
        /// flushes, without closing the stream.
        /// </summary>
        public void Dispose()
        {
            if (!disposed)
            {
                disposed = true;
                stream.WriteByte(0x3B);
                stream.Flush();
            }
        }

        /// <summary>
        /// Signature, logical screen descriptor without a global colour table, and the NETSCAPE2.0
        /// application extension with loop count 0 (loop forever).
        /// </summary>
        private void WriteHeader(int screenWidth, int screenHeight)
        {
            stream.Write(Encoding.ASCII.GetBytes("GIF89a"), 0, 6);
            WriteShort(screenWidth);
            WriteShort(screenHeight);
            stream.Write(new byte[] { 0x70, 0, 0, 0x21, 0xFF, 11 }, 0, 6);
            stream.Write(Encoding.ASCII.GetBytes("NETSCAPE2.0"), 0, 11);
            stream.Write(new byte[] { 3, 1, 0, 0, 0 }, 0, 5);
        }

        private void WriteShort(int value)
        {
            stream.WriteByte((byte)value);
            stream.WriteByte((byte)(value >> 8));
        }

        /// <summary>
        /// Returns the position just past the chain of length-prefixed sub-blocks starting at pos
        /// and its closing zero-length block.
        /// </summary>
        private static int SkipSubBlocks(byte[] data, int pos)
        {
            while (data[pos] != 0)
            {
                pos += data[pos] + 1;
            }
            return pos + 1;
        }
    }
}
