/*
 * Builds a static collision mesh from vertex and index arrays and answers ray-distance queries
 * against it. The constructor first transforms every vertex by the given matrix while growing an
 * axis-aligned bounding box. It then turns each group of four face indices into a CollisionFace
 * holding its plane, the dominant axis of its normal, and copies of its corners. RayDistTo
 * intersects the ray with each face's plane. PointInCollisionFace then drops the dominant axis and
 * runs a 2D inside test on the other two coordinates, and the nearest accepted distance wins.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    public class CollisionStaticCamera
    {
       
        /// <summary>
        /// Per-component minimum over all transformed vertices, computed by InitVertices during
        /// construction; BoundMax is the matching maximum. Both stay at Vector3.Zero when the
        /// vertex array is empty.
        /// </summary>
        public Vector3 BoundMin
        {
            get { return boundMin; }
        }
        private Vector3 boundMin = Vector3.Zero;

 
        public Vector3 BoundMax
        {
            get { return boundMax; }
        }
        private Vector3 boundMax = Vector3.Zero;
        
        /// <summary>
        /// Face indices refer into the transformed vertex array, so each one must be less than
        /// vertices.Length or building a face throws.
        /// </summary>
        public CollisionStaticCamera(Vector3[] vertices, ushort[] faces, ushort[] edges, Matrix matrix)
        {
            int n = 0;

            // Faces and bounds end up in the matrix's output space, so rays passed to RayDistTo
            // must be expressed in that same space.
            Vector3[] transformedVertices = InitVertices(vertices, matrix);

            // Faces

            collisionFaces = new CollisionFace[faces.Length / 4];

            // The face count is faces.Length / 4 with integer division, so 10 indices give 2 faces
            // and the last 2 are ignored. n steps by 4 to the next group.
            for (int i = 0; i < collisionFaces.Length; i++)
            {
                collisionFaces[i] = new CollisionFace(transformedVertices,
                    faces[n], faces[n + 1], faces[n + 2], faces[n + 3]);

                n += 4;
            }
     
        }

        /// <summary>
        /// Returns a new array of transformed copies and leaves srcvertices unchanged; boundMin and
        /// boundMax are updated as a side effect.
        /// </summary>
        private Vector3[] InitVertices(Vector3[] srcvertices, Matrix matrix)
        {
            int count = srcvertices.Length;
       
            Vector3[] vertices = new Vector3[count];

            for (int i = 0; i < count; i++)
            {
                Vector3 srcVertex = srcvertices[i];

                Vector3.Transform(ref srcVertex, ref matrix, out srcVertex);

                vertices[i] = srcVertex;

                // The first vertex seeds both bounds so the running min/max never compares against
                // the initial zero. For example, (2,5,1) then (4,3,1) give min (2,3,1) and max
                // (4,5,1).
                if (i == 0)
                {
                    boundMin = boundMax = srcVertex;
                }
                else
                {
                    if (srcVertex.X < boundMin.X)
                        boundMin.X = srcVertex.X;
                    if (srcVertex.Y < boundMin.Y)
                        boundMin.Y = srcVertex.Y;
                    if (srcVertex.Z < boundMin.Z)
                        boundMin.Z = srcVertex.Z;

                    if (srcVertex.X > boundMax.X)
                        boundMax.X = srcVertex.X;
                    if (srcVertex.Y > boundMax.Y)
                        boundMax.Y = srcVertex.Y;
                    if (srcVertex.Z > boundMax.Z)
                        boundMax.Z = srcVertex.Z;
                }
            }

            return vertices;
        }

        #region CollisionFace Class

        /// <summary>
        /// One planar triangle or quad, with its own copies of the corner positions and the data
        /// needed to test whether a point on its plane lies inside it.
        /// </summary>
        public class CollisionFace
        {
            private Vector3[] vertices;

            public Vector3[] Vertices
            {
                get { return vertices; }
            }

            private Plane plane;

            public Plane Plane
            {
                get { return plane; }
            }

            private Helper.Axes axis;

            public Helper.Axes Axis
            {
                get { return axis; }
            }

            private int count;
            
            public int Count
            {
                get { return count; }
            }
            
            public CollisionFace(Vector3[] srcVertices, int i0, int i1, int i2, int i3)
            {
                // The points are a cyclic rotation of i0, i1, i2, which keeps that winding and so
                // the same normal direction. Only the first three corners define the plane; a
                // quad's fourth corner is not used here.
                plane = new Plane(srcVertices[i1], srcVertices[i2], srcVertices[i0]);

                // Axis is the normal component with the largest magnitude, which is the coordinate
                // dropped when projecting to 2D, so the projection does not flatten into a line.
                // Ties favour Z, then Y over X. For example, normal (0.6, 0, 0.8) passes 0.6 > 0,
                // fails 0.6 > 0.8, and gives Z.
                if (Math.Abs(plane.Normal.X) > Math.Abs(plane.Normal.Y))
                    axis = (Math.Abs(plane.Normal.X) > Math.Abs(plane.Normal.Z) ? Helper.Axes.X : Helper.Axes.Z);
                else
                    axis = (Math.Abs(plane.Normal.Y) > Math.Abs(plane.Normal.Z) ? Helper.Axes.Y : Helper.Axes.Z);

                // A face whose fourth index repeats its third becomes a three-corner triangle; any
                // other value gives a quad.
                count = (i2 == i3 ? 3 : 4);

                vertices = new Vector3[count];
                
                vertices[0] = srcVertices[i0];
                vertices[1] = srcVertices[i1];
                vertices[2] = srcVertices[i2];
                
                if(count == 4)
                    vertices[3] = srcVertices[i3];
            }

            // X or Y implicit when normal of collider face is Z and aligned with face
            public bool PointInQuadXY(float x, float y)
            {
                // For each edge a→b this takes the 2D cross product of (b − a) and (point − b).
                // The point is inside when every edge agrees with edge 0→1 on the sign, with zero
                // grouped with negative. The test therefore accepts either winding but assumes a
                // convex quad. Edges 2→3 and 3→0 are checked the same way below.
                if ((((vertices[1].X - vertices[0].X) * (y - vertices[1].Y) - (vertices[1].Y - vertices[0].Y) * (x - vertices[1].X)) <= 0.0f) != 
                    (((vertices[2].X - vertices[1].X) * (y - vertices[2].Y) - (vertices[2].Y - vertices[1].Y) * (x - vertices[2].X)) <= 0.0f))
                    return false;

                if((((vertices[3].X - vertices[2].X) * (y - vertices[3].Y) - (vertices[3].Y - vertices[2].Y) * (x - vertices[3].X)) <= 0.0f) != 
                    (((vertices[1].X - vertices[0].X) * (y - vertices[1].Y) - (vertices[1].Y - vertices[0].Y) * (x - vertices[1].X)) <= 0.0f))
                    return false;

                if((((vertices[0].X - vertices[3].X) * (y - vertices[0].Y) - (vertices[0].Y - vertices[3].Y) * (x - vertices[0].X)) <= 0.0f) !=
                    (((vertices[1].X - vertices[0].X) * (y - vertices[1].Y) - (vertices[1].Y - vertices[0].Y) * (x - vertices[1].X)) <= 0.0f))
                    return false;

                return true;
            }

            // X or Y implicit
            public bool PointInTriXY(float x, float y)
            {
                // Triangle version over edges 0→1, 1→2 and 2→0. With corners (0,0), (1,0), (0,1),
                // the point (1,1) gives 1 then (−1)·0 − 1·1 = −1, so the signs differ and it
                // returns false. The point (0.25,0.25) gives 0.25, 0.5 and 0.25 and returns true.
                if ((((vertices[1].X - vertices[0].X) * (y - vertices[1].Y) - (vertices[1].Y - vertices[0].Y) * (x - vertices[1].X)) <= 0.0f) !=
                    (((vertices[2].X - vertices[1].X) * (y - vertices[2].Y) - (vertices[2].Y - vertices[1].Y) * (x - vertices[2].X)) <= 0.0f))
                    return false;

                // The closing edge 2→0 stands in for edge 3→0, since a triangle's array has only
                // three entries.
                if ((((vertices[0].X - vertices[2].X) * (y - vertices[0].Y) - (vertices[0].Y - vertices[2].Y) * (x - vertices[0].X)) <= 0.0f) !=
                    (((vertices[1].X - vertices[0].X) * (y - vertices[1].Y) - (vertices[1].Y - vertices[0].Y) * (x - vertices[1].X)) <= 0.0f))
                    return false;

                return true;
            }

            // X or Z Implicit
            public bool PointInQuadXZ(float x, float z)
            {
                // Same convex test as PointInQuadXY with Z in place of Y; used for faces whose
                // normal is mostly along Y.
                if((((vertices[1].X - vertices[0].X) * (z - vertices[1].Z) - (vertices[1].Z - vertices[0].Z) * (x - vertices[1].X)) <= 0.0f) !=
                    (((vertices[2].X - vertices[1].X) * (z - vertices[2].Z) - (vertices[2].Z - vertices[1].Z) * (x - vertices[2].X)) <= 0.0f))
                    return false;

                if ((((vertices[3].X - vertices[2].X) * (z - vertices[3].Z) - (vertices[3].Z - vertices[2].Z) * (x - vertices[3].X)) <= 0.0f) !=
                    (((vertices[1].X - vertices[0].X) * (z - vertices[1].Z) - (vertices[1].Z - vertices[0].Z) * (x - vertices[1].X)) <= 0.0f))
                    return false;

                if ((((vertices[0].X - vertices[3].X) * (z - vertices[0].Z) - (vertices[0].Z - vertices[3].Z) * (x - vertices[0].X)) <= 0.0f) !=
                    (((vertices[1].X - vertices[0].X) * (z - vertices[1].Z) - (vertices[1].Z - vertices[0].Z) * (x - vertices[1].X)) <= 0.0f))
                    return false;

                return true;
            }

            // X or Z Implicit
            public bool PointInTriXZ(float x, float z)
            {
                if ((((vertices[1].X - vertices[0].X) * (z - vertices[1].Z) - (vertices[1].Z - vertices[0].Z) * (x - vertices[1].X)) <= 0.0f) !=
                    (((vertices[2].X - vertices[1].X) * (z - vertices[2].Z) - (vertices[2].Z - vertices[1].Z) * (x - vertices[2].X)) <= 0.0f))
                    return false;

                if ((((vertices[0].X - vertices[2].X) * (z - vertices[0].Z) - (vertices[0].Z - vertices[2].Z) * (x - vertices[0].X)) <= 0.0f) != 
                    (((vertices[1].X - vertices[0].X) * (z - vertices[1].Z) - (vertices[1].Z - vertices[0].Z) * (x - vertices[1].X)) <= 0.0f))
                    return false;

                return true;
            }

            // Y or Z Implicit
            public bool PointInQuadYZ(float y, float z)
            {
                // Same test in the Y/Z plane, for faces whose normal is mostly along X.
                if((((vertices[1].Y - vertices[0].Y) * (z - vertices[1].Z) - (vertices[1].Z - vertices[0].Z) * (y - vertices[1].Y)) <= 0.0f) != 
                    (((vertices[2].Y - vertices[1].Y) * (z - vertices[2].Z) - (vertices[2].Z - vertices[1].Z) * (y - vertices[2].Y)) <= 0.0f))
                    return false;

                if ((((vertices[3].Y - vertices[2].Y) * (z - vertices[3].Z) - (vertices[3].Z - vertices[2].Z) * (y - vertices[3].Y)) <= 0.0f) != 
                    (((vertices[1].Y - vertices[0].Y) * (z - vertices[1].Z) - (vertices[1].Z - vertices[0].Z) * (y - vertices[1].Y)) <= 0.0f))
                    return false;

                if ((((vertices[0].Y - vertices[3].Y) * (z - vertices[0].Z) - (vertices[0].Z - vertices[3].Z) * (y - vertices[0].Y)) <= 0.0f) !=
                    (((vertices[1].Y - vertices[0].Y) * (z - vertices[1].Z) - (vertices[1].Z - vertices[0].Z) * (y - vertices[1].Y)) <= 0.0f))
                    return false;

                return true;
            }

            // Y or Z Implicit
            public bool PointInTriYZ(float y, float z)
            {
                if((((vertices[1].Y - vertices[0].Y) * (z - vertices[1].Z) - (vertices[1].Z - vertices[0].Z) * (y - vertices[1].Y)) <= 0.0f) !=
                    (((vertices[2].Y - vertices[1].Y) * (z - vertices[2].Z) - (vertices[2].Z - vertices[1].Z) * (y - vertices[2].Y)) <= 0.0f))
                   return false;

                if ((((vertices[0].Y - vertices[2].Y) * (z - vertices[0].Z) - (vertices[0].Z - vertices[2].Z) * (y - vertices[0].Y)) <= 0.0f) !=
                    (((vertices[1].Y - vertices[0].Y) * (z - vertices[1].Z) - (vertices[1].Z - vertices[0].Z) * (y - vertices[1].Y)) <= 0.0f))
                    return false;

                return true;
            }
    
        }

        #endregion

        /// <summary>
        /// One entry per four-index group, filled in by the constructor and scanned in order by
        /// RayDistTo.
        /// </summary>
        CollisionFace[] collisionFaces = null;

        /// <summary>
        /// Returns true with the smallest accepted distance, or false with dist set to 0. Distance
        /// is counted in multiples of dirNormal's length, so it equals a world distance only when
        /// dirNormal has length 1.
        /// </summary>
        public bool RayDistTo(Vector3 origin, Vector3 dirNormal, out float dist)
        {
            // Acts as a range limit: plane hits farther than 100000 fail the check below and are
            // never reported.
            float minDist = 100000.0f;
            bool hit = false;

            for (int i = 0; i < collisionFaces.Length; i++)
            {
                CollisionFace collisionFace = collisionFaces[i];

                float planeDist = collisionFace.Plane.DistanceToPlane(origin, dirNormal);

                // Skips negative results from DistanceToPlane and planes beyond the nearest
                // accepted hit; an equal distance is still tested, which can only store the same
                // value again.
                if (planeDist < 0.0f || planeDist > minDist)
                    continue;

                Vector3 hitpos = origin + dirNormal * planeDist;

                // A plane hit can fall outside the face's corners, so minDist shrinks only for
                // inside hits. Faces at 8 then 3 leave 3.
                if (PointInCollisionFace(collisionFace, hitpos))
                {
                    minDist = planeDist;
                    hit = true;
                }
            }

            if(hit)
            {
                dist = minDist;
                return true;
            }

            // With no accepted face, including a mesh with no faces, dist becomes 0 rather than
            // the 100000 limit.
            dist = 0.0f;
            return false;
        }

        private bool PointInCollisionFace(CollisionFace collisionFace, Vector3 pos)
        {
            // Chooses the 2D test from the dropped axis, and the triangle or quad variant from
            // Count.
            switch (collisionFace.Axis)
            {
                case Helper.Axes.X:
                    if (collisionFace.Count != 3)
                        return (collisionFace.PointInQuadYZ(pos.Y, pos.Z));
                    else
                        return (collisionFace.PointInTriYZ(pos.Y, pos.Z));
                case Helper.Axes.Y:
                    if (collisionFace.Count != 3)
                        return (collisionFace.PointInQuadXZ(pos.X, pos.Z));
                    else
                        return (collisionFace.PointInTriXZ(pos.X, pos.Z));
                case Helper.Axes.Z:
                    if (collisionFace.Count != 3)
                        return (collisionFace.PointInQuadXY(pos.X, pos.Y));
                    else
                        return (collisionFace.PointInTriXY(pos.X, pos.Y));
                // Axis is set only to X, Y or Z in CollisionFace's constructor, so this case is
                // reached for no face built there; any other value counts as a miss.
                default:
                    return false;
            }
        }

        public void DebugDraw(Vector3 offset, Collision.DebugFlagMasks debugFlagMask)
        {
        }
    }
}
