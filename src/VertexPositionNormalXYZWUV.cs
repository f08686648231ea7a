/*
 * Holds a vertex with a position, a four-component normal and a texture coordinate, all widened
 * from half precision by Set. Offsets 0, 16 and 32, with the 8-byte UV, give a 40-byte stride.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;


namespace SelteRa
{
    public struct VertexPositionNormalXYZWUV
    {
        public Vector4 Position;
        public Vector4 Normal;
        public Vector2 UV;

        public void Set(HalfVector4 position, HalfVector4 normal, HalfVector2 uv)
        {
            Position = position.ToVector4();
            Normal = normal.ToVector4();
            UV = uv.ToVector2();
        }
        
        public static int SizeInBytes = 40;
        public static VertexElement[] VertexElements =
        {
            new VertexElement(0, VertexElementFormat.Vector4, VertexElementUsage.Position, 0),
            new VertexElement(16, VertexElementFormat.Vector4, VertexElementUsage.Normal, 0),
            new VertexElement(32, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
        };
    }
}
