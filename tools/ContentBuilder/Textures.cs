using System;
using System.Collections.Generic;

namespace ContentBuilder
{
    /// <summary>
    /// Flat-colour placeholder textures, at the sizes the game's drawing code relies on.
    /// </summary>
    public static class Textures
    {
        private static readonly Dictionary<string, int[]> sizes = new Dictionary<string, int[]>
        {
            // Font sheets: 16 x 16 cells of the sizes in Fonts.cs.
            { "fonttitle", new[] { 16 * 24, 16 * 40 } },
            { "fontstatus", new[] { 16 * 14, 16 * 24 } },
            { "fontmain", new[] { 16 * 18, 16 * 32 } },
            { "fontmainoutline", new[] { 16 * 18, 16 * 32 } },
            { "fontmainsmall", new[] { 16 * 14, 16 * 26 } },
            { "fontmainsmalloutline", new[] { 16 * 14, 16 * 26 } },
            { "fontmainsmallblack", new[] { 16 * 14, 16 * 26 } },
            { "fonttime", new[] { 16 * 19, 16 * 40 } },
            { "fonttimeoutline", new[] { 16 * 19, 16 * 40 } },
            // Sheets of cells and sprites with sizes in ResourceTextures.cs.
            { "fontbuttons", new[] { 4 * 48, 48 } },
            { "awardssmall", new[] { 3 * 48, 40 } },
            { "bonus", new[] { 5 * 28, 36 } },
            { "pressstart", new[] { 356, 48 } },
            { "nameslocked", new[] { 198, 40 } },
            { "namesready1", new[] { 310, 80 } },
            { "namesready2", new[] { 310, 80 } },
            { "namesready3", new[] { 310, 80 } },
            { "namesgo", new[] { 180, 80 } },
            { "nameswelldone", new[] { 263, 60 } },
            { "count0", new[] { 78, 90 } },
            { "count1", new[] { 78, 90 } },
            { "count2", new[] { 78, 90 } },
            { "count3", new[] { 78, 90 } },
            { "crosshair", new[] { 64, 64 } },
            { "arrowleft", new[] { 96, 98 } },
            { "arrowright", new[] { 96, 98 } },
            { "arrowup", new[] { 96, 98 } },
            { "arrowdown", new[] { 96, 98 } },
            { "bar", new[] { 118, 24 } },
            { "baroutline", new[] { 118, 24 } },
            { "statsred", new[] { 30, 16 } },
            { "statsgreen", new[] { 30, 16 } },
            { "statsblue", new[] { 30, 16 } },
            { "splash", new[] { 480, 200 } },
            { "exitleft", new[] { 1024, 720 } },
            { "exitright", new[] { 256, 720 } },
        };

        public static byte[] Texture(string name)
        {
            int[] size;
            if (!sizes.TryGetValue(name, out size))
            {
                size = name.StartsWith("names") ? new[] { 240, 48 } : new[] { 32, 32 };
            }
            // Fonts and white are white, so the colours the game draws them in show (the black
            // font is black); every other texture gets a muted colour of its own, to tell the
            // pieces apart.
            byte r = 255, g = 255, b = 255;
            if (name == "fontmainsmallblack")
            {
                r = g = b = 0;
            }
            else if (!name.StartsWith("font") || name == "fontbuttons")
            {
                if (name != "white")
                {
                    int hash = 0;
                    foreach (char c in name)
                    {
                        hash = hash * 31 + c;
                    }
                    r = (byte)(80 + (hash & 0x7f));
                    g = (byte)(80 + ((hash >> 7) & 0x7f));
                    b = (byte)(80 + ((hash >> 14) & 0x7f));
                }
            }
            return Xnb.Object("Microsoft.Xna.Framework.Content.Texture2DReader, MonoGame.Framework", w => Xnb.WriteTexture(w, size[0], size[1], r, g, b, 255));
        }
    }
}
