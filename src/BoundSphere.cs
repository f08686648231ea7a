/*
 * Holds a sphere as a public centre point and radius, both set by the constructor and freely
 * writable.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace SelteRa
{
    public class BoundSphere
    {
        public Vector3 Centre;
        public float Radius;
        
        public BoundSphere(Vector3 centre, float radius)
        {
            this.Centre = centre;
            this.Radius = radius;
        }
    }
}
