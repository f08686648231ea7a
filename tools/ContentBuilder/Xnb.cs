/*
 * Builds .xnb files in memory. Object wraps any payload in the container: a list of reader type
 * names, no shared resources, then one object whose payload the caller writes. The other methods
 * write payloads for MonoGame's texture, sound effect and sprite font readers, and SpriteFont
 * nests a texture and lists inside its object by reader index.
 */
using System;
using System.IO;

namespace ContentBuilder
{
    /// <summary>
    /// The .xnb container (uncompressed, version 5) and the payloads of MonoGame's own readers.
    /// </summary>
    public static class Xnb
    {
        public static byte[] Object(string reader, Action<BinaryWriter> payload)
        {
            return Object(new[] { reader }, payload);
        }

        public static byte[] Object(string[] readers, Action<BinaryWriter> payload)
        {
            MemoryStream body = new MemoryStream();
            BinaryWriter w = new BinaryWriter(body);
            // Payloads refer to readers by their 1-based position in this list, 0 meaning null.
            Write7Bit(w, readers.Length);
            foreach (string reader in readers)
            {
                w.Write(reader);
                // Each reader name is followed by its version, here 0.
                w.Write(0);
            }
            Write7Bit(w, 0);    // shared resources
            Write7Bit(w, 1);    // the object, read by the first reader
            payload(w);
            w.Flush();

            MemoryStream file = new MemoryStream();
            BinaryWriter f = new BinaryWriter(file);
            f.Write(new[] { (byte)'X', (byte)'N', (byte)'B', (byte)'d', (byte)5, (byte)0 });
            // The size covers the whole file: 10 header bytes (magic, platform, version, flags and
            // this int) plus the body.
            f.Write((int)(10 + body.Length));
            f.Write(body.ToArray());
            return file.ToArray();
        }

        /// <summary>
        /// Seven bits to a byte, low bits first, with the top bit set on every byte but the last:
        /// 300 is written as 0xAC, 0x02.
        /// </summary>
        public static void Write7Bit(BinaryWriter w, int value)
        {
            while (value >= 0x80)
            {
                w.Write((byte)(value | 0x80));
                value >>= 7;
            }
            w.Write((byte)value);
        }

        public static void WriteTexture(BinaryWriter w, int width, int height, byte r, byte g, byte b, byte a)
        {
            w.Write(0);     // SurfaceFormat.Color
            w.Write(width);
            w.Write(height);
            w.Write(1);     // one mip level
            // Byte length of the one mip level at four bytes a pixel: 32 x 32 gives 4096.
            w.Write(width * height * 4);
            byte[] pixel = { r, g, b, a };
            for (int i = 0; i < width * height; i++)
            {
                w.Write(pixel);
            }
        }

        /// <summary>
        /// 100 ms of silence, 16-bit mono at 22050 Hz.
        /// </summary>
        public static byte[] Sound()
        {
            return Object("Microsoft.Xna.Framework.Content.SoundEffectReader, MonoGame.Framework", w =>
            {
                const int rate = 22050;
                // 2205 samples of two bytes each, so 4410 bytes of zeros.
                int bytes = rate / 10 * 2;
                // An 18-byte wave format header: tag, channels, rate, bytes a second (two per
                // sample), block align, bits per sample and an extra size of 0.
                w.Write(18);
                w.Write((ushort)1);         // PCM
                w.Write((ushort)1);         // mono
                w.Write(rate);
                w.Write(rate * 2);
                w.Write((ushort)2);
                w.Write((ushort)16);
                w.Write((ushort)0);
                w.Write(bytes);
                w.Write(new byte[bytes]);
                // Loop start and loop length 0, then the duration in milliseconds.
                w.Write(0);
                w.Write(0);
                w.Write(100);
            });
        }

        /// <summary>
        /// Printable ASCII on a plain white sheet, one cell a character.
        /// </summary>
        public static byte[] SpriteFont(int cellWidth, int cellHeight)
        {
            const int first = 32, last = 126, columns = 16;
            int count = last - first + 1;
            // 95 characters in 16 columns round up to 6 rows, so SpriteFont(8, 14) makes a 128 x
            // 84 sheet.
            int rows = (count + columns - 1) / columns;
            string[] readers = {
                "Microsoft.Xna.Framework.Content.SpriteFontReader, MonoGame.Framework",
                "Microsoft.Xna.Framework.Content.Texture2DReader, MonoGame.Framework",
                "Microsoft.Xna.Framework.Content.ListReader`1[[Microsoft.Xna.Framework.Rectangle, MonoGame.Framework]], MonoGame.Framework",
                "Microsoft.Xna.Framework.Content.RectangleReader, MonoGame.Framework",
                "Microsoft.Xna.Framework.Content.ListReader`1[[System.Char, mscorlib]], MonoGame.Framework",
                "Microsoft.Xna.Framework.Content.CharReader, MonoGame.Framework",
                "Microsoft.Xna.Framework.Content.ListReader`1[[Microsoft.Xna.Framework.Vector3, MonoGame.Framework]], MonoGame.Framework",
                "Microsoft.Xna.Framework.Content.Vector3Reader, MonoGame.Framework" };
            return Object(readers, w =>
            {
                // Nested objects carry their reader's 1-based index: 2 is the texture reader, 3
                // the Rectangle list, 5 the char list and 7 the Vector3 list.
                Write7Bit(w, 2);
                WriteTexture(w, columns * cellWidth, rows * cellHeight, 255, 255, 255, 255);
                Write7Bit(w, 3);
                w.Write(count);
                for (int i = 0; i < count; i++)
                {
                    // Glyph i sits at column i % 16 and row i / 16; for example '1', with i = 17,
                    // has its cell at (cellWidth, cellHeight). Each glyph is one pixel narrower
                    // than its cell.
                    w.Write((i % columns) * cellWidth); w.Write((i / columns) * cellHeight); w.Write(cellWidth - 1); w.Write(cellHeight);
                }
                Write7Bit(w, 3);
                w.Write(count);
                for (int i = 0; i < count; i++)
                {
                    // Cropping: no offset for any glyph.
                    w.Write(0); w.Write(0); w.Write(cellWidth - 1); w.Write(cellHeight);
                }
                Write7Bit(w, 5);
                w.Write(count);
                for (int c = first; c <= last; c++)
                {
                    w.Write((byte)c);
                }
                w.Write(cellHeight);    // line spacing
                w.Write(0.0f);          // spacing
                Write7Bit(w, 7);
                w.Write(count);
                for (int i = 0; i < count; i++)
                {
                    // Left bearing 0, width cellWidth - 1 and right bearing 1, so each character
                    // advances a full cell.
                    w.Write(0.0f); w.Write((float)(cellWidth - 1)); w.Write(1.0f);
                }
                // A default character is set, so characters not on the sheet draw as '?'.
                w.Write(true);
                w.Write((byte)'?');
            });
        }
    }
}
