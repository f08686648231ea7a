/*
 * Models a movable convex collision shape: it keeps scaled model-space vertices and face normals,
 * and ApplyMatrix writes the world-space copies that every query reads. Collision.Collide uses
 * Edges, NormalsTransformed, Origin, Edge and Project for its separating-axis test. CalcBounds
 * followed by CheckPickupBounds gives a cheap box reject, and CollidePickupSphere tests a sphere
 * plane by plane. Queries see the shape as of the last ApplyMatrix, and bounds as of the last
 * CalcBounds, so the shape is moved first and bounds recomputed before bounds checks.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
	public class CollisionDynamic
	{
		//variables
		private Vector3[]							vertices;
		/// <summary>
		/// World-space copies written by ApplyMatrix. Origin and CalcBounds take index 0 as the
		/// shape's centre, so vertex lists start with it.
		/// </summary>
		private Vector3[]							verticesTransformed;
		/// <summary>
		/// Index triples, one per face; the winding of each triple fixes which way its normal
		/// points.
		/// </summary>
		private ushort[]							faces;
		private ushort[]							edges;
		private Vector3[]							normals;
		private Vector3[]							normalsTransformed;

		private Vector3								boundMin = Vector3.Zero;
		private Vector3								boundMax = Vector3.Zero;

		private int									collideMask;

		private bool								collidedThisFrame;

		//get / set
        public ushort[] Edges
        {
            get { return edges; }
        }

        public Vector3[] NormalsTransformed
        {
            get { return normalsTransformed; }
        }

        public Vector3 Origin 
		{ 
			get { if (verticesTransformed!=null) return verticesTransformed[0]; else return Vector3.Zero; } 
		}

        public Vector3 BoundMin
        {
            get { return boundMin; }
        }

        public Vector3 BoundMax
        {
            get { return boundMax; }
        }

		public int CollideMask
		{
			get { return collideMask; }
			set { collideMask = value; }
		}

		public bool CollidedThisFrame
		{
			get { return collidedThisFrame; }
			set { collidedThisFrame = value; }
		}

		//de/constructors
		public CollisionDynamic(Vector3[] vertices, Vector3 scale, ushort[] faces, ushort[] edges)
		{
			//store data
			this.faces = faces == null ? Program.Game.Collision.DefaultTriangleFaces : faces;
			// A null face or edge list shares the default arrays on Program.Game.Collision by
			// reference. The indices must then fit the default nine-vertex layout.
			this.edges = edges == null ? Program.Game.Collision.DefaultEdges : edges;

			// Vertices must exist before InitNormals reads them. The identity ApplyMatrix fills
			// the transformed arrays so queries work before the first real move.
			InitVertices(vertices, scale);
			InitNormals();

			ApplyMatrix(Matrix.Identity);
		}

		//private startup
		private void InitVertices(Vector3[] srcvertices, Vector3 scale)
		{
			//init vertices
			int				srcvertexamount = srcvertices.Length;
			vertices		= new Vector3[srcvertexamount];
			verticesTransformed = new Vector3[srcvertexamount];
			int				n;
			for(n=0; n<srcvertexamount; n++)
			{
				// Scale is per axis: corner (1,-1,-1) with scale (2,1,3) becomes (2,-1,-3).
				vertices[n]	= srcvertices[n] * scale;
			}
		}

		private void InitNormals()
		{
			//init normals
			int				normalamount = faces.Length/3;
			// One normal per index triple; integer division drops any leftover one or two indices.
			normals			= new Vector3[normalamount];
			normalsTransformed = new Vector3[normalamount];
			int				n;
			for(n=0; n<normalamount; n++)
			{
				Vector3		a = vertices[faces[n*3+1]];
				Vector3		b = vertices[faces[n*3+2]];
				Vector3		c = vertices[faces[n*3]];
				// With a = second index, b = third and c = first, the normal is (b-a)×(c-a).
				// Default face 4,1,5 gives (0,0,2)×(0,2,0) = (-4,0,0), which normalises to
				// (-1,0,0).
				normals[n]	= Vector3.Cross(b-a, c-a);
				normals[n].Normalize();
			}
		}

		//update
		public void ApplyMatrix(Matrix matrix)
		{
			// TransformNormal leaves out translation, so normals turn and scale while vertices
			// also move.
			Vector3.Transform(vertices, ref matrix, verticesTransformed);
			Vector3.TransformNormal(normals, ref matrix, normalsTransformed);
		}

		/// <summary>
		/// Builds the axis-aligned box of the transformed vertices for CheckPickupBounds, so it is
		/// called after ApplyMatrix.
		/// </summary>
		public void CalcBounds()
		{
			int vc = verticesTransformed.Length;

			// we glean the bounding box from the very first vertex (which is the centre)
			boundMin = boundMax = verticesTransformed[0];

			for (int i=1; i<vc; i++)
			{
				Vector3 v = verticesTransformed[i];

				if (v.X < boundMin.X) boundMin.X = v.X;
				if (v.Y < boundMin.Y) boundMin.Y = v.Y;
				if (v.Z < boundMin.Z) boundMin.Z = v.Z;

				if (v.X > boundMax.X) boundMax.X = v.X;
				if (v.Y > boundMax.Y) boundMax.Y = v.Y;
				if (v.Z > boundMax.Z) boundMax.Z = v.Z;
			}
		}

		public Vector3 Edge(int edge)
		{
			// Edge i uses indices 2i and 2i+1 and returns end minus start in world space.
			return verticesTransformed[ edges[(edge<<1) +1] ] - verticesTransformed[ edges[(edge<<1)] ];
		}

		public void Project(Vector3 dir, out float min, out float max)
		{
			int vc = verticesTransformed.Length;

			// Any vertex replaces both sentinels. With no vertices they remain, and the swap below
			// turns them into -100000 to 100000.
			min = 100000;
			max = -100000;

			for (int i=0; i<vc; i++)
			{
				float tmp = Vector3.Dot(verticesTransformed[i], dir);
				if(tmp<min) min = tmp;
				if(tmp>max) max = tmp;
			}

			// swap order if reflected
			if (min>max)
			{
				float swp = min;
				min = max;
				max = swp;
			}

			return;
		}

		public bool CheckPickupBounds(Vector3 pos, float radius)
		{
                // The bounding box is grown by radius on each side. A point inside it can still
                // miss the shape, so this is only a quick reject.
                if (pos.X < boundMin.X-radius ||
                    pos.X > boundMax.X+radius ||
                    pos.Z < boundMin.Z-radius ||
                    pos.Z > boundMax.Z+radius ||
                    pos.Y < boundMin.Y-radius ||
                    pos.Y > boundMax.Y+radius)
                    return false;

			return true;
		}

		public bool CollidePickupSphere(Vector3 pos, float radius)
		{
			int n = normalsTransformed.Length;

			for (int i = 0; i < n; i++)
			{
				Vector3 dir = normalsTransformed[i];

				// point on the face plane
				Vector3 pp = verticesTransformed[faces[i * 3 + 1]];

				// calc distance from point to plane (d = a + nx + by + cz)
				float d = -(pp.X * dir.X + pp.Y * dir.Y + pp.Z * dir.Z);
				// Signed distance of pos from face i's plane, positive on the side the normal
				// faces; above radius on any face means no contact. The default -X face at unit
				// scale is the plane x=-1, so pos (-3,0,0) gives 2 and misses for radius 1.
				float dist = dir.X * pos.X + dir.Y * pos.Y + dir.Z * pos.Z + d;

				if (dist > radius)
				{
					return false;
				}
			}

			return true;
		}

		public void DebugDraw(Vector3 offset, Collision.DebugFlagMasks debugFlagMask)
		{
		}
	}
}
