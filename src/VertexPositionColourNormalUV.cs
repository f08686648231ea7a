/*
 * Holds a vertex with a position, a colour, a three-component normal and a texture coordinate,
 * filled by Set from half-precision, Bgra5551 and packed-int sources. Element offsets follow the
 * field order with no padding (0, 16, 20 and 32), giving a 40-byte stride.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;


namespace SelteRa
{
    public struct VertexPositionColourNormalUV
    {
        public Vector4 Position;
        public Color Colour;
        public Vector3 Normal;
        public Vector2 UV;

        public void Set(HalfVector4 position, Bgra5551 colour, int normal, HalfVector2 uv)
        {
            Position = position.ToVector4();
            Colour = new Color(colour.ToVector4());
            Normal = Helper.UnpackNormal101010(normal);
            UV = uv.ToVector2();
        }
        
        /// <summary>
        /// This value is the stride between vertices, so it must change together with the offsets
        /// whenever a field is added or resized.
        /// </summary>
        public static int SizeInBytes = 40;
        public static VertexElement[] VertexElements =
        {
            new VertexElement(0, VertexElementFormat.Vector4, VertexElementUsage.Position, 0),
            new VertexElement(16, VertexElementFormat.Color, VertexElementUsage.Color, 0),
            new VertexElement(20, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
            new VertexElement(32, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
        };
    }
}
