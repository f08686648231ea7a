/*
 * Holds a vertex with a position, a colour, a four-component normal and a texture coordinate, all
 * decoded by Set from half-precision and Bgra5551 values. The 44-byte stride adds 16 for the
 * position, 4 for the colour, 16 for the normal and 8 for the UV, matching offsets 0, 16, 20 and
 * 36.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;


namespace SelteRa
{
    public struct VertexPositionColourNormalXYZWUV
    {
        public Vector4 Position;
        public Color Colour;
        public Vector4 Normal;
        public Vector2 UV;

        public void Set(HalfVector4 position, Bgra5551 colour, HalfVector4 normal, HalfVector2 uv)
        {
            Position = position.ToVector4();
            Colour = new Color(colour.ToVector4());
            Normal = normal.ToVector4();
            UV = uv.ToVector2();
        }
        
        public static int SizeInBytes = 44;
        public static VertexElement[] VertexElements =
        {
            new VertexElement(0, VertexElementFormat.Vector4, VertexElementUsage.Position, 0),
            new VertexElement(16, VertexElementFormat.Color, VertexElementUsage.Color, 0),
            new VertexElement(20, VertexElementFormat.Vector4, VertexElementUsage.Normal, 0),
            new VertexElement(36, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
        };
    }
}
