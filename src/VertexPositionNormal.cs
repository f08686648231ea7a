/*
 * Holds a colourless vertex with a position and a normal unpacked from an int by
 * Helper.UnpackNormal101010. The normal's 12 bytes at offset 16 make a 28-byte stride.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;


namespace SelteRa
{
    public struct VertexPositionNormal
    {
        public Vector4 Position;
        public Vector3 Normal;

        public void Set(HalfVector4 position, int normal)
        {
            Position = position.ToVector4();
            Normal = Helper.UnpackNormal101010(normal);
        }

        public static int SizeInBytes = 28;
        public static VertexElement[] VertexElements =
        {
            new VertexElement(0, VertexElementFormat.Vector4, VertexElementUsage.Position, 0),
            new VertexElement(16, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
        };
    }
}
