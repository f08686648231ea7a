/*
 * Stores two mutable Vector3 corners, Min and Max, exactly as the constructor receives them.
 */
using Microsoft.Xna.Framework;

namespace SelteRa
{
    public class BoundBox
    {
        public Vector3 Min;
        public Vector3 Max;

        public BoundBox(Vector3 min, Vector3 max)
        {
            Min = min;
            Max = max;
        }
    }
}
