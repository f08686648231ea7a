/*
 * Builds a helicopter-shaped body for the verlet simulation out of 13 small collision pieces, each
 * given as a 9-point vertex table plus matching face and edge index tables. The constructor first
 * sets up the inherited verlet points and constraints from the defaults. It then wraps each
 * piece's tables in a CollisionDynamic, and finally fills VerletMap so that row i lists the verlet
 * entries that piece i is tied to. CollisionDynamics, VerletMap and the numbered field groups are
 * parallel by index, so a piece's number must be the same in all three. StartHeight reports a
 * fixed value that matches the lowest corner of the model.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
   /// <summary>
   /// object: helicopter
   /// </summary>
   public class VerletObjectHeli3 : VerletObject
   {
      /// <summary>
      /// Sizes both CollisionDynamics and VerletMap. Adding or removing a piece means changing
      /// this, the assignments that fill CollisionDynamics and the VerletMap rows together; if it
      /// is smaller than the highest index assigned below, the constructor throws
      /// IndexOutOfRangeException.
      /// </summary>
      private const int CollisionObjectCount = 13;

      /// <summary>
      /// ID: 0
      /// </summary>
      private Vector3[] objectVertices0_ =
      {
         new Vector3(0.09525f, -0.0485f, -0.03725f),
         new Vector3(0.1155f, -0.0395f, -0.0435f),
         new Vector3(0.1155f, -0.0395f, -0.031f),
         new Vector3(0.1155f, -0.0575f, -0.031f),
         new Vector3(0.1155f, -0.0575f, -0.0435f),
         new Vector3(0.075f, -0.0395f, -0.0435f),
         new Vector3(0.075f, -0.0575f, -0.0435f),
         new Vector3(0.075f, -0.0395f, -0.031f),
         new Vector3(0.075f, -0.0575f, -0.031f),
      };

      /// <summary>
      /// ID: 0
      /// </summary>
      private ushort[] objectFaces0_ =
      {
         1,2,3,
         5,1,4,
         7,2,1,
         8,3,2,
         6,4,3,
         8,7,5
      };

      /// <summary>
      /// ID: 0
      /// </summary>
      private ushort[] objectEdges0_ =
      {
         1,2,
         2,3,
         3,4,
         4,1,
         5,1,
         4,6,
         6,5,
         7,2,
         5,7,
         8,3,
         7,8,
         8,6
      };

      /// <summary>
      /// ID: 1
      /// </summary>
      private Vector3[] objectVertices1_ =
      {
         new Vector3(0.09525f, -0.0485f, 0.03725f),
         new Vector3(0.1155f, -0.0575f, 0.031f),
         new Vector3(0.1155f, -0.0395f, 0.031f),
         new Vector3(0.1155f, -0.0395f, 0.0435f),
         new Vector3(0.1155f, -0.0575f, 0.0435f),
         new Vector3(0.075f, -0.0395f, 0.0435f),
         new Vector3(0.075f, -0.0575f, 0.0435f),
         new Vector3(0.075f, -0.0395f, 0.031f),
         new Vector3(0.075f, -0.0575f, 0.031f),
      };

      /// <summary>
      /// ID: 1
      /// </summary>
      private ushort[] objectFaces1_ =
      {
         1,2,3,
         4,3,5,
         3,2,7,
         2,1,8,
         1,4,6,
         5,7,8
      };

      /// <summary>
      /// ID: 1
      /// </summary>
      private ushort[] objectEdges1_ =
      {
         1,2,
         2,3,
         3,4,
         4,1,
         3,5,
         5,6,
         6,4,
         2,7,
         7,5,
         1,8,
         8,7,
         6,8
      };

      /// <summary>
      /// ID: 2
      /// </summary>
      private Vector3[] objectVertices2_ =
      {
         new Vector3(0.022f, -0.0485f, -0.03725f),
         new Vector3(-0.031f, -0.0575f, -0.031f),
         new Vector3(-0.031f, -0.0395f, -0.031f),
         new Vector3(-0.031f, -0.0395f, -0.0435f),
         new Vector3(-0.031f, -0.0575f, -0.0435f),
         new Vector3(0.075f, -0.0395f, -0.0435f),
         new Vector3(0.075f, -0.0575f, -0.0435f),
         new Vector3(0.075f, -0.0395f, -0.031f),
         new Vector3(0.075f, -0.0575f, -0.031f),
      };

      /// <summary>
      /// ID: 2
      /// </summary>
      private ushort[] objectFaces2_ =
      {
         1,2,3,
         4,3,5,
         3,2,7,
         2,1,8,
         1,4,6,
         5,7,8
      };

      /// <summary>
      /// ID: 2
      /// </summary>
      private ushort[] objectEdges2_ =
      {
         1,2,
         2,3,
         3,4,
         4,1,
         3,5,
         5,6,
         6,4,
         2,7,
         7,5,
         1,8,
         8,7,
         6,8
      };

      /// <summary>
      /// ID: 3
      /// </summary>
      private Vector3[] objectVertices3_ =
      {
         new Vector3(0.022f, -0.0485f, 0.03725f),
         new Vector3(-0.031f, -0.0395f, 0.0435f),
         new Vector3(-0.031f, -0.0395f, 0.031f),
         new Vector3(-0.031f, -0.0575f, 0.031f),
         new Vector3(-0.031f, -0.0575f, 0.0435f),
         new Vector3(0.075f, -0.0395f, 0.0435f),
         new Vector3(0.075f, -0.0575f, 0.0435f),
         new Vector3(0.075f, -0.0395f, 0.031f),
         new Vector3(0.075f, -0.0575f, 0.031f),
      };

      /// <summary>
      /// ID: 3
      /// </summary>
      private ushort[] objectFaces3_ =
      {
         1,2,3,
         5,1,4,
         7,2,1,
         8,3,2,
         6,4,3,
         8,7,5
      };

      /// <summary>
      /// ID: 3
      /// </summary>
      private ushort[] objectEdges3_ =
      {
         1,2,
         2,3,
         3,4,
         4,1,
         5,1,
         4,6,
         6,5,
         7,2,
         5,7,
         8,3,
         7,8,
         8,6
      };

      /// <summary>
      /// ID: 4
      /// </summary>
      private Vector3[] objectVertices4_ =
      {
         new Vector3(0.07f, 0.005f, 0f),
         new Vector3(0.045f, -0.0375f, 0.035f),
         new Vector3(0.045f, 0.0475f, 0.035f),
         new Vector3(0.045f, 0.0475f, -0.035f),
         new Vector3(0.045f, -0.0375f, -0.035f),
         new Vector3(0.095f, 0.02f, -0.027f),
         new Vector3(0.095f, -0.03f, -0.027f),
         new Vector3(0.095f, 0.02f, 0.027f),
         new Vector3(0.095f, -0.03f, 0.027f),
      };

      /// <summary>
      /// ID: 4
      /// </summary>
      private ushort[] objectFaces4_ =
      {
         1,2,3,
         4,3,5,
         7,5,3,
         4,6,8,
         8,6,5,
         7,2,1
      };

      /// <summary>
      /// ID: 4
      /// </summary>
      private ushort[] objectEdges4_ =
      {
         1,2,
         2,3,
         3,4,
         4,1,
         3,5,
         5,6,
         6,4,
         7,5,
         2,7,
         6,8,
         8,1,
         7,8
      };

      /// <summary>
      /// ID: 5
      /// </summary>
      private Vector3[] objectVertices5_ =
      {
         new Vector3(0.01875f, 0.005f, 0f),
         new Vector3(-0.0075f, -0.0375f, 0.035f),
         new Vector3(-0.0075f, 0.0475f, 0.035f),
         new Vector3(-0.0075f, 0.0475f, -0.035f),
         new Vector3(-0.0075f, -0.0375f, -0.035f),
         new Vector3(0.045f, 0.0475f, -0.035f),
         new Vector3(0.045f, -0.0375f, -0.035f),
         new Vector3(0.045f, 0.0475f, 0.035f),
         new Vector3(0.045f, -0.0375f, 0.035f),
      };

      /// <summary>
      /// ID: 5
      /// </summary>
      private ushort[] objectFaces5_ =
      {
         1,2,3,
         4,3,5,
         5,7,8,
         7,2,1,
         5,3,2,
         8,1,4
      };

      /// <summary>
      /// ID: 5
      /// </summary>
      private ushort[] objectEdges5_ =
      {
         1,2,
         2,3,
         3,4,
         4,1,
         3,5,
         5,6,
         6,4,
         5,7,
         7,8,
         8,6,
         7,2,
         1,8
      };

      /// <summary>
      /// ID: 6
      /// </summary>
      private Vector3[] objectVertices6_ =
      {
         new Vector3(-0.03f, 0.005f, 0f),
         new Vector3(-0.0525f, -0.0175f, -0.02f),
         new Vector3(-0.0525f, 0.015f, -0.02f),
         new Vector3(-0.0075f, 0.0475f, -0.035f),
         new Vector3(-0.0075f, -0.0375f, -0.035f),
         new Vector3(-0.0075f, 0.0475f, 0.035f),
         new Vector3(-0.0075f, -0.0375f, 0.035f),
         new Vector3(-0.0525f, 0.015f, 0.02f),
         new Vector3(-0.0525f, -0.0175f, 0.02f),
      };

      /// <summary>
      /// ID: 6
      /// </summary>
      private ushort[] objectFaces6_ =
      {
         1,2,3,
         3,5,6,
         7,2,1,
         5,7,8,
         2,7,5,
         6,8,1
      };

      /// <summary>
      /// ID: 6
      /// </summary>
      private ushort[] objectEdges6_ =
      {
         1,2,
         2,3,
         3,4,
         4,1,
         3,5,
         5,6,
         6,4,
         7,2,
         1,8,
         8,7,
         5,7,
         8,6
      };

      /// <summary>
      /// ID: 7
      /// </summary>
      private Vector3[] objectVertices7_ =
      {
         new Vector3(0.00025f, 0.0575f, 0f),
         new Vector3(-0.0125f, 0.0825f, 0.0125f),
         new Vector3(-0.0125f, 0.0825f, -0.0125f),
         new Vector3(-0.0175f, 0.0325f, -0.0125f),
         new Vector3(-0.0175f, 0.0325f, 0.0125f),
         new Vector3(0.0125f, 0.0825f, 0.0125f),
         new Vector3(0.018f, 0.0325f, 0.0125f),
         new Vector3(0.0125f, 0.0825f, -0.0125f),
         new Vector3(0.018f, 0.0325f, -0.0125f),
      };

      /// <summary>
      /// ID: 7
      /// </summary>
      private ushort[] objectFaces7_ =
      {
         1,2,3,
         5,1,4,
         7,2,1,
         8,3,2,
         6,4,3,
         8,7,5
      };

      /// <summary>
      /// ID: 7
      /// </summary>
      private ushort[] objectEdges7_ =
      {
         1,2,
         2,3,
         3,4,
         4,1,
         5,1,
         4,6,
         6,5,
         7,2,
         5,7,
         8,3,
         7,8,
         8,6
      };

      /// <summary>
      /// ID: 8
      /// </summary>
      private Vector3[] objectVertices8_ =
      {
         new Vector3(-0.1475f, 0.00125f, 0f),
         new Vector3(-0.2425f, 0.02f, 0.0125f),
         new Vector3(-0.2425f, 0.02f, -0.0075f),
         new Vector3(-0.2425f, 0.0075f, -0.0075f),
         new Vector3(-0.2425f, 0.0075f, 0.0125f),
         new Vector3(-0.0525f, 0.015f, 0.02f),
         new Vector3(-0.0525f, -0.0175f, 0.02f),
         new Vector3(-0.0525f, 0.015f, -0.02f),
         new Vector3(-0.0525f, -0.0175f, -0.02f),
      };

      /// <summary>
      /// ID: 8
      /// </summary>
      private ushort[] objectFaces8_ =
      {
         1,2,3,
         5,1,4,
         7,2,1,
         8,3,2,
         6,4,3,
         8,7,5
      };

      /// <summary>
      /// ID: 8
      /// </summary>
      private ushort[] objectEdges8_ =
      {
         1,2,
         2,3,
         3,4,
         4,1,
         5,1,
         4,6,
         6,5,
         7,2,
         5,7,
         8,3,
         7,8,
         8,6
      };

      /// <summary>
      /// ID: 9
      /// </summary>
      private Vector3[] objectVertices9_ =
      {
         new Vector3(-0.24375f, 0.04f, 0.00625f),
         new Vector3(-0.2675f, 0.0675f, 0.0125f),
         new Vector3(-0.2675f, 0.0675f, 0f),
         new Vector3(-0.245f, 0.0125f, 0f),
         new Vector3(-0.245f, 0.0125f, 0.0125f),
         new Vector3(-0.2475f, 0.0675f, 0.0125f),
         new Vector3(-0.22f, 0.0125f, 0.0125f),
         new Vector3(-0.2475f, 0.0675f, 0f),
         new Vector3(-0.22f, 0.0125f, 0f),
      };

      /// <summary>
      /// ID: 9
      /// </summary>
      private ushort[] objectFaces9_ =
      {
         1,2,3,
         5,1,4,
         7,2,1,
         8,3,2,
         6,4,3,
         8,7,5
      };

      /// <summary>
      /// ID: 9
      /// </summary>
      private ushort[] objectEdges9_ =
      {
         1,2,
         2,3,
         3,4,
         4,1,
         5,1,
         4,6,
         6,5,
         7,2,
         5,7,
         8,3,
         7,8,
         8,6
      };

      /// <summary>
      /// ID: 10
      /// </summary>
      private Vector3[] objectVertices10_ =
      {
         new Vector3(-0.2375f, -0.0025f, 0.00625f),
         new Vector3(-0.245f, 0.0125f, 0.0125f),
         new Vector3(-0.245f, 0.0125f, 0f),
         new Vector3(-0.255f, -0.0125f, 0f),
         new Vector3(-0.255f, -0.0125f, 0.0125f),
         new Vector3(-0.22f, 0.0125f, 0.0125f),
         new Vector3(-0.2375f, -0.0175f, 0.0125f),
         new Vector3(-0.22f, 0.0125f, 0f),
         new Vector3(-0.2375f, -0.0175f, 0f),
      };

      /// <summary>
      /// ID: 10
      /// </summary>
      private ushort[] objectFaces10_ =
      {
         1,2,3,
         5,1,4,
         7,2,1,
         8,3,2,
         6,4,3,
         8,7,5
      };

      /// <summary>
      /// ID: 10
      /// </summary>
      private ushort[] objectEdges10_ =
      {
         1,2,
         2,3,
         3,4,
         4,1,
         5,1,
         4,6,
         6,5,
         7,2,
         5,7,
         8,3,
         7,8,
         8,6
      };

      /// <summary>
      /// ID: 11
      /// </summary>
      private Vector3[] objectVertices11_ =
      {
         new Vector3(-0.184f, 0.009f, -0.0175f),
         new Vector3(-0.199f, 0.014f, -0f),
         new Vector3(-0.1915f, 0.014f, -0.035f),
         new Vector3(-0.1915f, 0.004f, -0.035f),
         new Vector3(-0.199f, 0.004f, -0f),
         new Vector3(-0.169f, 0.014f, -0f),
         new Vector3(-0.169f, 0.004f, -0f),
         new Vector3(-0.1765f, 0.014f, -0.035f),
         new Vector3(-0.1765f, 0.004f, -0.035f),
      };

      /// <summary>
      /// ID: 11
      /// </summary>
      private ushort[] objectFaces11_ =
      {
         1,2,3,
         5,1,4,
         7,2,1,
         8,3,2,
         6,4,3,
         8,7,5
      };

      /// <summary>
      /// ID: 11
      /// </summary>
      private ushort[] objectEdges11_ =
      {
         1,2,
         2,3,
         3,4,
         4,1,
         5,1,
         4,6,
         6,5,
         7,2,
         5,7,
         8,3,
         7,8,
         8,6
      };

      /// <summary>
      /// ID: 12
      /// </summary>
      private Vector3[] objectVertices12_ =
      {
         new Vector3(-0.184f, 0.009f, 0.0175f),
         new Vector3(-0.1915f, 0.004f, 0.035f),
         new Vector3(-0.1915f, 0.014f, 0.035f),
         new Vector3(-0.199f, 0.014f, -0f),
         new Vector3(-0.199f, 0.004f, -0f),
         new Vector3(-0.169f, 0.014f, -0f),
         new Vector3(-0.169f, 0.004f, -0f),
         new Vector3(-0.1765f, 0.014f, 0.035f),
         new Vector3(-0.1765f, 0.004f, 0.035f),
      };

      /// <summary>
      /// ID: 12
      /// </summary>
      private ushort[] objectFaces12_ =
      {
         1,2,3,
         4,3,5,
         3,2,7,
         2,1,8,
         1,4,6,
         5,7,8
      };

      /// <summary>
      /// ID: 12
      /// </summary>
      private ushort[] objectEdges12_ =
      {
         1,2,
         2,3,
         3,4,
         4,1,
         3,5,
         5,6,
         6,4,
         2,7,
         7,5,
         1,8,
         8,7,
         6,8
      };

      /// <summary>
      /// Class constructor.
      /// </summary>
      public VerletObjectHeli3()
      {
         /////////////////////////////////////////////////////////////////////
         // INIT VERLET POINTS AND CONSTRAINTS

         // objects initialization
         InitPoints(DefaultVerletPoints);
         // Points are set up before constraints. Both come from the inherited defaults rather than
         // from the piece tables, so the map built at the end is the only link between the verlet
         // entries and the pieces.
         InitConstraints(DefaultVerletEdges);

         /////////////////////////////////////////////////////////////////////
         // INIT HELICOPTER MODEL

         // collision dynamic array
         CollisionDynamics = new CollisionDynamic[CollisionObjectCount];

         // Every piece has 9 vertices, but its face triples and edge pairs only use indices 1 to
         // 8, so entry 0 is never part of a face or edge. In piece 0, entry 0 is (0.09525,
         // -0.0485, -0.03725), the midpoint of x 0.075..0.1155, y -0.0575..-0.0395 and z
         // -0.0435..-0.031, so it sits at the centre of the eight corners. The same holds for
         // every other piece. All pieces get the same (1, 1, 1) argument, so they differ only in
         // their tables.
         CollisionDynamics[0] = new CollisionDynamic(objectVertices0_, new Vector3(1, 1, 1), objectFaces0_, objectEdges0_);
         // Piece 1 is piece 0 mirrored across z = 0, since every z changes sign. Its corners are
         // listed in a different order, so it uses the other face/edge layout, the one shared with
         // pieces 2 and 12. A face or edge table is only valid for the vertex order it was written
         // against.
         CollisionDynamics[1] = new CollisionDynamic(objectVertices1_, new Vector3(1, 1, 1), objectFaces1_, objectEdges1_);
         // Spans x -0.031..0.075 on the negative-z side and repeats piece 0's corners at x =
         // 0.075. The two pieces therefore meet face to face and form one longer bar.
         CollisionDynamics[2] = new CollisionDynamic(objectVertices2_, new Vector3(1, 1, 1), objectFaces2_, objectEdges2_);
         // Piece 3 is piece 2 mirrored in z, with the same corner order as piece 0. It therefore
         // uses the piece-0 face and edge layout rather than piece 2's.
         CollisionDynamics[3] = new CollisionDynamic(objectVertices3_, new Vector3(1, 1, 1), objectFaces3_, objectEdges3_);
         // Piece 4 tapers toward +x. At x = 0.045 it spans y -0.0375..0.0475 and z ±0.035; at x =
         // 0.095 it narrows to y -0.03..0.02 and z ±0.027. Its own face/edge tables match this
         // corner order. The centre entry (0.07, 0.005, 0) is the midpoint of that extent.
         CollisionDynamics[4] = new CollisionDynamic(objectVertices4_, new Vector3(1, 1, 1), objectFaces4_, objectEdges4_);
         // A plain box from x -0.0075 to 0.045. Its corners at x = 0.045 repeat piece 4's, and
         // those at x = -0.0075 repeat piece 6's, so pieces 4, 5 and 6 join flush along x.
         CollisionDynamics[5] = new CollisionDynamic(objectVertices5_, new Vector3(1, 1, 1), objectFaces5_, objectEdges5_);
         // Tapers toward -x, from z ±0.035 at x = -0.0075 to z ±0.02 and y -0.0175..0.015 at x =
         // -0.0525. Those four narrow corners are repeated exactly by piece 8.
         CollisionDynamics[6] = new CollisionDynamic(objectVertices6_, new Vector3(1, 1, 1), objectFaces6_, objectEdges6_);
         // Sits above the others (y 0.0325..0.0825). Its bottom is slightly wider in x
         // (-0.0175..0.018) than its top (±0.0125), so the centre x works out to 0.00025 rather
         // than 0.
         CollisionDynamics[7] = new CollisionDynamic(objectVertices7_, new Vector3(1, 1, 1), objectFaces7_, objectEdges7_);
         // The longest piece, running from piece 6's end at x = -0.0525 to x = -0.2425. The far
         // end is small and off-centre in z (-0.0075..0.0125). The centre (-0.1475, 0.00125, 0) is
         // the midpoint of the full extent: (-0.0525 + -0.2425) / 2 = -0.1475, and (-0.0175 +
         // 0.02) / 2 = 0.00125.
         CollisionDynamics[8] = new CollisionDynamic(objectVertices8_, new Vector3(1, 1, 1), objectFaces8_, objectEdges8_);
         // An upright slab at the far end, y 0.0125..0.0675 and z 0..0.0125, leaning back, since
         // its top runs to x -0.2675 while its base lies at -0.245..-0.22.
         CollisionDynamics[9] = new CollisionDynamic(objectVertices9_, new Vector3(1, 1, 1), objectFaces9_, objectEdges9_);
         // Sits below piece 9 and reuses piece 9's bottom corners at y = 0.0125 as its own top, so
         // the two stack without a gap. Its base shifts back to x -0.255..-0.2375.
         CollisionDynamics[10] = new CollisionDynamic(objectVertices10_, new Vector3(1, 1, 1), objectFaces10_, objectEdges10_);
         // A thin plate (y 0.004..0.014) reaching from z = 0 out to z = -0.035, narrowing in x
         // from 0.03 wide at z = 0 to 0.015 at the tip. The -0f values compare equal to 0f, so
         // this plate's root edge coincides with piece 12's.
         CollisionDynamics[11] = new CollisionDynamic(objectVertices11_, new Vector3(1, 1, 1), objectFaces11_, objectEdges11_);
         // Mirror of piece 11 on the +z side. As with piece 1, the mirrored corner order means it
         // uses the piece-1/2 face and edge layout.
         CollisionDynamics[12] = new CollisionDynamic(objectVertices12_, new Vector3(1, 1, 1), objectFaces12_, objectEdges12_);

         /////////////////////////////////////////////////////////////////////
         // SETUP VERLET CONSTRAINT MAPPING TO OBJECT VERTICES

         VerletMap = new int[CollisionObjectCount][];

         // Each row is sized to the number of verlet entries its piece is tied to, and the values
         // used run from 0 to 7. Pieces 0 to 3 each get a single entry. Going by the coordinates
         // above, the negative-z bars get 1 (front, piece 0) and 0 (rear, piece 2), and the
         // positive-z bars get 2 (front, piece 1) and 3 (rear, piece 3).
         VerletMap[0] = new int[1];
         VerletMap[0][0] = 1;

         VerletMap[1] = new int[1];
         VerletMap[1][0] = 2;

         VerletMap[2] = new int[1];
         VerletMap[2][0] = 0;

         VerletMap[3] = new int[1];
         VerletMap[3][0] = 3;

         // Piece 4, at the +x end of the body, is tied to four entries: 1 and 2, which are also
         // used by the front bars (pieces 0 and 1), plus 5 and 6.
         VerletMap[4] = new int[4];
         VerletMap[4][0] = 1;
         VerletMap[4][1] = 2;
         VerletMap[4][2] = 5;
         VerletMap[4][3] = 6;

         // Piece 5 and piece 7 (the raised piece above it) use the identical set 4, 5, 6, 7.
         // Changing one row does not change the other, since each row is its own array.
         VerletMap[5] = new int[4];
         VerletMap[5][0] = 4;
         VerletMap[5][1] = 5;
         VerletMap[5][2] = 6;
         VerletMap[5][3] = 7;

         // Piece 6, at the -x end of the body, combines 0 and 3, which are also used by the rear
         // bars (pieces 2 and 3), with 4 and 7.
         VerletMap[6] = new int[4];
         VerletMap[6][0] = 0;
         VerletMap[6][1] = 3;
         VerletMap[6][2] = 4;
         VerletMap[6][3] = 7;

         VerletMap[7] = new int[4];
         VerletMap[7][0] = 4;
         VerletMap[7][1] = 5;
         VerletMap[7][2] = 6;
         VerletMap[7][3] = 7;

         // Pieces 8, 9 and 10, which make up the long piece and the two end pieces, all use the
         // same pair 4 and 7, which also appear in the rows for pieces 5, 6 and 7.
         VerletMap[8] = new int[2];
         VerletMap[8][0] = 4;
         VerletMap[8][1] = 7;

         VerletMap[9] = new int[2];
         VerletMap[9][0] = 4;
         VerletMap[9][1] = 7;

         VerletMap[10] = new int[2];
         VerletMap[10][0] = 4;
         VerletMap[10][1] = 7;

         // The two thin plates use different pairs: piece 11 (negative z) uses 0 and 3, and piece
         // 12 (positive z) uses 3 and 7. Entry 3 is the one they have in common.
         VerletMap[11] = new int[2];
         VerletMap[11][0] = 0;
         VerletMap[11][1] = 3;

         VerletMap[12] = new int[2];
         VerletMap[12][0] = 3;
         VerletMap[12][1] = 7;
      }

      /// <summary>
      /// Returns starting height.
      /// </summary>
      /// <returns>starting height</returns>
      public override float StartHeight()
      {
         // Equals the depth of the lowest corners in the whole model, y = -0.0575 in pieces 0 to
         // 3; no other piece goes below -0.0375. If those bars are moved up or down, this value no
         // longer matches the model's lowest point.
         return 0.0575f;
      }
   }
}
