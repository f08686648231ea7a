/*
 * Tests a static and a dynamic convex shape for overlap with the separating-axis method. It tries
 * the face normals of both shapes, then, when both have edge lists, the cross product of every
 * static edge with every dynamic edge. Each axis projects both shapes and compares the intervals;
 * any gap makes Collide return false at once. Otherwise the axis with the smallest overlap wins,
 * and its depth and an origin-oriented direction are left in CollisionDist and CollisionNormal.
 * The default arrays describe a box that CollisionDynamic falls back on when built without its own
 * faces or edges.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
	public class Collision
	{
		/// <summary>
		/// Holds the overlap of the last Collide that returned true, stored negated: an overlap of
		/// 1.5 is kept as -1.5. A false result leaves it unchanged.
		/// </summary>
		public float					CollisionDist;

		/// <summary>
		/// These are bit flags combined with |, and Default turns on all three.
		/// </summary>
		[Flags]
		public enum						DebugFlagMasks {
											None = 0,
											Origin = 1<<0, 
											Edges = 1<<1, 
											Normals = 1<<2,
											Default = Origin | Edges | Normals
										};

		/// <summary>
		/// Entry 0 is the centre, which CollisionDynamic reports as Origin. Entries 1 to 8 are the
		/// corners of a box from -1 to 1 on each axis, so face and edge indices start at 1.
		/// </summary>
		public Vector3[]				DefaultVertices = new Vector3[] { 
											new Vector3(0, 0, 0),
											new Vector3(-1, -1, -1),
											new Vector3( 1, -1, -1),
											new Vector3( 1,  1, -1),
											new Vector3(-1,  1, -1),
											new Vector3(-1, -1,  1),
											new Vector3( 1, -1,  1),
											new Vector3( 1,  1,  1),
											new Vector3(-1,  1,  1)};

		/// <summary>
		/// Faces in groups of four, as CollisionStatic reads them: the first three indices of each
		/// group set the face's plane, and the fourth is not read.
		/// </summary>
		public ushort[]					DefaultFaces = new ushort[] { 	4, 1, 5, 0,
																		7, 6, 2, 0,
																		3, 2, 1, 0,
																		8, 5, 6, 0,
																		7, 3, 4, 0,
																		2, 6, 5, 0};

		/// <summary>
		/// The same six box faces as index triples, as CollisionDynamic reads them.
		/// </summary>
		public ushort[]					DefaultTriangleFaces = new ushort[] { 	4, 1, 5,
																				7, 6, 2,
																				3, 2, 1,
																				8, 5, 6,
																				7, 3, 4,
																				2, 6, 5};

		/// <summary>
		/// Twelve box edges as start/end index pairs. Edge(i) reads entries 2i and 2i+1, so edge 0
		/// runs from corner 1 to corner 2, which is (2,0,0) before scaling.
		/// </summary>
		public ushort[]					DefaultEdges = new ushort[] { 	1, 2,
																		2, 3,
																		3, 4,
																		4, 1,
																		6, 5,
																		5, 8,
																		8, 7,
																		7, 6,
																		5, 1,
																		4, 8,
																		2, 6,
																		7, 3 };
		public Vector3					CollisionNormal = Vector3.Zero;

	    //constructor
	    public Collision()
	    {
	    }

		/// <summary>
		/// Projects both shapes onto the axis and reports whether their intervals overlap. Depth is
		/// the smaller of the two ways to pull them apart: static [0,4] and dynamic [3,6] give
		/// 4-3=1 and 6-0=6, so depth is 1.
		/// </summary>
		private bool CheckSeparationAxis(Vector3 axis, CollisionStatic collisionStatic, CollisionDynamic collisionDynamic, out float depth)
		{
			float	min0, max0;
			collisionStatic.Project(axis, out min0, out max0);

			float	min1, max1;
			collisionDynamic.Project(axis, out min1, out max1);

			// A gap on any single axis proves the shapes are apart. Touching end points still
			// count as overlap.
			if(max0<min1 || max1<min0)
			{
				depth			= 0;
				return false;
			}

			float	len0			= max0-min1;
			float	len1			= max1-min0;
			depth					= len0<len1 ? len0 : len1;

			return true;
		}

		public bool Collide(CollisionStatic collisionStatic, CollisionDynamic collisionDynamic)
		{
			// Starts large so the first tested axis with a real overlap becomes the candidate.
			float			dist = 100000;
			Vector3			axis = Vector3.Zero;
			Vector3			norm;
			float			currdist;

			//we make all other tests first, try to quickout on them
			int i;
			int normc = collisionStatic.NormalsTransformed.Length;
			for (i = 0; i < normc; i++)
			{
				norm = collisionStatic.NormalsTransformed[i];
				if(!CheckSeparationAxis(norm, collisionStatic, collisionDynamic, out currdist)) return false;
				if(currdist<dist)
				{
					dist = currdist;
					axis = norm;
				}
			}

			normc = collisionDynamic.NormalsTransformed.Length;

			for (i = 0; i < normc; i++)
			{
				norm = collisionDynamic.NormalsTransformed[i];
				if(!CheckSeparationAxis(norm, collisionStatic, collisionDynamic, out currdist)) return false;
				if(currdist<dist)
				{
					dist = currdist;
					axis = norm;
				}
			}

			//if both edge lists not null, use them
			if (collisionStatic.Edges != null && collisionDynamic.Edges != null)
			{
				// Edge arrays hold two indices per edge, so halving the length gives the edge
				// count. Every static edge meets every dynamic edge, so two 12-edge boxes give 144
				// axes.
				int stedgec = collisionStatic.Edges.Length >> 1;
				int dyedgec = collisionDynamic.Edges.Length >> 1;

				for (i = 0; i < stedgec; i++)
				{
					for (int j = 0; j < dyedgec; j++)
					{
						norm = Vector3.Cross(collisionStatic.Edge(i), collisionDynamic.Edge(j));

						// Parallel edges give a near-zero cross product that cannot be normalised
						// into an axis, so such pairs are skipped.
						if(Math.Abs(norm.X)>0.00001f || Math.Abs(norm.Y)>0.00001f || Math.Abs(norm.Z)>0.00001f)
						{
							norm.Normalize();
							if(!CheckSeparationAxis(norm, collisionStatic, collisionDynamic, out currdist)) return false;
							if(currdist<dist)
							{
								dist = currdist;
								axis = norm;
							}
						}
					}
				}
			}//if

			//store the resolve depth and direction
			CollisionDist = -dist;
			// The chosen axis may come from either shape, so its sign is fixed by the origins. If
			// the dynamic origin lies along +axis from the static one, the stored normal is -axis.
			CollisionNormal = 
				Vector3.Dot(collisionDynamic.Origin-collisionStatic.Origin, axis)>0 ?
				-axis : axis;

			return true;
		}
	}
}//namespace
