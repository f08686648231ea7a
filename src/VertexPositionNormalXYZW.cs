/*
 * Holds a vertex with a position and a four-component normal, both widened from HalfVector4, so
 * the normal's W is kept. Two 16-byte elements give a 32-byte stride.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;


namespace SelteRa
{
    public struct VertexPositionNormalXYZW
    {
        public Vector4 Position;
        public Vector4 Normal;

        public void Set(HalfVector4 position, HalfVector4 normal)
        {
            Position = position.ToVector4();
            Normal = normal.ToVector4();
        }

        public static int SizeInBytes = 32;
        public static VertexElement[] VertexElements =
        {
            new VertexElement(0, VertexElementFormat.Vector4, VertexElementUsage.Position, 0),
            new VertexElement(16, VertexElementFormat.Vector4, VertexElementUsage.Normal, 0),
        };
    }
}
