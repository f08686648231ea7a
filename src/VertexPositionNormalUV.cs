/*
 * Holds a vertex with a position, a three-component normal and a texture coordinate. Set widens
 * the half-precision data and unpacks the int normal, and offsets 0, 16 and 28 end with the 8-byte
 * UV at a 36-byte stride.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;


namespace SelteRa
{
    public struct VertexPositionNormalUV
    {
        public Vector4 Position;
        public Vector3 Normal;
        public Vector2 UV;

        public void Set(HalfVector4 position, int normal, HalfVector2 uv)
        {
            Position = position.ToVector4();
            Normal = Helper.UnpackNormal101010(normal);
            UV = uv.ToVector2();
        }
        
        public static int SizeInBytes = 36;
        public static VertexElement[] VertexElements =
        {
            new VertexElement(0, VertexElementFormat.Vector4, VertexElementUsage.Position, 0),
            new VertexElement(16, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
            new VertexElement(28, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
        };
    }
}
