using System;
using Microsoft.Xna.Framework;

namespace SelteRa
{
	/// <summary>
	/// A CollisionStatic object is one that does not move, like the level
	/// mesh, and the two helipads.
	/// </summary>
	public class CollisionStatic
	{
		#region Private Variables
		// Axis aligned bounding box
		private Vector3 boundMin = Vector3.Zero;
		private Vector3 boundMax = Vector3.Zero;
		private Vector3[] verticesTransformed;
		private ushort[] faces;			// Array of 4 vertex numbers for each face
		private ushort[] edges;			// Array of 2 vertex numbers for each edge
		private Vector3[] normalsTransformed;
		private float[] planeD;
		#endregion

		#region Public Read-Only Properties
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
			get
			{
				if (verticesTransformed != null)
				{
					return verticesTransformed[0];
				}

				return Vector3.Zero;
			}
		}
		public Vector3 BoundMin
		{
			get { return boundMin; }
		}
		public Vector3 BoundMax
		{
			get { return boundMax; }
		}
		#endregion

		#region Construction and Destruction
		/// <summary>
		/// Builds the transformed vertices, bounding box and face planes
		/// of a static collision object.
		/// </summary>
		/// <param name="vertices">The source vertices.</param>
		/// <param name="scale">Vertex scale.</param>
		/// <param name="faces">Array of 4 vertex numbers for each face.</param>
		/// <param name="edges">Array of 2 vertex numbers for each edge.</param>
		/// <param name="matrix">Rotation*Scale*Translation world matrix.</param>
		public CollisionStatic(Vector3[] vertices, Vector3 scale, ushort[] faces, ushort[] edges, Matrix matrix)
		{
			this.faces = faces;
			this.edges = edges;
			// The order matters: InitNormals reads verticesTransformed, so vertices must be
			// transformed first.
			InitVertices(vertices, scale, matrix);
			InitNormals(matrix);
		}
		#endregion

		#region Initialize Methods
		/// <summary>
		/// Init the transformed vertices from the source vertices.
		/// </summary>
		/// <param name="vertices">The source vertices.</param>
		/// <param name="scale">Vertex scale.</param>
		/// <param name="matrix">Rotation*Scale*Translation world matrix.</param>
		private void InitVertices(Vector3[] srcvertices, Vector3 scale, Matrix matrix)
		{
			Vector3 pos;

			int count = srcvertices.Length;
			verticesTransformed = new Vector3[count];
			for (int n = 0; n < count; n++)
			{
				// Move scaled vertices by the model's matrix
				pos = srcvertices[n] * scale;
				// Scale is applied per axis before the matrix, so the matrix transform comes on
				// top of that scale.
				Vector3.Transform(ref pos, ref matrix, out pos);
				
				// Copy the transformed vertex
				verticesTransformed[n] = pos;

				// Found this vertex a new min/max for the AABB?
				if (n == 0)
				{
					// The first vertex seeds both corners, so the box is right even when every
					// coordinate is negative or every coordinate is positive.
					boundMin = boundMax = pos;
				}
				else
				{
					if (pos.X < boundMin.X)
					{
						boundMin.X = pos.X;
					}
					if (pos.Y < boundMin.Y)
					{
						boundMin.Y = pos.Y;
					}
					if (pos.Z < boundMin.Z)
					{
						boundMin.Z = pos.Z;
					}
					if (pos.X > boundMax.X)
					{
						boundMax.X = pos.X;
					}
					if (pos.Y > boundMax.Y)
					{
						boundMax.Y = pos.Y;
					}
					if (pos.Z > boundMax.Z)
					{
						boundMax.Z = pos.Z;
					}
				}
			}
		}

		/// <summary>
		/// Compute face normals.  Faces are always specified with clockwise winding.
		/// Assumes vertices are already transformed.
		/// </summary>
		/// <param name="matrix">The rotation matrix for these edges.</param>
		private void InitNormals(Matrix matrix)
		{
			// Each face takes 4 indices, so a faces array of 24 gives 6 faces. Only indices 0 to 2
			// of each face set its plane, so the quad is taken to be planar.
			int count = faces.Length >> 2;
			normalsTransformed = new Vector3[count];
			planeD = new float[count];

			Vector3 v0, v1, v2, v;
			int n;
			for (n = 0; n < count; n++)
			{
				// Points are taken in the order 1, 2, 0 so that the cross product points the way
				// the clockwise winding requires. Swapping them flips every normal and breaks
				// CollideBladeSphere.
				v0 = verticesTransformed[faces[n * 4 + 1]];
				v1 = verticesTransformed[faces[n * 4 + 2]];
				v2 = verticesTransformed[faces[n * 4 + 0]];
				v = Vector3.Cross(v1 - v0, v2 - v0);
				v.Normalize();

				normalsTransformed[n] = v;
				// Plane constant d = -(n·v0), so n·p + d gives the signed distance from a point p
				// to the face. For example, n=(0,1,0) and v0.Y=5 give d=-5, and a point at Y=7 is
				// 2 units out.
				planeD[n] = -(v0.X * v.X + v0.Y * v.Y + v0.Z * v.Z);
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Return the specified edge.
		/// </summary>
		/// <param name="edge">The edge index number.</param>
		/// <returns>An edge vector</returns>
		public Vector3 Edge(int edge)
		{
			// Edge i uses the indices at 2i and 2i+1 and points from the first vertex to the
			// second.
			return verticesTransformed[edges[(edge << 1) + 1]] - verticesTransformed[edges[edge << 1]];
		}

		/// <summary>
		/// Compute the projection of vertices onto a direction vector.
		/// </summary>
		/// <param name="dir">The direction</param>
		/// <param name="min">Minmum intersect distance.</param>
		/// <param name="max">Maximum intersect distance.</param>
		public void Project(Vector3 dir, out float min, out float max)
		{
			int count = verticesTransformed.Length;
			// The seeds are plus and minus 100000, so a shape whose projection falls outside that
			// range is clamped to these bounds.
			min = 100000.0f;
			max = -100000.0f;

			for (int n = 0; n < count; n++)
			{
				float val = Vector3.Dot(verticesTransformed[n], dir);
				if (val < min)
				{
					min = val;
				}
				if (val > max)
				{
					max = val;
				}
			}

			// The swap applies only when there are no vertices, where min stays 100000 and max
			// stays -100000. It turns them into an interval from -100000 to 100000.
			if (min > max)
			{
				float tmp = min;
				min = max;
				max = tmp;
			}
		}

		/// <summary>
		/// Check to see if a point is inside the bounding box.
		/// </summary>
		/// <param name="pos">A position in space.</param>
		/// <param name="radius">Extruded radius.</param>
		/// <returns>True if that point is inside the bounding box.</returns>
		public bool CheckBladeBounds(Vector3 pos, float radius)
		{
			// This is a quick reject against the box widened by the radius on every side, before
			// any face tests.
			if (pos.X < boundMin.X - radius || pos.X > boundMax.X + radius ||
				pos.Z < boundMin.Z - radius || pos.Z > boundMax.Z + radius ||
				pos.Y < boundMin.Y - radius || pos.Y > boundMax.Y + radius)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Faster check for a blade approximated as a sphere.
		/// </summary>
		/// <param name="pos">A sphere center.</param>
		/// <param name="radius">The sphere radius.</param>
		/// <returns>True if sphere hits these verts.</returns>
		public bool CollideBladeSphere(Vector3 pos, float radius)
		{
			int count = normalsTransformed.Length;
			for (int n = 0; n < count; n++)
			{
				Vector3 normal = normalsTransformed[n];
				// The sphere misses if its centre lies more than one radius outside any face
				// plane. This is only exact for convex shapes, and near edges and corners it can
				// report a hit that does not touch.
				if (normal.X * pos.X + normal.Y * pos.Y + normal.Z * pos.Z + planeD[n] > radius)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Draw debug info related to collision.
		/// </summary>
		/// <param name="offset">World offset matrix</param>
		/// <param name="debugFlagMask">Debug flags</param>
		public void DebugDraw(
			Vector3 offset,
			Collision.DebugFlagMasks debugFlagMask)
		{
		}
		#endregion
	}
}
