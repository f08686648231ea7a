/*
 * Holds a vertex with a position, a colour and a three-component normal. Set unpacks a compact
 * source vertex, and the 32-byte stride is 16 for the position, 4 for the colour and 12 for the
 * normal.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;


namespace SelteRa
{
    public struct VertexPositionColourNormal
    {
        public Vector4 Position;
        public Color Colour;
        public Vector3 Normal;

        public void Set(HalfVector4 position, Bgra5551 colour, int normal)
        {
            Position = position.ToVector4();
            // Bgra5551 carries a single alpha bit, so the colour comes out either fully opaque or
            // fully transparent.
            Colour = new Color(colour.ToVector4());
            Normal = Helper.UnpackNormal101010(normal);
        }

        public static int SizeInBytes = 32;
        public static VertexElement[] VertexElements =
        {
            new VertexElement(0, VertexElementFormat.Vector4, VertexElementUsage.Position, 0),
            new VertexElement(16, VertexElementFormat.Color, VertexElementUsage.Color, 0),
            new VertexElement(20, VertexElementFormat.Vector3, VertexElementUsage.Normal, 0),
        };
    }
}
