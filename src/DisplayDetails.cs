/*
 * Holds display measurements and safe regions as plain get/set properties, with no checks and
 * nothing derived from one value to another.
 */
using Microsoft.Xna.Framework;

namespace SelteRa
{
    public class DisplayDetails
    {
        // Primary display space variables.
        private int width;
        private int height;

        // The safe rectangle for the display.
        private Rectangle safeArea;

        // HUD safe area (back buffer space).
        private Rectangle hudArea;

        /// <summary>
        /// These are kept as the caller gives them; nothing here computes them from width and
        /// height, so callers must keep all three consistent.
        /// </summary>
        private bool isWideScreen;
        private float aspectRatio;


        /// <summary>
        /// The value is not clamped, so zero or negative values pass through unchanged.
        /// </summary>
        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public bool IsWideScreen
        {
            get { return isWideScreen; }
            set { isWideScreen = value; }
        }

        public float AspectRatio
        {
            get { return aspectRatio; }
            set { aspectRatio = value; }
        }

        public Rectangle SafeArea
        {
            get { return safeArea; }
            set { safeArea = value; }
        }

        public Rectangle HUDArea
        {
            get { return hudArea; }
            set { hudArea = value; }
        }
    }
}
