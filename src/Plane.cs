/*
 * A plane stored as a unit normal n and offset d, so that n·p + d = 0 on the plane. It is built
 * from three points and offers signed distance, height at a given x and z, and the distance along
 * a ray approaching from either side.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    public class Plane
    {
        #region Variables

        private Vector3 normal;
        private float d;

        #endregion

        #region Accessors

        public Vector3 Normal
        {
            get { return normal; }
            set { normal = value; }
        }

        public float D
        {
            get { return d; }
            set { d = value; }
        }

        #endregion

        #region Public Methods

        public Plane()
        {
        }

        public Plane(Vector3 loc, Vector3 vec1, Vector3 vec2)
        {
            CalcNormal(loc, vec1, vec2);
            // d is chosen so that loc itself gives a distance of zero.
            d = -(loc.X * normal.X + loc.Y * normal.Y + loc.Z * normal.Z);
        }

        public float DistanceToPlane(Vector3 pos)
        {
            // The result is signed: positive on the side the normal points to, negative on the
            // other side.
            return normal.X * pos.X + normal.Y * pos.Y + normal.Z * pos.Z + d;
        }

        public float VerticalHeightToPlane(float x, float z)
        {
            // Solves the plane equation for y; this needs a non-zero normal.Y.
            return (x * normal.X + z * normal.Z + d) / -normal.Y;
        }

        /// <summary>
        /// Accepts only rays moving against the normal and returns -1 for parallel or receding
        /// rays. Example: normal (0,1,0), d 0, origin (0,5,0), direction (0,-1,0) gives dp = -1 and
        /// a distance of 5.
        /// </summary>
        public float DistanceToPlane(Vector3 origin, Vector3 dirNormal)
        {
            float dp = normal.X * dirNormal.X + normal.Y * dirNormal.Y + normal.Z * dirNormal.Z;

            if (dp >= 0.0f)
            {
                return -1.0f;
            }

            return -(origin.X * normal.X + origin.Y * normal.Y + origin.Z * normal.Z + d) / dp;
        }

        /// <summary>
        /// The mirror case: accepts only rays moving along the normal, such as a ray leaving from
        /// behind the plane.
        /// </summary>
        public float OutsideDistanceToPlane(Vector3 origin, Vector3 dirNormal)
        {
            float dp = normal.X * dirNormal.X + normal.Y * dirNormal.Y + normal.Z * dirNormal.Z;

            if (dp <= 0.0f)
            {
                return -1.0f;
            }

            return -(origin.X * normal.X + origin.Y * normal.Y + origin.Z * normal.Z + d) / dp;
        }

        public void CalcNormal(Vector3 loc, Vector3 vec1, Vector3 vec2)
        {
            Vector3 v1 = vec1 - loc;
            Vector3 v2 = vec2 - loc;
            // While every component of both edges lies inside (-1, 1), both edges are multiplied
            // by 10, at most ten times. This enlarges tiny edges before the cross product; the
            // direction is unchanged because both are scaled equally.
            for (int i = 0; i < 10 && (v1.X > -1.0f && v1.X < 1.0f && v1.Y > -1.0f && v1.Y < 1.0f && v1.Z > -1.0f && v1.Z < 1.0f && v2.X > -1.0f && v2.X < 1.0f && v2.Y > -1.0f && v2.Y < 1.0f && v2.Z > -1.0f && v2.Z < 1.0f); v1 *= 10f, v2 *= 10f, i++)
            {
            }

            normal = Vector3.Cross(v1, v2);
            normal.Normalize();
        }

        #endregion
    }
}
