/*
 * Draws the bottom-of-screen status bar with its button prompts, using a flags mask to choose a
 * label for each of three slots: left (B button), middle (X button, "Buy Game") and right (A
 * button). Draw first drops the BuyGame bit when the save system says it can't be shown, then
 * draws the background and then the buttons. Each text helper measures its label with the status
 * font, and the background and button layouts use the same widths and offsets, so the panels line
 * up with the prompts. DrawPracticeButtons is a separate layout that uses the outlined main font
 * at a given alpha and can stack a second right-hand prompt.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    public class MenuStatusbar
    {
        /// <summary>
        /// Each value is a distinct bit, so values can be combined. Within the left group
        /// (Back…BackRoom) and the right group (Select…SelectPreviousTip), only the first set bit
        /// in checking order gives the label: Back | BackRetry shows "Back".
        /// </summary>
        [Flags]
        public enum IconMasks
        {
            None = 0,
            Background = (1 << 0),

            Back = (1 << 1),
            BackRetry = (1 << 2),
            BackMainMenu = (1 << 3),
            BackHelicopter = (1 << 4),
            BackRoom = (1 << 5),

            BuyGame = (1 << 6),

            Select = (1 << 7),
            SelectContinue = (1 << 8),
            SelectMainMenu = (1 << 9),
            SelectChallenge = (1 << 10),
            SelectNextTip = (1 << 11),
            SelectPreviousTip = (1 << 12),
        };

        /// <summary>
        /// The order matters because DrawButton uses (int)button * ButtonSize as the source X in
        /// the button sheet: A takes the cell at 0, B at 48, X at 96 and Y at 144.
        /// </summary>
        public enum Buttons
        {
            A,
            B,
            X,
            Y,
        }

        /// <summary>
        /// ButtonSize is both the pixel size of a cell in the button sheet and the size the button
        /// is drawn at; ButtonOffsetX is the distance from a button's left edge to where its label
        /// starts.
        /// </summary>
        public const int ButtonSize = 48;
        public const int ButtonOffsetX = 56;
        public const int ButtonOffsetY = -12;
        public const int TextOffsetY = -5;

        /// <summary>
        /// BuyGameOffset is the gap to the left of the right-hand label where the middle group is
        /// placed; TipYGap is the vertical step that moves a second practice prompt below the
        /// first.
        /// </summary>
        private const int BuyGameOffset = -140;
        private const int TipYGap = 46;

        #region Public Methods

        public void Draw(IconMasks iconMask, HUDReference referenceStatusLeft, HUDReference referenceStatusRight)
        {
            // The bit is removed before both draw calls so the background and the buttons agree on
            // whether the middle slot exists.
            if (!Program.Game.SaveLoad.CanShowBuyGame(Program.Game.Menu.SignInPlayerIndex))
            {
                iconMask &= ~IconMasks.BuyGame;
            }

            DrawStatusbarBackground(iconMask, referenceStatusLeft, referenceStatusRight);
            DrawButtons(iconMask, Program.Game.Fonts.FontStatus, referenceStatusLeft, referenceStatusRight);
        }

        /// <summary>
        /// Returns the label for the first left-group bit that is set, or an empty string, together
        /// with its width in the status font. Callers draw a slot only when that width is above
        /// zero.
        /// </summary>
        private static void GetLeftText(IconMasks iconMask, out string text, out int length)
        {
            text = "";

            if ((iconMask & IconMasks.Back) != 0)
            {
                text = "Back";
            }
            else if ((iconMask & IconMasks.BackRetry) != 0)
            {
                text = "Retry";
            }
            else if ((iconMask & IconMasks.BackMainMenu) != 0)
            {
                text = "Main Menu";
            }
            else if ((iconMask & IconMasks.BackHelicopter) != 0)
            {
                text = "Select Helicopter";
            }
            else if ((iconMask & IconMasks.BackRoom) != 0)
            {
                text = "Select Room";
            }

            length = Program.Game.Fonts.FontStatus.Length(text);
        }

        /// <summary>
        /// The middle slot has a single possible label, so it has no priority order.
        /// </summary>
        private static void GetMiddleText(IconMasks iconMask, out string text, out int length)
        {
            text = "";

            if ((iconMask & IconMasks.BuyGame) != 0)
            {
                text = "Buy Game";
            }

            length = Program.Game.Fonts.FontStatus.Length(text);
        }

        /// <summary>
        /// Uses the same first-match rule as GetLeftText over the right-group bits;
        /// SelectPreviousTip is reached only when no earlier right bit is set.
        /// </summary>
        private static void GetRightText(IconMasks iconMask, out string text, out int length)
        {
            text = "";

            if ((iconMask & IconMasks.Select) != 0)
            {
                text = "Select";
            }
            else if ((iconMask & IconMasks.SelectContinue) != 0)
            {
                text = "Continue";
            }
            else if ((iconMask & IconMasks.SelectMainMenu) != 0)
            {
                text = "Main Menu";
            }
            else if ((iconMask & IconMasks.SelectChallenge) != 0)
            {
                text = "Select Challenge";
            }
            else if ((iconMask & IconMasks.SelectNextTip) != 0)
            {
                text = "Next Tip";
            }
            else if ((iconMask & IconMasks.SelectPreviousTip) != 0)
            {
                text = "Last Tip";
            }

            length = Program.Game.Fonts.FontStatus.Length(text);
        }

        public static void DrawButtons(IconMasks iconMask, Font font, HUDReference referenceStatusLeft, HUDReference referenceStatusRight)
        {
            SpriteBatch spriteBatch = Program.Game.SpriteBatch;
            string leftText;
            int leftLength;

            // The left group is drawn from the left reference point: the button sits at the
            // reference X and the label starts ButtonOffsetX pixels to its right.
            GetLeftText(iconMask, out leftText, out leftLength);

            if (leftLength > 0)
            {
                DrawButton(Buttons.B, new Point(referenceStatusLeft.Offset.X, referenceStatusLeft.Offset.Y + ButtonOffsetY), Color.White);
                font.DrawString(spriteBatch, leftText, new Point(ButtonOffsetX, TextOffsetY), referenceStatusLeft);
            }

            int rightLength;
            string rightText;

            GetRightText(iconMask, out rightText, out rightLength);

            string middleText;
            int middleLength;

            GetMiddleText(iconMask, out middleText, out middleLength);

            if (middleLength > 0)
            {
                // The middle group is laid out right to left from the right reference. For
                // example, with rightLength 100 and middleLength 80, x is -240, the label starts
                // at -320 and the X button at -376, all relative to the reference X.
                int x = BuyGameOffset - rightLength;

                DrawButton(Buttons.X, new Point(referenceStatusRight.Offset.X + x + (-middleLength - ButtonOffsetX), referenceStatusRight.Offset.Y + ButtonOffsetY), Color.White);
                font.DrawString(spriteBatch, middleText, new Point(x - middleLength, TextOffsetY), referenceStatusRight);
            }

            if (rightLength > 0)
            {
                // The right label is right-aligned: it starts at -rightLength so it ends at the
                // reference point, and its A button sits ButtonOffsetX pixels further left.
                DrawButton(Buttons.A, new Point(referenceStatusRight.Offset.X + (-rightLength - ButtonOffsetX), referenceStatusRight.Offset.Y + ButtonOffsetY), Color.White);
                font.DrawString(spriteBatch, rightText, new Point(-rightLength, TextOffsetY), referenceStatusRight);
            }
        }

        /// <summary>
        /// The layout matches DrawButtons, but the left prompt uses the X button, there is no
        /// middle slot, and a "Last Tip" prompt can be drawn under the right-hand one. The fonts
        /// are shared objects, so their colour is changed for the duration of this call and set
        /// back to white at the end.
        /// </summary>
        public static void DrawPracticeButtons(IconMasks iconMask, HUDReference referenceStatusLeft, HUDReference referenceStatusRight, float alpha)
        {
            SpriteBatch spriteBatch = Program.Game.SpriteBatch;
            Font font = Program.Game.Fonts.FontMain;
            Font fontOutline = Program.Game.Fonts.FontMainOutline;
            string text;
            int length;
            int offset = 0;

            font.Colour = fontOutline.Colour = new Color(1f, 1f, 1f, alpha);

            GetLeftText(iconMask, out text, out length);

            if (length > 0)
            {
                DrawButton(Buttons.X, new Point(referenceStatusLeft.Offset.X, referenceStatusLeft.Offset.Y + ButtonOffsetY), font.Colour);
                // The outline font is drawn first and the main font on top of it at the same
                // position.
                fontOutline.DrawString(spriteBatch, text, new Point(ButtonOffsetX, TextOffsetY), referenceStatusLeft);
                font.DrawString(spriteBatch, text, new Point(ButtonOffsetX, TextOffsetY), referenceStatusLeft);
            }

            // Masking out SelectPreviousTip lets this call show any other right-group label. The
            // next call masks in only that bit, so with both SelectNextTip and SelectPreviousTip
            // set, "Next Tip" is drawn first and "Last Tip" second.
            GetRightText(iconMask & ~IconMasks.SelectPreviousTip, out text, out length);

            if (length > 0)
            {
                DrawButton(Buttons.A, new Point(referenceStatusRight.Offset.X + (-length - ButtonOffsetX), referenceStatusRight.Offset.Y + ButtonOffsetY), font.Colour);
                fontOutline.DrawString(spriteBatch, text, new Point(-length, TextOffsetY), referenceStatusRight);
                font.DrawString(spriteBatch, text, new Point(-length, TextOffsetY), referenceStatusRight);
                // TipYGap is added only when the first right prompt was drawn, so "Last Tip" moves
                // down 46 pixels when both appear and keeps the top position when it is alone.
                offset += TipYGap;
            }

            GetRightText(iconMask & IconMasks.SelectPreviousTip, out text, out length);

            if (length > 0)
            {
                DrawButton(Buttons.B, new Point(referenceStatusRight.Offset.X + (-length - ButtonOffsetX), referenceStatusRight.Offset.Y + ButtonOffsetY + offset), font.Colour);
                fontOutline.DrawString(spriteBatch, text, new Point(-length, TextOffsetY + offset), referenceStatusRight);
                font.DrawString(spriteBatch, text, new Point(-length, TextOffsetY + offset), referenceStatusRight);
            }

            font.Colour = fontOutline.Colour = Color.White;
        }

        /// <summary>
        /// Copies one ButtonSize square from the shared button sheet, choosing the column by the
        /// enum value, and draws it at the given screen point with the given tint.
        /// </summary>
        public static void DrawButton(Buttons button, Point offset, Color colour)
        {
            Texture2D textureFontButtons = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.FontButtons);

            Program.Game.SpriteBatch.Draw(textureFontButtons, new Rectangle(offset.X, offset.Y, ButtonSize, ButtonSize), new Rectangle((int)button * ButtonSize, 0, ButtonSize, ButtonSize), colour);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the bar from stretched strips and end caps. On the left, StatusLeft stretches
        /// from 0 to the end of the left label, followed by a MiddleDown cap. On the right, a
        /// MiddleUp cap sits before the leftmost right-side prompt, followed by StatusLeft
        /// stretched to the screen edge. StatusRight fills the gap between the two. Both rightLeft
        /// and rightRight start at the screen width, which means there is no right panel.
        /// </summary>
        private void DrawStatusbarBackground(IconMasks iconMask, HUDReference referenceStatusLeft, HUDReference referenceStatusRight)
        {
            SpriteBatch spriteBatch = Program.Game.SpriteBatch;
            Texture2D textureStatusLeft = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.StatusLeft);
            Texture2D textureStatusMiddleUp = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.StatusMiddleUp);
            Texture2D textureStatusMiddleDown = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.StatusMiddleDown);
            Texture2D textureStatusRight = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.StatusRight);
            string leftText;
            string rightText;
            int leftLength = 0;
            int rightLeft = Program.Game.DisplayDetails.Width;
            int rightRight = Program.Game.DisplayDetails.Width;
            // Each strip is drawn upward from statusbarTop by subtracting its texture height.
            int statusbarTop = Program.Game.DisplayDetails.Height + 20;     // + 20 = Overlap in gradient to remove top pixel
            int length;

            GetLeftText(iconMask, out leftText, out length);
           
            if (length > 0)
            {
                // This is the right edge of the left label. For example, a reference X of 60 and a
                // text width of 100 give 216, and the MiddleDown cap then adds its own width.
                leftLength = referenceStatusLeft.Offset.X + ButtonOffsetX + length;

                spriteBatch.Draw(textureStatusLeft, new Rectangle(0, statusbarTop - textureStatusLeft.Height, leftLength, textureStatusLeft.Height), Color.White);
                spriteBatch.Draw(textureStatusMiddleDown, new Vector2(leftLength, statusbarTop - textureStatusMiddleDown.Height), Color.White);

                leftLength += textureStatusMiddleDown.Width;
            }

            GetRightText(iconMask, out rightText, out length);
            int extraLength;

            // Only the width of the middle label is used here. The right-hand position follows the
            // same arithmetic as DrawButtons.
            GetMiddleText(iconMask, out leftText, out extraLength);

            if (extraLength > 0)
            {
                int x = BuyGameOffset - length;

                // This is the left edge of the X button minus the MiddleUp cap width. Using the
                // example above (right label 100, middle label 80), that is reference X - 376 -
                // cap width.
                rightRight = referenceStatusRight.Offset.X + x - ButtonOffsetX - extraLength - textureStatusMiddleUp.Width;
            }
            else
                if (length > 0)
                {
                    rightRight = referenceStatusRight.Offset.X - ButtonOffsetX - length - textureStatusMiddleUp.Width;
                }

            // The right panel is drawn only when a right or middle group moved rightRight in from
            // the screen width.
            if (rightRight < Program.Game.DisplayDetails.Width)
            {
                rightLeft = rightRight;

                spriteBatch.Draw(textureStatusMiddleUp, new Vector2(rightRight, statusbarTop - textureStatusMiddleUp.Height), Color.White);

                rightRight += textureStatusMiddleUp.Width;

                spriteBatch.Draw(textureStatusLeft, new Rectangle(rightRight, statusbarTop - textureStatusLeft.Height, Program.Game.DisplayDetails.Width - rightRight, textureStatusLeft.Height), Color.White);
            }

            // The filler is skipped when the two sides meet or overlap, which avoids a zero or
            // negative width.
            if (rightLeft > leftLength)
            {
                spriteBatch.Draw(textureStatusRight, new Rectangle(leftLength, statusbarTop - textureStatusRight.Height, rightLeft - leftLength, textureStatusRight.Height), Color.White);
            }

            Texture2D textureGradientBottom = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.GradientBottom);

            // The gradient is centred horizontally, aligned to the bottom of the display and drawn
            // at half alpha.
            spriteBatch.Draw(textureGradientBottom, new Vector2((Program.Game.DisplayDetails.Width - textureGradientBottom.Width) / 2, Program.Game.DisplayDetails.Height - textureGradientBottom.Height), new Color(1.0f, 1.0f, 1.0f, 0.5f)); 
        }

        #endregion
    }
}
