/*
 * Draws text, integers and minute:second.hundredths times from one bitmap font texture. Each glyph
 * is picked by the low byte of its character code, and its source position, width and kerning
 * offsets come from per-code tables given to the constructor. Every drawing overload fetches the
 * texture through Program.Game.ResourceTextures and then walks the characters with a pen. The pen
 * moves by the glyph's optional X offset, its width and a fixed spacing. The Length overloads
 * repeat that pen arithmetic without drawing, so justified calls can shift their start point
 * first, and CountLength and SplitText use Length to fit text into a pixel width. HUDReference
 * overloads only add the reference's Offset and forward.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    public class Font
    {
        /// <summary>
        /// DrawValue walks places from this power of ten down to one, which gives eight places.
        /// Values are clamped to 9999999, so the topmost place is always zero.
        /// </summary>
        public const int ValueDivisor = 10000000;
        /// <summary>
        /// Minutes are drawn from the thousands place down, which gives at most four minute digits.
        /// </summary>
        public const int TimeDivisor = 1000;

        /// <summary>
        /// Left and Top are zero, so they mean no shift. When both Right and CentreX are set, Right
        /// wins; Bottom likewise beats CentreY, and RotateCCW beats RotateCW.
        /// </summary>
        [Flags]
        public enum JustifyMasks
        {
            Left = 0,
            Right = 1,
            CentreX = 2,
            Top = 0,
            Bottom = 4,
            CentreY = 8,
            /// <summary>
            /// LeadingZero pads justified DrawValue output to all eight places. LeadingMins forces
            /// the minutes and colon in DrawTime even at zero minutes. FixedTime is read only by
            /// the time Length overload.
            /// </summary>
            LeadingZero = 16,
            LeadingMins = 32,
            FixedTime = 64,
            RotateCCW = 128,
            RotateCW = 256
        }


        /// <summary>
        /// Per-code glyph tables indexed by the character's low byte: source X and Y in the
        /// texture, width (zero means the code is skipped), a pen shift applied before the glyph,
        /// and a vertical shift added to the draw position. fontOffsetX may be null and then counts
        /// as zero; fontOffsetY has no null check, so it must be supplied.
        /// </summary>
        short[] fontX;
        short[] fontY;
        short[] fontWidth;
        short[] fontOffsetX;
        short[] fontOffsetY;

        /// <summary>
        /// Key handed to ResourceTextures.GetTexture on each draw; the texture itself is not held
        /// here.
        /// </summary>
        ResourceTextures.Assets fontAsset;

        /// <summary>
        /// height is shared by every glyph and is also the drawn height. spacing follows every
        /// glyph's width, including the last, so measured lengths carry one trailing spacing.
        /// </summary>
        int height;
        int spacing;

        Color colour;

        /// <summary>
        /// Source rectangles for all 256 codes, built once from fontX, fontY, fontWidth and height.
        /// </summary>
        Rectangle[] srcRectangle;

        public int Height
        {
            get { return height; }
        }
        public Color Colour
        {
            get { return colour; }
            set { colour = value; }
        }

        /// <summary>
        /// fontx, fonty and fontwidth must each hold at least 256 entries because every code is
        /// read below. The arrays are kept by reference, so later edits to them change widths and
        /// offsets but not the source rectangles already built.
        /// </summary>
        public Font(ResourceTextures.Assets font,
                    short[] fontx, short[] fonty, short[] fontwidth,
                    short[] fontoffsetx, short[] fontoffsety,
                    int h, int space)
        {
            fontAsset = font;
            fontX = fontx;
            fontY = fonty;
            fontWidth = fontwidth;
            fontOffsetX = fontoffsetx;
            fontOffsetY = fontoffsety;

            height = h;
            spacing = space;

            colour = Color.White;

            srcRectangle = new Rectangle[256];
            for (int i = 0; i < 256; i++)
                srcRectangle[i] = new Rectangle(fontX[i], fontY[i], fontWidth[i], height);
        }

        /// <summary>
        /// Draws text left to right with its top-left at offset and no justification. With glyph
        /// width 10, spacing 1 and no X offsets, "AB" at X 50 draws A at 50 and B at 61, leaving
        /// the pen at 72.
        /// </summary>
        public void DrawString(SpriteBatch spriteBatch, string text, Point offset)
        {
            Texture2D fontTexture = Program.Game.ResourceTextures.GetTexture(fontAsset);

            byte nextFontAscii;
            int i, nextWidth;
            int offsetX = offset.X;
            int offsetY = offset.Y;

            // Empty text draws nothing; a null string throws on this Length access.
            if (text.Length <= 0)
                return;

            for (i = 0; i < text.Length; i++)
            {
                // The cast keeps only the low byte, so a char above 255 uses the glyph of its code
                // modulo 256.
                nextFontAscii = (byte)text[i];
                nextWidth = fontWidth[nextFontAscii];

                // Codes with zero width draw nothing and do not move the pen.
                if (nextWidth > 0)
                {
                    // The X offset is added before drawing, so it shifts this glyph and every
                    // glyph after it.
                    if (fontOffsetX != null)
                        offsetX += fontOffsetX[nextFontAscii];

                    // The destination size equals the source size, so glyphs are drawn unscaled;
                    // fontOffsetY lowers individual glyphs from the line top.
                    spriteBatch.Draw(fontTexture,
                        new Rectangle(offsetX, offsetY + fontOffsetY[nextFontAscii], nextWidth, height),
                        srcRectangle[nextFontAscii], Colour);

                    offsetX += nextWidth + spacing;
                }
            }
        }
        /// <summary>
        /// Adds the reference point's offset to offset, then draws unjustified.
        /// </summary>
        public void DrawString(SpriteBatch spriteBatch, string text, Point offset, HUDReference point)
        {
            DrawString(spriteBatch, text, new Point(point.Offset.X + offset.X, point.Offset.Y + offset.Y));
        }

        /// <summary>
        /// Moves the start back by the measured text length for the horizontal flags and by the
        /// glyph height for the vertical flags, then runs the pen loop. With Right, a measured
        /// length of 23 moves the start 23 left, so the pen finishes on offset.X; CentreX moves it
        /// 11, since 23 &gt;&gt; 1 is 11.
        /// </summary>
        public void DrawString(SpriteBatch spriteBatch, string text, Point offset, JustifyMasks justifyMask)
        {
            Texture2D fontTexture = Program.Game.ResourceTextures.GetTexture(fontAsset);

            byte nextFontAscii;
            int i, nextWidth;
            int offsetX = offset.X;
            int offsetY = offset.Y;

            if (text.Length <= 0)
                return;

            // In the rotated branches the text runs along Y, so Right and CentreX shift Y by the
            // length, and Bottom and CentreY shift X by the height.
            if ((justifyMask & JustifyMasks.RotateCCW) != 0)
            {
                // Rotate 90 to the left too (ie offsets must move UP - decrease, and X and Y swap)
                if ((justifyMask & JustifyMasks.Right) != 0)
                    offsetY += Length(text);
                else if ((justifyMask & JustifyMasks.CentreX) != 0)
                    offsetY += Length(text) >> 1;

                if ((justifyMask & JustifyMasks.Bottom) != 0)
                    offsetX -= height;
                else if ((justifyMask & JustifyMasks.CentreY) != 0)
                    offsetX -= height >> 1;

                // Each glyph is turned a quarter turn by -PiOver2 about its top-left corner, and
                // the pen steps up the screen, so fontOffsetX here pushes the pen up rather than
                // right.
                for (i = 0; i < text.Length; i++)
                {
                    nextFontAscii = (byte)text[i];
                    nextWidth = fontWidth[nextFontAscii];

                    if (nextWidth > 0)
                    {
                        if (fontOffsetX != null)
                            offsetY -= fontOffsetX[nextFontAscii];

                        spriteBatch.Draw(fontTexture,
                            new Rectangle(offsetX - fontOffsetY[nextFontAscii], offsetY, nextWidth, height),
                            srcRectangle[nextFontAscii], Colour, -MathHelper.PiOver2, Vector2.Zero, SpriteEffects.None, 0);
                        offsetY -= nextWidth + spacing;
                    }
                }

            }
            else if ((justifyMask & JustifyMasks.RotateCW) != 0)
            {
                // Rotate 90 to the right too (ie offsets must move DOWN - increase, and X and Y swap)
                if ((justifyMask & JustifyMasks.Right) != 0)
                    offsetY -= Length(text);
                else if ((justifyMask & JustifyMasks.CentreX) != 0)
                    offsetY -= Length(text) >> 1;

                if ((justifyMask & JustifyMasks.Bottom) != 0)
                    offsetX += height;
                else if ((justifyMask & JustifyMasks.CentreY) != 0)
                    offsetX += height >> 1;

                // Mirrors the CCW loop with a PiOver2 rotation and a pen that steps down the
                // screen.
                for (i = 0; i < text.Length; i++)
                {
                    nextFontAscii = (byte)text[i];
                    nextWidth = fontWidth[nextFontAscii];

                    if (nextWidth > 0)
                    {
                        if (fontOffsetX != null)
                            offsetY += fontOffsetX[nextFontAscii];

                        spriteBatch.Draw(fontTexture,
                            new Rectangle(offsetX - fontOffsetY[nextFontAscii], offsetY, nextWidth, height),
                            srcRectangle[nextFontAscii], Colour, MathHelper.PiOver2, Vector2.Zero, SpriteEffects.None, 0);
                        offsetY += nextWidth + spacing;
                    }
                }

            }
            else
            {
                // Normal text drawing
                if ((justifyMask & JustifyMasks.Right) != 0)
                    offsetX -= Length(text);
                else if ((justifyMask & JustifyMasks.CentreX) != 0)
                    offsetX -= Length(text) >> 1;

                // Bottom treats offset.Y as the line's lower edge and CentreY as its middle;
                // height 15 moves the start up 15 or 7 respectively.
                if ((justifyMask & JustifyMasks.Bottom) != 0)
                    offsetY -= height;
                else if ((justifyMask & JustifyMasks.CentreY) != 0)
                    offsetY -= height >> 1;

                for (i = 0; i < text.Length; i++)
                {
                    nextFontAscii = (byte)text[i];
                    nextWidth = fontWidth[nextFontAscii];

                    if (nextWidth > 0)
                    {
                        if (fontOffsetX != null)
                            offsetX += fontOffsetX[nextFontAscii];

                        spriteBatch.Draw(fontTexture,
                            new Rectangle(offsetX, offsetY + fontOffsetY[nextFontAscii], nextWidth, height),
                            srcRectangle[nextFontAscii], Colour);

                        offsetX += nextWidth + spacing;
                    }
                }
            }
        }
        /// <summary>
        /// Adds the reference point's offset, then justifies around the combined point.
        /// </summary>
        public void DrawString(SpriteBatch spriteBatch, string text, Point offset, JustifyMasks justifyMask, HUDReference point)
        {
            DrawString(spriteBatch, text, new Point(point.Offset.X + offset.X, point.Offset.Y + offset.Y), justifyMask);
        }

        /// <summary>
        /// Draws at most charCount characters and, when that cuts the text short, three dots after
        /// them. Justification measures the kept characters plus the dots. "Hello" with charCount 3
        /// draws "Hel...", and charCount 5 or more draws "Hello" with no dots. Rotation flags are
        /// not read here.
        /// </summary>
        public void DrawString(SpriteBatch spriteBatch, string text, int charCount, Point offset, JustifyMasks justifyMask)
        {
            Texture2D fontTexture = Program.Game.ResourceTextures.GetTexture(fontAsset);

            byte nextFontAscii;
            int i, nextWidth;
            int offsetX = offset.X;
            int offsetY = offset.Y;

            if (text.Length <= 0)
                return;

            // A negative charCount keeps no characters, so only the dots are drawn.
            int charsToDraw = charCount < text.Length ? charCount : text.Length;
            int length = Length(text, charCount);

            // Length("...") uses the same offsets and spacing as the dot loop below, so the
            // justified width matches what is drawn.
            if (charsToDraw != text.Length)
                length += Length("...");

            if ((justifyMask & JustifyMasks.Right) != 0)
                offsetX -= length;
            else if ((justifyMask & JustifyMasks.CentreX) != 0)
                offsetX -= length >> 1;

            if ((justifyMask & JustifyMasks.Bottom) != 0)
                offsetY -= height;
            else if ((justifyMask & JustifyMasks.CentreY) != 0)
                offsetY -= height >> 1;

            for (i = 0; i < charsToDraw; i++)
            {
                nextFontAscii = (byte)text[i];
                nextWidth = fontWidth[nextFontAscii];

                if (nextWidth > 0)
                {
                    if (fontOffsetX != null)
                        offsetX += fontOffsetX[nextFontAscii];

                    spriteBatch.Draw(fontTexture,
                        new Rectangle(offsetX, offsetY + fontOffsetY[nextFontAscii], nextWidth, height),
                        srcRectangle[nextFontAscii], Colour);

                    offsetX += nextWidth + spacing;
                }
            }

            // The ellipsis reuses the '.' glyph three times; if '.' has zero width, nothing is
            // drawn, and the measured width added zero for it as well.
            if (charsToDraw != text.Length)
            {
                nextFontAscii = (byte)'.';
                nextWidth = fontWidth[nextFontAscii];

                if (nextWidth > 0)
                {
                    for (i = 0; i < 3; i++)
                    {
                        if (fontOffsetX != null)
                            offsetX += fontOffsetX[nextFontAscii];

                        spriteBatch.Draw(fontTexture,
                            new Rectangle(offsetX, offsetY + fontOffsetY[nextFontAscii], nextWidth, height),
                            srcRectangle[nextFontAscii], Colour);

                        offsetX += nextWidth + spacing;
                    }
                }
            }
        }
        public void DrawString(SpriteBatch spriteBatch, string text, int charCount, Point offset, JustifyMasks justifyMask, HUDReference point)
        {
            DrawString(spriteBatch, text, charCount, new Point(point.Offset.X + offset.X, point.Offset.Y + offset.Y), justifyMask);
        }

        /// <summary>
        /// Point is a value type, so advancing offset.Y changes only this method's copy. Line i
        /// lands at the caller's Y plus i times gap, and gap is independent of the font height.
        /// </summary>
        public void DrawLines(SpriteBatch spriteBatch, List<string> lines, Point offset, int gap, HUDReference point)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                DrawString(spriteBatch, lines[i], offset, point);
                offset.Y += gap;
            }
        }
        /// <summary>
        /// Steps down like the overload above, justifying each line around its own start point.
        /// </summary>
        public void DrawLines(SpriteBatch spriteBatch, List<string> lines, Point offset, int gap, JustifyMasks justifyMask, HUDReference point)
        {
            for (int i = 0; i < lines.Count; i++)
            {
                DrawString(spriteBatch, lines[i], offset, justifyMask, point);
                offset.Y += gap;
            }
        }

        /// <summary>
        /// Sums the pen advances of the unrotated drawing loop, including the trailing spacing
        /// after the last glyph; empty text gives 0. With widths 10 and spacing 1, "AB" gives 22.
        /// </summary>
        public int Length(string text)
        {
            byte nextFontAscii;
            int i, nextWidth;
            int length = 0;

            for (i = 0; i < text.Length; i++)
            {
                nextFontAscii = (byte)text[i];
                nextWidth = fontWidth[nextFontAscii];

                if (nextWidth > 0)
                {
                    if (fontOffsetX != null)
                        length += fontOffsetX[nextFontAscii];

                    length += nextWidth + spacing;
                }
            }

            return length;
        }
        /// <summary>
        /// Same sum limited to the first charCount characters; a charCount of zero or less gives 0.
        /// </summary>
        public int Length(string text, int charCount)
        {
            byte nextFontAscii;
            int i, nextWidth;
            int length = 0;

            for (i = 0; i < text.Length && i < charCount; i++)
            {
                nextFontAscii = (byte)text[i];
                nextWidth = fontWidth[nextFontAscii];

                if (nextWidth > 0)
                {
                    if (fontOffsetX != null)
                        length += fontOffsetX[nextFontAscii];

                    length += nextWidth + spacing;
                }
            }

            return length;
        }

        /// <summary>
        /// Measures what justified DrawValue draws. It clamps value to div - 1, walks places from
        /// div down to one, and counts a digit only once a nonzero digit, the ones place or a true
        /// leadingZero has started the number. 305 with div ValueDivisor counts "305" when
        /// leadingZero is false and all eight places when it is true.
        /// </summary>
        public int Length(int value, int div, bool leadingZero)
        {
            byte nextFontAscii;
            int i, digit, nextWidth;
            int length = 0;

            if (value >= div)
                value = div - 1;

            i = 0;
            while (div > 0)
            {
                digit = value / div;

                // div <= 1 makes the ones place count even for 0, so zero measures as one digit.
                // leadingZero is a parameter copy, so switching it on affects only this loop.
                if (leadingZero || digit != 0 || div <= 1)
                {
                    leadingZero = true;
                    nextFontAscii = (byte)(digit + '0');
                    nextWidth = fontWidth[nextFontAscii];

                    if (nextWidth > 0)
                    {
                        if (fontOffsetX != null)
                            length += fontOffsetX[nextFontAscii];

                        length += nextWidth + spacing;
                    }
                }

                // Removing this place's digit leaves the remainder for the next, tenfold smaller
                // divisor.
                value -= digit * div;
                div /= 10;
                i++;
            }

            return length;
        }
        /// <summary>
        /// Measures the DrawTime layout: optional minutes and colon, optional tens of seconds,
        /// units of seconds, a dot and, unless FixedTime is set, two hundredths digits.
        /// </summary>
        public int Length(int mins, int secs, int fracsecs, JustifyMasks justifyMask)
        {
            bool leadingMins = (justifyMask & JustifyMasks.LeadingMins) != 0;
            // Tens of seconds appear when minutes appear or secs is 10 or more; 0 min 7 s lays out
            // as "7.hh", while 1 min 7 s lays out as "1:07.hh".
            bool leadingSecs = leadingMins || mins > 0 || secs / 10 != 0;
            bool leadingZero = false;

            int length = 0;
            int div = TimeDivisor;
            byte nextFontAscii;
            int i, digit, nextWidth;

            // Minutes are zero-suppressed from the thousands place, so 5 minutes measures one
            // digit and 0 minutes with LeadingMins measures "0".
            if (leadingMins || mins > 0)
            {
                i = 0;
                while (div > 0)
                {
                    digit = mins / div;

                    if (leadingZero || digit != 0 || div <= 1)
                    {
                        leadingZero = true;
                        nextFontAscii = (byte)(digit + '0');
                        nextWidth = fontWidth[nextFontAscii];

                        if (fontOffsetX != null)
                            length += fontOffsetX[nextFontAscii];

                        length += nextWidth + spacing;
                    }

                    mins -= digit * div;
                    div /= 10;
                    i++;
                }

                nextFontAscii = (byte)':';
                nextWidth = fontWidth[nextFontAscii];
                if (fontOffsetX != null)
                    length += fontOffsetX[nextFontAscii];

                length += nextWidth + spacing;
            }

            if (leadingSecs)
            {
                // secs and fracsecs are split with / 10 and % 10, so each is expected to lie in 0
                // to 99.
                nextFontAscii = (byte)(secs / 10 + '0');
                nextWidth = fontWidth[nextFontAscii];
                if (fontOffsetX != null)
                    length += fontOffsetX[nextFontAscii];

                length += nextWidth + spacing;
            }

            {
                nextFontAscii = (byte)(secs % 10 + '0');
                nextWidth = fontWidth[nextFontAscii];
                if (fontOffsetX != null)
                    length += fontOffsetX[nextFontAscii];

                length += nextWidth + spacing;
            }

            {
                nextFontAscii = (byte)('.');
                nextWidth = fontWidth[nextFontAscii];
                if (fontOffsetX != null)
                    length += fontOffsetX[nextFontAscii];

                length += nextWidth + spacing;
            }

            // With FixedTime set, the two hundredths digits are left out of the width.
            if ((justifyMask & JustifyMasks.FixedTime) == 0)
            {
                nextFontAscii = (byte)(fracsecs / 10 + '0');
                nextWidth = fontWidth[nextFontAscii];
                if (fontOffsetX != null)
                    length += fontOffsetX[nextFontAscii];

                length += nextWidth + spacing;
                nextFontAscii = (byte)(fracsecs % 10 + '0');
                nextWidth = fontWidth[nextFontAscii];
                if (fontOffsetX != null)
                    length += fontOffsetX[nextFontAscii];

                length += nextWidth + spacing;
            }

            return length;
        }

        /// <summary>
        /// Returns how many leading characters fit within pixels, or 999999 when the whole text
        /// fits. The index of the first character that pushes the running total past pixels equals
        /// the count of characters before it. With widths 5 and spacing 1, "ABCD" in 14 pixels
        /// reaches totals 6, 12 and 18, so it returns 2.
        /// </summary>
        public int CountLength(string text, int pixels)
        {
            // Text narrower than pixels returns here. Text exactly pixels wide runs the loop,
            // never exceeds the limit, and reaches the same sentinel at the end.
            if (Length(text) < pixels)
                return 999999;

            byte nextFontAscii;
            int i, nextWidth;
            int length = 0;

            for (i = 0; i < text.Length; i++)
            {
                nextFontAscii = (byte)text[i];
                nextWidth = fontWidth[nextFontAscii];

                if (nextWidth > 0)
                {
                    if (fontOffsetX != null)
                        length += fontOffsetX[nextFontAscii];

                    length += nextWidth + spacing;
                }

                if (length > pixels)
                    return i;
            }

            return 999999;
        }

        /// <summary>
        /// Word-wraps text to width pixels and appends the lines to the caller's list without
        /// clearing it. A newline ends the current line even when it is empty. A word starts a new
        /// line when the current line plus that word measures width or more. The last line is added
        /// unconditionally, so empty text yields one empty string.
        /// </summary>
        public void SplitText(string text, List<string> lines, int width)
        {
            int i = 0;
            int endIndex;
            string line = "";
            string word;
            int textLength = text.Length;

            while (i < textLength)
            {
                if (text[i] == ' ')
                {
                    // A space is dropped at the start of a fresh line, but a line pushed out by
                    // wrapping keeps any space it ended with.
                    if (line.Length > 0)
                        line += ' ';
                    i++;
                    continue;
                }
                else if (text[i] == '\n')
                {
                    lines.Add(line);
                    line = "";
                    i++;
                    continue;
                }


                // GetWord returns the index of the delimiter that ended the word, so the next pass
                // of the loop handles that space or newline.
                endIndex = GetWord(text, i, out word);
                // The measurement includes any pending space already appended to line.
                int wordLength = Length(line + word);
                if (wordLength >= width)
                {
                    lines.Add(line);
                    line = "";
                }

                line += word;

                i = endIndex;
            }

            lines.Add(line);
        }
        /// <summary>
        /// Finds whichever comes first at or after startIndex, a space or a newline, puts the text
        /// before it into word, and returns its index, or text.Length when neither occurs. For "ab
        /// cd\nef" from index 3, no space follows and the newline is at 5, so word is "cd" and 5 is
        /// returned.
        /// </summary>
        private int GetWord(string text, int startIndex, out string word)
        {
            int endIndex = text.IndexOf(" ", startIndex);

            if (endIndex < 0)
                endIndex = text.Length;

            int nlIndex = text.IndexOf("\n", startIndex);

            // A missing space was already turned into text.Length, so this branch also covers text
            // with no delimiter left.
            if (nlIndex < 0 || endIndex < nlIndex)
            {
                word = text.Substring(startIndex, endIndex - startIndex);
                return endIndex;
            }

            word = text.Substring(startIndex, nlIndex - startIndex);
            return nlIndex;

        }

        /// <summary>
        /// Draws every place from ValueDivisor down, including leading zeros, with no
        /// justification. 42 draws as "00000042", and values of 10000000 or more draw as
        /// "09999999".
        /// </summary>
        public void DrawValue(SpriteBatch spriteBatch, int value, Point offset)
        {
            Texture2D fontTexture = Program.Game.ResourceTextures.GetTexture(fontAsset);

            byte nextFontAscii;
            int i, digit, nextWidth;
            int offsetX = offset.X;
            int offsetY = offset.Y;

            int div = ValueDivisor;
            if (value >= div)
                value = div - 1;

            i = 0;
            while (div > 0)
            {
                digit = value / div;

                nextFontAscii = (byte)(digit + '0');
                nextWidth = fontWidth[nextFontAscii];

                if (nextWidth > 0)
                {
                    if (fontOffsetX != null)
                        offsetX += fontOffsetX[nextFontAscii];

                    spriteBatch.Draw(fontTexture,
                        new Rectangle(offsetX, offsetY + fontOffsetY[nextFontAscii], nextWidth, height),
                        srcRectangle[nextFontAscii], Colour);

                    offsetX += nextWidth + spacing;
                }

                value -= digit * div;
                div /= 10;
                i++;
            }

        }
        /// <summary>
        /// Skips leading zeros unless LeadingZero is set, and the first drawn digit switches
        /// leadingZero on so that inner zeros still draw. 305 draws "305", and 0 draws "0".
        /// </summary>
        public void DrawValue(SpriteBatch spriteBatch, int value, Point offset, JustifyMasks justifyMask)
        {
            Texture2D fontTexture = Program.Game.ResourceTextures.GetTexture(fontAsset);

            byte nextFontAscii;
            bool leadingZero = (justifyMask & JustifyMasks.LeadingZero) != 0;
            int i, digit, nextWidth;
            int offsetX = offset.X;
            int offsetY = offset.Y;

            int div = ValueDivisor;
            if (value >= div)
                value = div - 1;

            // The offsets are measured with the original leadingZero flag before any loop changes
            // it, so the measured digits match the drawn ones.
            if ((justifyMask & JustifyMasks.RotateCCW) != 0)
            {
                // Rotate 90 to the left too (ie offsets must move UP - decrease, and X and Y swap)
                if ((justifyMask & JustifyMasks.Right) != 0)
                    offsetY += Length(value, div, leadingZero);
                else if ((justifyMask & JustifyMasks.CentreX) != 0)
                    offsetY += Length(value, div, leadingZero) >> 1;

                if ((justifyMask & JustifyMasks.Bottom) != 0)
                    offsetX -= height;
                else if ((justifyMask & JustifyMasks.CentreY) != 0)
                    offsetX -= height >> 1;

                // Same digit walk as the unrotated branch, with the pen stepping up the screen
                // under a -PiOver2 rotation.
                i = 0;
                while (div > 0)
                {
                    digit = value / div;

                    if (leadingZero || digit != 0 || div <= 1)
                    {
                        leadingZero = true;
                        nextFontAscii = (byte)(digit + '0');
                        nextWidth = fontWidth[nextFontAscii];

                        if (nextWidth > 0)
                        {
                            if (fontOffsetX != null)
                                offsetY -= fontOffsetX[nextFontAscii];

                            spriteBatch.Draw(fontTexture,
                                new Rectangle(offsetX - fontOffsetY[nextFontAscii], offsetY, nextWidth, height),
                            srcRectangle[nextFontAscii], Colour, -MathHelper.PiOver2, Vector2.Zero, SpriteEffects.None, 0);

                            offsetY -= nextWidth + spacing;
                        }
                    }

                    value -= digit * div;
                    div /= 10;
                    i++;
                }

            }
            else if ((justifyMask & JustifyMasks.RotateCW) != 0)
            {
                // Rotate 90 to the right too (ie offsets must move DOWN - increase, and X and Y swap)
                if ((justifyMask & JustifyMasks.Right) != 0)
                    offsetY -= Length(value, div, leadingZero);
                else if ((justifyMask & JustifyMasks.CentreX) != 0)
                    offsetY -= Length(value, div, leadingZero) >> 1;

                if ((justifyMask & JustifyMasks.Bottom) != 0)
                    offsetX += height;
                else if ((justifyMask & JustifyMasks.CentreY) != 0)
                    offsetX += height >> 1;

                // Same digit walk, with the pen stepping down under a PiOver2 rotation.
                i = 0;
                while (div > 0)
                {
                    digit = value / div;

                    if (leadingZero || digit != 0 || div <= 1)
                    {
                        leadingZero = true;
                        nextFontAscii = (byte)(digit + '0');
                        nextWidth = fontWidth[nextFontAscii];

                        if (nextWidth > 0)
                        {
                            if (fontOffsetX != null)
                                offsetY += fontOffsetX[nextFontAscii];

                            spriteBatch.Draw(fontTexture,
                                new Rectangle(offsetX - fontOffsetY[nextFontAscii], offsetY, nextWidth, height),
                            srcRectangle[nextFontAscii], Colour, MathHelper.PiOver2, Vector2.Zero, SpriteEffects.None, 0);

                            offsetY += nextWidth + spacing;
                        }
                    }

                    value -= digit * div;
                    div /= 10;
                    i++;
                }

            }
            else
            {
                // Normal text drawing
                if ((justifyMask & JustifyMasks.Right) != 0)
                    offsetX -= Length(value, div, leadingZero);
                else if ((justifyMask & JustifyMasks.CentreX) != 0)
                    offsetX -= Length(value, div, leadingZero) >> 1;

                if ((justifyMask & JustifyMasks.Bottom) != 0)
                    offsetY -= height;
                else if ((justifyMask & JustifyMasks.CentreY) != 0)
                    offsetY -= height >> 1;

                i = 0;
                while (div > 0)
                {
                    digit = value / div;

                    if (leadingZero || digit != 0 || div <= 1)
                    {
                        leadingZero = true;
                        nextFontAscii = (byte)(digit + '0');
                        nextWidth = fontWidth[nextFontAscii];

                        if (nextWidth > 0)
                        {
                            if (fontOffsetX != null)
                                offsetX += fontOffsetX[nextFontAscii];

                            spriteBatch.Draw(fontTexture,
                                new Rectangle(offsetX, offsetY + fontOffsetY[nextFontAscii], nextWidth, height),
                                srcRectangle[nextFontAscii], Colour);

                            offsetX += nextWidth + spacing;
                        }
                    }

                    value -= digit * div;
                    div /= 10;
                    i++;
                }
            }
        }

        public void DrawValue(SpriteBatch spriteBatch, int value, Point offset, JustifyMasks justifyMask, HUDReference point)
        {
            DrawValue(spriteBatch, value, new Point(point.Offset.X + offset.X, point.Offset.Y + offset.Y), justifyMask);
        }

        /// <summary>
        /// Draws mins:ss.hh in the layout that the time Length overload measures. The last digit
        /// leaves the pen unadvanced because nothing follows it.
        /// </summary>
        public void DrawTime(SpriteBatch spriteBatch, int mins, int secs, int fracsecs, Point offset, JustifyMasks justifyMask)
        {
            Texture2D fontTexture = Program.Game.ResourceTextures.GetTexture(fontAsset);

            byte nextFontAscii;
            bool leadingMins = (justifyMask & JustifyMasks.LeadingMins) != 0;
            bool leadingSecs = leadingMins || mins > 0 || secs / 10 != 0;
            bool leadingZero = false;
            int i, digit, nextWidth;
            int offsetX = offset.X;
            int offsetY = offset.Y;

            int div = TimeDivisor;

            // Justification relies on the time Length overload with the same mask, so the measured
            // and drawn layouts must change together.
            if ((justifyMask & JustifyMasks.Right) != 0)
                offsetX -= Length(mins, secs, fracsecs, justifyMask);
            else if ((justifyMask & JustifyMasks.CentreX) != 0)
                offsetX -= Length(mins, secs, fracsecs, justifyMask) >> 1;

            if ((justifyMask & JustifyMasks.Bottom) != 0)
                offsetY -= height;
            else if ((justifyMask & JustifyMasks.CentreY) != 0)
                offsetY -= height >> 1;

            // Minute digits are zero-suppressed but at least one is drawn: 0 with LeadingMins
            // gives "0:", and 12 gives "12:".
            if (leadingMins || mins > 0)
            {
                i = 0;
                while (div > 0)
                {
                    digit = mins / div;

                    if (leadingZero || digit != 0 || div <= 1)
                    {
                        leadingZero = true;

                        nextFontAscii = (byte)(digit + '0');
                        nextWidth = fontWidth[nextFontAscii];

                        // The time glyphs are drawn and advanced without the zero-width check the
                        // string loops use.
                        if (fontOffsetX != null)
                            offsetX += fontOffsetX[nextFontAscii];

                        spriteBatch.Draw(fontTexture,
                            new Rectangle(offsetX, offsetY + fontOffsetY[nextFontAscii], nextWidth, height),
                            srcRectangle[nextFontAscii], Colour);

                        offsetX += nextWidth + spacing;
                    }

                    mins -= digit * div;
                    div /= 10;
                    i++;
                }

                nextFontAscii = (byte)':';
                nextWidth = fontWidth[nextFontAscii];
                if (fontOffsetX != null)
                    offsetX += fontOffsetX[nextFontAscii];

                spriteBatch.Draw(fontTexture,
                    new Rectangle(offsetX, offsetY + fontOffsetY[nextFontAscii], nextWidth, height),
                    srcRectangle[nextFontAscii], Colour);

                offsetX += nextWidth + spacing;
            }

            // leadingSecs was computed before the minute loop reduced mins to zero, so it still
            // reflects the caller's minutes.
            if (leadingSecs)
            {
                nextFontAscii = (byte)(secs / 10 + '0');
                nextWidth = fontWidth[nextFontAscii];
                if (fontOffsetX != null)
                    offsetX += fontOffsetX[nextFontAscii];

                spriteBatch.Draw(fontTexture,
                    new Rectangle(offsetX, offsetY + fontOffsetY[nextFontAscii], nextWidth, height),
                    srcRectangle[nextFontAscii], Colour);

                offsetX += nextWidth + spacing;
            }

            {
                // The units of seconds and the dot are drawn in every case.
                nextFontAscii = (byte)(secs % 10 + '0');
                nextWidth = fontWidth[nextFontAscii];
                if (fontOffsetX != null)
                    offsetX += fontOffsetX[nextFontAscii];

                spriteBatch.Draw(fontTexture,
                    new Rectangle(offsetX, offsetY + fontOffsetY[nextFontAscii], nextWidth, height),
                    srcRectangle[nextFontAscii], Colour);

                offsetX += nextWidth + spacing;
            }

            {
                nextFontAscii = (byte)('.');
                nextWidth = fontWidth[nextFontAscii];
                if (fontOffsetX != null)
                    offsetX += fontOffsetX[nextFontAscii];

                spriteBatch.Draw(fontTexture,
                    new Rectangle(offsetX, offsetY + fontOffsetY[nextFontAscii], nextWidth, height),
                    srcRectangle[nextFontAscii], Colour);

                offsetX += nextWidth + spacing;
            }

            {
                // Hundredths are drawn as two digits, so fracsecs 5 appears as "05".
                nextFontAscii = (byte)(fracsecs / 10 + '0');
                nextWidth = fontWidth[nextFontAscii];
                if (fontOffsetX != null)
                    offsetX += fontOffsetX[nextFontAscii];

                spriteBatch.Draw(fontTexture,
                    new Rectangle(offsetX, offsetY + fontOffsetY[nextFontAscii], nextWidth, height),
                    srcRectangle[nextFontAscii], Colour);

                offsetX += nextWidth + spacing;
            }

            {
                nextFontAscii = (byte)(fracsecs % 10 + '0');
                nextWidth = fontWidth[nextFontAscii];
                if (fontOffsetX != null)
                    offsetX += fontOffsetX[nextFontAscii];

                spriteBatch.Draw(fontTexture,
                    new Rectangle(offsetX, offsetY + fontOffsetY[nextFontAscii], nextWidth, height),
                    srcRectangle[nextFontAscii], Colour);
            }
        }

        public void DrawTime(SpriteBatch spriteBatch, int mins, int secs, int fracsecs, Point offset, JustifyMasks justifyMask, HUDReference point)
        {
            DrawTime(spriteBatch, mins, secs, fracsecs, new Point(point.Offset.X + offset.X, point.Offset.Y + offset.Y), justifyMask);
        }
    }
}
