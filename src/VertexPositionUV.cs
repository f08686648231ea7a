/*
 * Holds a vertex with a position and a texture coordinate, both widened from half precision by
 * Set. The UV's 8 bytes at offset 16 make a 24-byte stride.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;


namespace SelteRa
{
    public struct VertexPositionUV
    {
        public Vector4 Position;
        public Vector2 UV;

        public void Set(HalfVector4 position, HalfVector2 uv)
        {
            Position = position.ToVector4();
            UV = uv.ToVector2();
        }
        
        public static int SizeInBytes = 24;
        public static VertexElement[] VertexElements =
        {
            new VertexElement(0, VertexElementFormat.Vector4, VertexElementUsage.Position, 0),
            new VertexElement(16, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
        };
    }
}
