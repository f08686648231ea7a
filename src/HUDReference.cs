using System;
using Microsoft.Xna.Framework;

namespace SelteRa
{
    /// <summary>
    /// Holds a reference point to use for drawing 2D stuff.
    /// </summary>
    public class HUDReference
    {
        /// <summary>
        /// The place we draw stuff from - MUST NEVER BE CHANGED.
        /// </summary>
        
        [Flags]
        public enum PointMasks
        {
            // SAFE AREAS  //

            SafeLeft = 0x1,
            SafeRight = 0x2,
            SafeCentreX = 0x4,

            SafeTop = 0x8,
            SafeBottom = 0x10,
            SafeCentreY = 0x20,


            // HUD SAFE AREAS  //

            HUDLeft = 0x40,
            HUDRight = 0x80,
            HUDCentreX = 0x100,

            HUDTop = 0x200,
            HUDBottom = 0x400,
            HUDCentreY = 0x800,


            // SCREEN AREAS  //

            ScreenLeft = 0x1000,
            ScreenRight = 0x2000,
            ScreenCentreX = 0x4000,

            ScreenTop = 0x8000,
            ScreenBottom = 0x10000,
            ScreenCentreY = 0x20000,
        }
        private PointMasks pointMask;

        
        /// <summary>
        /// Gets the current offset of the reference point.
        /// </summary>
        private Point origOffset;
        private Point offset;
        /// <summary>
        /// This is the cached position from the last Update. It goes stale if the display areas
        /// change and Update is not called.
        /// </summary>
        public Point Offset
        {
            get
            {
                return offset;
            }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        public HUDReference(int x, int y, PointMasks point)
        {
            origOffset = new Point(x, y);
            pointMask = point;
            // The position is calculated straight away, so Program.Game.DisplayDetails must
            // already exist when a reference is created.
            Update();
        }


        /// <summary>
        /// Returns the x & y position of a point with the offset added.
        /// </summary>
        public Vector2 Vector2(float x, float y)
        {
            return new Vector2(offset.X + x, offset.Y + y);
        }


        /// <summary>
        /// Returns the x & y position of a point with the offset added. Accepts a point mask.
        /// </summary>
        public Vector2 Vector2(float x, float y, PointMasks mask)
        {
            // The mask given here replaces the stored mask for this call only, but still uses the
            // stored raw offset. The cached offset is not changed.
            Point point = CalcOffset(mask);
            return new Vector2(point.X + x, point.Y + y);
        }


        /// <summary>
        /// Returns the x & y position of a point with the offset added.
        /// </summary>
        public Point Point(int x, int y)
        {
            return new Point(offset.X + x, offset.Y + y);
        }


        /// <summary>
        /// Returns the x & y position of a point with the offset added. Accepts a point mask.
        /// </summary>
        public Point Point(int x, int y, PointMasks mask)
        {
            Point point = CalcOffset(mask);
            return new Point(point.X + x, point.Y + y);
        }


        /// <summary>
        /// Updates the reference point.
        /// </summary>
        public void Update()
        {
            offset = CalcOffset(pointMask);
        }


        /// <summary>
        /// Updates the point offset based on the point mask.
        /// </summary>
        private Point CalcOffset(PointMasks mask)
        {
            DisplayDetails display = Program.Game.DisplayDetails;
            // Point is a struct, so adding to it here never changes origOffset. For example,
            // HUDLeft with an x of 60 and a HUD area left of 64 gives 124.
            Point point = origOffset;

            if ((mask & PointMasks.HUDLeft) != 0)
            {
                point.X += display.HUDArea.Left;
            }
            else if ((mask & PointMasks.HUDRight) != 0)
            {
                point.X += display.HUDArea.Right;
            }
            else if ((mask & PointMasks.HUDCentreX) != 0)
            {
                point.X += display.HUDArea.Center.X;
            }
            else if ((mask & PointMasks.SafeLeft) != 0)
            {
                point.X += display.SafeArea.Left;
            }
            else if ((mask & PointMasks.SafeRight) != 0)
            {
                point.X += display.SafeArea.Right;
            }
            else if ((mask & PointMasks.SafeCentreX) != 0)
            {
                point.X += display.SafeArea.Center.X;
            }
            else if ((mask & PointMasks.ScreenLeft) != 0)
            {
                // Screen left and top are the coordinate origin, so nothing is added and the raw
                // value is used.
                point.X = origOffset.X; // origOffset should ALWAYS be this value
            }
            else if ((mask & PointMasks.ScreenRight) != 0)
            {
                point.X += display.Width;
            }
            else if ((mask & PointMasks.ScreenCentreX) != 0)
            {
                point.X += display.Width / 2;
            }

            if ((mask & PointMasks.HUDTop) != 0)
            {
                point.Y += display.HUDArea.Top;
            }
            else if ((mask & PointMasks.HUDBottom) != 0)
            {
                point.Y += display.HUDArea.Bottom;
            }
            else if ((mask & PointMasks.HUDCentreY) != 0)
            {
                point.Y += display.HUDArea.Center.Y;
            }
            else if ((mask & PointMasks.SafeTop) != 0)
            {
                point.Y += display.SafeArea.Top;
            }
            else if ((mask & PointMasks.SafeBottom) != 0)
            {
                point.Y += display.SafeArea.Bottom;
            }
            else if ((mask & PointMasks.SafeCentreY) != 0)
            {
                point.Y += display.SafeArea.Center.Y;
            }
            else if ((mask & PointMasks.ScreenTop) != 0)
            {
                point.Y = origOffset.Y; // origOffset should ALWAYS be this value
            }
            else if ((mask & PointMasks.ScreenBottom) != 0)
            {
                point.Y += display.Height;
            }
            else if ((mask & PointMasks.ScreenCentreY) != 0)
            {
                point.Y += display.Height / 2;
            }

            return point;
        }
    }
}
