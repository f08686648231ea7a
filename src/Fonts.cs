using System;
using Microsoft.Xna.Framework;

namespace SelteRa
{
    /// <summary>
    /// The game's bitmap fonts. Each sheet is a grid of 16 by 16 cells: character c sits at column
    /// c % 16 and row c / 16. The fill and outline fonts of a family share one set of tables, since
    /// they are drawn at the same point, and FontMainSmallBlack shares the small tables because
    /// text wrapped with FontMainSmall is drawn with it.
    /// </summary>
    public class Fonts
    {
        public const int TitleWidth = 24;
        public const int TitleHeight = 40;
        public const int StatusWidth = 14;
        public const int StatusHeight = 24;
        public const int MainWidth = 18;
        public const int MainHeight = 32;
        public const int SmallWidth = 14;
        public const int SmallHeight = 26;
        public const int TimeWidth = 19;
        public const int TimeHeight = 40;

        // The small fonts also hold the A and B button icons, which the tip texts use.
        public const int ButtonA = 128;
        public const int ButtonB = 129;

        public Font FontTitle;
        public Font FontStatus;
        public Font FontMain;
        public Font FontMainOutline;
        public Font FontMainSmall;
        public Font FontMainSmallOutline;
        public Font FontMainSmallBlack;
        public Font FontTime;
        public Font FontTimeOutline;

        public Fonts()
        {
            FontTitle = CreateFont(ResourceTextures.Assets.FontTitle, TitleWidth, TitleHeight, 2, false);
            FontStatus = CreateFont(ResourceTextures.Assets.FontStatus, StatusWidth, StatusHeight, 1, false);
            FontMain = CreateFont(ResourceTextures.Assets.FontMain, MainWidth, MainHeight, 1, false);
            FontMainOutline = CreateFont(ResourceTextures.Assets.FontMainOutline, MainWidth, MainHeight, 1, false);
            FontMainSmall = CreateFont(ResourceTextures.Assets.FontMainSmall, SmallWidth, SmallHeight, 1, true);
            FontMainSmallOutline = CreateFont(ResourceTextures.Assets.FontMainSmallOutline, SmallWidth, SmallHeight, 1, true);
            FontMainSmallBlack = CreateFont(ResourceTextures.Assets.FontMainSmallBlack, SmallWidth, SmallHeight, 1, true);
            FontTime = CreateFont(ResourceTextures.Assets.FontTime, TimeWidth, TimeHeight, 1, false);
            FontTimeOutline = CreateFont(ResourceTextures.Assets.FontTimeOutline, TimeWidth, TimeHeight, 1, false);
        }

        /// <summary>
        /// Printable ASCII (space to '~') has a glyph, plus the button icons where asked; every
        /// other character has width 0, so it is skipped.
        /// </summary>
        private static Font CreateFont(ResourceTextures.Assets asset, int width, int height, int spacing, bool buttons)
        {
            short[] x = new short[256];
            short[] y = new short[256];
            short[] w = new short[256];
            short[] offsetY = new short[256];
            for (int c = 0; c < 256; c++)
            {
                x[c] = (short)((c % 16) * width);
                y[c] = (short)((c / 16) * height);
                bool glyph = (c >= ' ' && c <= '~') || (buttons && (c == ButtonA || c == ButtonB));
                w[c] = (short)(glyph ? width : 0);
            }
            return new Font(asset, x, y, w, null, offsetY, height, spacing);
        }
    }
}
