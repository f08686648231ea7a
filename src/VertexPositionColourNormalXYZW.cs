/*
 * Holds a vertex with a position, a colour and a four-component normal read from a HalfVector4
 * rather than a packed int. Offsets 0, 16 and 20, plus the 16-byte normal, give a 36-byte stride.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;


namespace SelteRa
{
    public struct VertexPositionColourNormalXYZW
    {
        public Vector4 Position;
        public Color Colour;
        public Vector4 Normal;

        public void Set(HalfVector4 position, Bgra5551 colour, HalfVector4 normal)
        {
            Position = position.ToVector4();
            Colour = new Color(colour.ToVector4());
            Normal = normal.ToVector4();
        }

        public static int SizeInBytes = 36;
        public static VertexElement[] VertexElements =
        {
            new VertexElement(0, VertexElementFormat.Vector4, VertexElementUsage.Position, 0),
            new VertexElement(16, VertexElementFormat.Color, VertexElementUsage.Color, 0),
            new VertexElement(20, VertexElementFormat.Vector4, VertexElementUsage.Normal, 0),
        };
    }
}
