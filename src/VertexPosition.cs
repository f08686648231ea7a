/*
 * Holds a vertex with only a position. Set widens a half-precision position to full floats, and
 * the single element at offset 0 gives a 16-byte stride.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;

namespace SelteRa
{
    public struct VertexPosition
    {
        public Vector4 Position;

        public void Set(HalfVector4 position) { Position = position.ToVector4(); }

        public static int SizeInBytes = 16;
        public static VertexElement[] VertexElements =
        {
            new VertexElement(0, VertexElementFormat.Vector4, VertexElementUsage.Position, 0),
        };
    }
}
