/*
 * Holds a vertex with a position and a colour. The Set overloads fill it from packed
 * half-precision and Bgra5551 data or from full-precision values, and the elements describe a
 * 20-byte stride: a 16-byte position followed by a 4-byte colour.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Graphics.PackedVector;


namespace SelteRa
{
    public struct VertexPositionColour
    {
        public Vector4 Position;
        public Color Colour;

        public void Set(HalfVector4 position, Bgra5551 colour)
        {
            Position = position.ToVector4();
            Colour = new Color(colour.ToVector4());
        }

        public void Set(Vector4 position, Color colour)
        {
            Position = position;
            Colour = colour;
        }

        /// <summary>
        /// The Vector3 and float overloads store W as 0, whereas the other two keep the W they are
        /// given.
        /// </summary>
        public void Set(Vector3 position, Color colour)
        {
            Position = new Vector4(position.X, position.Y, position.Z, 0);
            Colour = colour;
        }

        public void Set(float x, float y, float z, Color colour)
        {
            Position = new Vector4(x, y, z, 0);
            Colour = colour;
        }

        public static int SizeInBytes = 20;
        public static VertexElement[] VertexElements =
        {
            new VertexElement(0, VertexElementFormat.Vector4, VertexElementUsage.Position, 0),
            new VertexElement(16, VertexElementFormat.Color, VertexElementUsage.Color, 0),
        };
    }
}
