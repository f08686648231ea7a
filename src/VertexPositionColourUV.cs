/*
 * Holds a vertex with a position, a colour and a texture coordinate. Set decodes half-precision
 * and Bgra5551 input, and the 28-byte stride is the 16-byte position, 4-byte colour and 8-byte UV
 * laid end to end.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;


namespace SelteRa
{
    public struct VertexPositionColourUV
    {
        public Vector4 Position;
        public Color Colour;
        public Vector2 UV;

        public void Set(HalfVector4 position, Bgra5551 colour, HalfVector2 uv)
        {
            Position = position.ToVector4();
            Colour = new Color(colour.ToVector4());
            UV = uv.ToVector2();
        }
        
        public static int SizeInBytes = 28;
        public static VertexElement[] VertexElements =
        {
            new VertexElement(0, VertexElementFormat.Vector4, VertexElementUsage.Position, 0),
            new VertexElement(16, VertexElementFormat.Color, VertexElementUsage.Color, 0),
            new VertexElement(20, VertexElementFormat.Vector2, VertexElementUsage.TextureCoordinate, 0),
        };
    }
}
