/*
 * Defines a Verlet body that starts from the base class's default points and constraints. On top
 * of that it adds thirteen collision parts, each built from nine vertices, six face triples and
 * twelve edge pairs, and a VerletMap that links part indices to Verlet point indices. The
 * constructor wires the tables into CollisionDynamic instances in index order. The TouchingGround
 * overrides read a collision bitmask: the three ski methods each test one of bits 1, 2 and 4, and
 * TouchingGround needs all three.
 */
using Microsoft.Xna.Framework;
using System.Xml.Serialization;

namespace SelteRa
{
    public class VerletObjectHeli4 : VerletObject
    {

        #region data.Heli2
        // --- DATA ---------------------------

        // collision

        private const int CollisionObjectCount = 13;

        /// <summary>
        /// In every set, entry 0 is the centre of the bounding box of entries 1 to 8. Here x spans
        /// 0.0325 to 0.0625, so entry 0 has x 0.0475, y (-0.047 + -0.075) / 2 = -0.061 and z
        /// (-0.0475 + -0.03) / 2 = -0.03875.
        /// </summary>
        private Vector3[] objectVertices0_ = new Vector3[9] {
            new Vector3( 0.0475f, -0.061f, -0.03875f), 
            new Vector3( 0.0625f, -0.047f, -0.0475f), 
            new Vector3( 0.0625f, -0.047f, -0.03f), 
            new Vector3( 0.0625f, -0.075f, -0.03f), 
        	new Vector3( 0.0625f, -0.075f, -0.0475f), 
            new Vector3( 0.0325f, -0.047f, -0.0475f), 
            new Vector3( 0.0325f, -0.075f, -0.0475f), 
        	new Vector3( 0.0325f, -0.047f, -0.03f), 
        	new Vector3( 0.0325f, -0.075f, -0.03f)};

        /// <summary>
        /// Each triple names three corners that lie on one side of the part, with six sides in all.
        /// Here 1, 2, 3 all have x 0.0625 and 6, 4, 3 all have y -0.075. Indices run from 1 to 8,
        /// so the centre entry is never a face corner. Sets 4, 8, 9, 10 and 11 reuse these exact
        /// triples.
        /// </summary>
        private ushort[] objectFaces0_ = new ushort[] { 
            1,2,3,
            5,1,4,
            7,2,1,
            8,3,2,
            6,4,3,
            8,7,5};

        /// <summary>
        /// Twelve corner pairs, one for each edge of the part, using the same array positions as
        /// the faces. Sets 4, 8, 9, 10 and 11 list identical pairs, while sets 1, 2, 3 and 12 share
        /// a second pattern.
        /// </summary>
        private ushort[] objectEdges0_ = new ushort[] { 
        	1, 2,
        	2, 3,
        	3, 4,
        	4, 1,

        	5, 1,
        	4, 6,
        	6, 5,

        	7, 2,
        	5, 7,

        	8, 3,
        	7, 8,

        	8, 6 };

        /// <summary>
        /// Set 1 is set 0 reflected to positive z, with z running 0.03 to 0.0475, so its centre z
        /// is 0.03875. Its corners are listed in another order, which is why it takes different
        /// face and edge tables.
        /// </summary>
        private Vector3[] objectVertices1_ = new Vector3[9] {
            new Vector3( 0.0475f, -0.061f, 0.03875f),
            new Vector3( 0.0625f, -0.075f, 0.03f),
            new Vector3( 0.0625f, -0.047f, 0.03f),
            new Vector3( 0.0625f, -0.047f, 0.0475f),
        	new Vector3( 0.0625f, -0.075f, 0.0475f),
            new Vector3( 0.0325f, -0.047f, 0.0475f),
            new Vector3( 0.0325f, -0.075f, 0.0475f),
        	new Vector3( 0.0325f, -0.047f, 0.03f),
        	new Vector3( 0.0325f, -0.075f, 0.03f) };

        /// <summary>
        /// In set 1, triple 1, 2, 3 lies on x 0.0625 and triple 4, 3, 5 lies on z 0.0475. Sets 2, 3
        /// and 12 reuse these triples.
        /// </summary>
        private ushort[] objectFaces1_ = new ushort[] {
            1,2,3,
            4,3,5,
            3,2,7,
            2,1,8,
            1,4,6,
            5,7,8 };

        private ushort[] objectEdges1_ = new ushort[] { 
        	1, 2,
        	2, 3,
        	3, 4,
        	4, 1,

        	3, 5,
        	5, 6,
        	6, 4,

        	2, 7,
        	7, 5,

        	1, 8,
        	8, 7,

        	6, 8 };

        /// <summary>
        /// Set 2 sits at the rear, with x from -0.195 to -0.1545, and reaches down to y -0.075 like
        /// sets 0 and 1. Its end at x -0.195 is flat, while the other end slants from x -0.1675 at
        /// y -0.075 to -0.1545 at y -0.0395.
        /// </summary>
        private Vector3[] objectVertices2_ = new Vector3[9] {
             new Vector3( -0.17475f, -0.05725f, 0.00025f),
             new Vector3( -0.1675f, -0.075f, -0.0085f),
             new Vector3( -0.1545f, -0.0395f, -0.0085f),
             new Vector3( -0.1545f, -0.0395f, 0.009f),
        	 new Vector3( -0.1675f, -0.075f, 0.009f),
             new Vector3( -0.195f, -0.047f, 0.009f),
             new Vector3( -0.195f, -0.075f, 0.009f),
        	 new Vector3( -0.195f, -0.047f, -0.0085f),
        	 new Vector3( -0.195f, -0.075f, -0.0085f) };

        private ushort[] objectFaces2_ = new ushort[] { 
            1,2,3,
            4,3,5,
            3,2,7,
            2,1,8,
            1,4,6,
            5,7,8 };

        private ushort[] objectEdges2_ = new ushort[] { 
        	1, 2,
        	2, 3,
        	3, 4,
        	4, 1,

        	3, 5,
        	5, 6,
        	6, 4,

        	2, 7,
        	7, 5,

        	1, 8,
        	8, 7,

        	6, 8 };

        /// <summary>
        /// Set 3 runs in z from -0.02 out to -0.0975. Its outer end is shorter in y (0.025 against
        /// 0.0375 at the inner end) and is shifted 0.0125 toward negative x, while keeping the same
        /// 0.055 width in x.
        /// </summary>
        private Vector3[] objectVertices3_ = new Vector3[9] {
             new Vector3( -0.00375f, -0.01875f, -0.05875f),
             new Vector3( -0.0375f, -0.037f, -0.0975f),
             new Vector3( -0.025f, -0.0375f, -0.02f),
             new Vector3( -0.025f, -0f, -0.02f),
            new  Vector3( -0.0375f, -0.012f, -0.0975f),
            new  Vector3( 0.03f, -0f, -0.02f),
            new  Vector3( 0.0175f, -0.012f, -0.0975f),
            new  Vector3( 0.03f, -0.0375f, -0.02f),
        	new  Vector3( 0.0175f, -0.037f, -0.0975f) };

        private ushort[] objectFaces3_ = new ushort[] { 
            1,2,3,
            4,3,5,
            3,2,7,
            2,1,8,
            1,4,6,
            5,7,8 };

        private ushort[] objectEdges3_ = new ushort[] { 
        	1, 2,
        	2, 3,
        	3, 4,
        	4, 1,

        	3, 5,
        	5, 6,
        	6, 4,

        	2, 7,
        	7, 5,

        	1, 8,
        	8, 7,

        	6, 8 };

        /// <summary>
        /// Set 4 is set 3 reflected to positive z. It uses the set-0 face and edge tables.
        /// </summary>
        private Vector3[] objectVertices4_ = new Vector3[9] {
             new Vector3( -0.00375f, -0.01875f, 0.05875f),
            new  Vector3( -0.025f, -0f, 0.02f),
            new  Vector3( -0.025f, -0.0375f, 0.02f),
             new Vector3( -0.0375f, -0.037f, 0.0975f),
            new  Vector3( -0.0375f, -0.012f, 0.0975f),
            new  Vector3( 0.03f, -0f, 0.02f),
            new  Vector3( 0.0175f, -0.012f, 0.0975f),
            new  Vector3( 0.03f, -0.0375f, 0.02f),
        	new  Vector3( 0.0175f, -0.037f, 0.0975f) };

        private ushort[] objectFaces4_ = new ushort[] { 
            1,2,3,
            5,1,4,
            7,2,1,
            8,3,2,
            6,4,3,
            8,7,5 };

        private ushort[] objectEdges4_ = new ushort[] { 
        	1, 2,
        	2, 3,
        	3, 4,
        	4, 1,

        	5, 1,
        	4, 6,
        	6, 5,

        	7, 2,
        	5, 7,

        	8, 3,
        	7, 8,

        	8, 6 };

        /// <summary>
        /// Set 5 runs forward from x 0.04 to 0.1375 and narrows along the way. At x 0.04 it is
        /// 0.075 wide in z and 0.085 tall in y; at x 0.1375 it is 0.059 wide and 0.0375 tall.
        /// </summary>
        private Vector3[] objectVertices5_ = new Vector3[9] {
             new Vector3( 0.08875f, 0.0025f, 0f),
             new Vector3( 0.04f, -0.04f, 0.0375f),
             new Vector3( 0.04f, 0.045f, 0.0375f),
             new Vector3( 0.04f, 0.045f, -0.0375f),
            new  Vector3( 0.04f, -0.04f, -0.0375f),
            new  Vector3( 0.1375f, 0.0075f, -0.0295f),
            new  Vector3( 0.1375f, -0.03f, -0.0295f),
            new  Vector3( 0.1375f, 0.0075f, 0.0295f),
            new  Vector3( 0.1375f, -0.03f, 0.0295f) };

        private ushort[] objectFaces5_ = new ushort[] { 
            1,2,3,
            4,3,5,
            7,5,3,
            4,6,8,
            8,6,5,
            7,2,1 };

        private ushort[] objectEdges5_ = new ushort[] { 
        	1, 2,
        	2, 3,
        	3, 4,
        	4, 1,

        	3, 5,
        	5, 6,
        	6, 4,

        	7, 5,
        	2, 7,

        	6, 8,
        	8, 1,

        	7, 8 };

        /// <summary>
        /// Set 6 spans x -0.0375 to 0.04. Its four corners at x 0.04 are the same positions as set
        /// 5's corners there, and its four at x -0.0375 repeat set 7's, so parts 5, 6 and 7 share
        /// those corner positions.
        /// </summary>
        private Vector3[] objectVertices6_ = new Vector3[9] {
             new Vector3( 0.00125f, -0.0025f, 0f),
             new Vector3( -0.0375f, -0.05f, 0.0375f),
             new Vector3( -0.0375f, 0.045f, 0.0375f),
             new Vector3( -0.0375f, 0.045f, -0.0375f),
             new Vector3( -0.0375f, -0.05f, -0.0375f),
             new Vector3( 0.04f, 0.045f, -0.0375f),
             new Vector3( 0.04f, -0.04f, -0.0375f),
             new Vector3( 0.04f, 0.045f, 0.0375f),
            new  Vector3( 0.04f, -0.04f, 0.0375f) };

        /// <summary>
        /// Set 6 has its own face and edge tables, matched to its own corner order.
        /// </summary>
        private ushort[] objectFaces6_ = new ushort[] { 
            1,2,3,
            4,3,5,
            5,7,8,
            7,2,1,
            5,3,2,
            8,1,4 };

        private ushort[] objectEdges6_ = new ushort[] { 
        	1, 2,
        	2, 3,
        	3, 4, 
        	4, 1, 

        	3, 5,
        	5, 6,
        	6, 4,

        	5, 7,
        	7, 8,
        	8, 6,

        	7, 2,
        	1, 8 };

        /// <summary>
        /// Set 7 tapers back from the x -0.0375 face shared with set 6 to a smaller face at x
        /// -0.12, which is 0.035 wide in z and spans y -0.0475 to -0.005. Set 9 repeats that
        /// smaller face's corners.
        /// </summary>
        private Vector3[] objectVertices7_ = new Vector3[9] {
             new Vector3( -0.07875f, -0.0025f, 0f),
             new Vector3( -0.12f, -0.0475f, -0.0175f),
             new Vector3( -0.12f, -0.005f, -0.0175f),
             new Vector3( -0.0375f, 0.045f, -0.0375f),
             new Vector3( -0.0375f, -0.05f, -0.0375f),
             new Vector3( -0.0375f, 0.045f, 0.0375f),
             new Vector3( -0.0375f, -0.05f, 0.0375f),
             new Vector3( -0.12f, -0.005f, 0.0175f),
            new  Vector3( -0.12f, -0.0475f, 0.0175f) };

        private ushort[] objectFaces7_ = new ushort[] { 
            1,2,3,
            3,5,6,
            7,2,1,
            5,7,8,
            2,7,5,
            6,8,1 };

        private ushort[] objectEdges7_ = new ushort[] { 
        	1, 2,
        	2, 3,
        	3, 4, 
        	4, 1, 

        	3, 5,
        	5, 6,
        	6, 4,

        	7, 2,
        	1, 8,
        	8, 7,

        	5, 7,
        	8, 6 };

        /// <summary>
        /// Set 8 sits on top, between y 0.0325 and 0.07. Its lower face is 0.0655 long in x and its
        /// upper face 0.0525, and both are 0.025 wide in z.
        /// </summary>
        private Vector3[] objectVertices8_ = new Vector3[9] {
             new Vector3( -0.00225f, 0.05125f, 0f),
             new Vector3( -0.03f, 0.07f, 0.0125f),
             new Vector3( -0.03f, 0.07f, -0.0125f),
             new Vector3( -0.035f, 0.0325f, -0.0125f),
             new Vector3( -0.035f, 0.0325f, 0.0125f),
             new Vector3( 0.0225f, 0.07f, 0.0125f),
             new Vector3( 0.0305f, 0.0325f, 0.0125f),
             new Vector3( 0.0225f, 0.07f, -0.0125f),
            new  Vector3( 0.0305f, 0.0325f, -0.0125f) };

        private ushort[] objectFaces8_ = new ushort[] { 
            1,2,3,
            5,1,4,
            7,2,1,
            8,3,2,
            6,4,3,
            8,7,5 };

        private ushort[] objectEdges8_ = new ushort[] { 
        	1, 2,
        	2, 3,
        	3, 4,
        	4, 1,

        	5, 1,
        	4, 6,
        	6, 5,

        	7, 2,
        	5, 7,

        	8, 3,
        	7, 8,

        	8, 6 };

        /// <summary>
        /// Set 9 spans x -0.2725 to -0.12. It starts from set 7's end face and ends on corners at x
        /// -0.2725, y -0.0325, which set 10 reuses.
        /// </summary>
        private Vector3[] objectVertices9_ = new Vector3[9] {
             new Vector3( -0.19625f, -0.03075f, 0f),
             new Vector3( -0.2725f, -0.0325f, 0.009f),
             new Vector3( -0.2725f, -0.0325f, -0.0085f),
             new Vector3( -0.237f, -0.0565f, -0.0085f),
             new Vector3( -0.237f, -0.0565f, 0.009f),
             new Vector3( -0.12f, -0.005f, 0.0175f),
             new Vector3( -0.12f, -0.0475f, 0.0175f),
             new Vector3( -0.12f, -0.005f, -0.0175f),
            new  Vector3( -0.12f, -0.0475f, -0.0175f) };

        private ushort[] objectFaces9_ = new ushort[] { 
            1,2,3,
            5,1,4,
            7,2,1,
            8,3,2,
            6,4,3,
            8,7,5 };

        private ushort[] objectEdges9_ = new ushort[] { 
        	1, 2,
        	2, 3,
        	3, 4,
        	4, 1,

        	5, 1,
        	4, 6,
        	6, 5,

        	7, 2,
        	5, 7,

        	8, 3,
        	7, 8,

        	8, 6 };

        /// <summary>
        /// Set 10 reaches farthest back, to x -0.3125, and up to y 0.0575. Its z range of -0.0085
        /// to 0.009 matches sets 2 and 9, so its centre z is 0.00025 rather than 0.
        /// </summary>
        private Vector3[] objectVertices10_ = new Vector3[9] {
             new Vector3( -0.2575f, 0.01125f, 0.00025f),
             new Vector3( -0.3125f, 0.055f, 0.009f),
             new Vector3( -0.3125f, 0.055f, -0.0085f),
             new Vector3( -0.2725f, -0.0325f, -0.0085f),
             new Vector3( -0.2725f, -0.0325f, 0.009f),
             new Vector3( -0.275f, 0.0575f, 0.009f),
             new Vector3( -0.2025f, -0.035f, 0.009f),
             new Vector3( -0.275f, 0.0575f, -0.0085f),
            new  Vector3( -0.2025f, -0.035f, -0.0085f) };

        private ushort[] objectFaces10_ = new ushort[] { 
            1,2,3,
            5,1,4,
            7,2,1,
            8,3,2,
            6,4,3,
            8,7,5 };

        private ushort[] objectEdges10_ = new ushort[] { 
        	1, 2,
        	2, 3,
        	3, 4,
        	4, 1,

        	5, 1,
        	4, 6,
        	6, 5,

        	7, 2,
        	5, 7,

        	8, 3,
        	7, 8,

        	8, 6 };

        /// <summary>
        /// Set 11 spans x -0.1025 to -0.0175 on the negative-z side and rises from y
        /// -0.0025..0.0275 at the rear to y 0.015..0.045 at the front.
        /// </summary>
        private Vector3[] objectVertices11_ = new Vector3[9] {
             new Vector3( -0.06f, 0.02125f, -0.02625f),
             new Vector3( -0.1025f, 0.0275f, -0.0075f),
             new Vector3( -0.1025f, 0.0275f, -0.035f),
             new Vector3( -0.1025f, -0.0025f, -0.035f),
             new Vector3( -0.1025f, -0.0025f, -0.0075f),
             new Vector3( -0.0175f, 0.045f, -0.0075f),
             new Vector3( -0.0175f, 0.015f, -0.0075f),
             new Vector3( -0.0175f, 0.045f, -0.045f),
            new  Vector3( -0.0175f, 0.015f, -0.045f) };

        private ushort[] objectFaces11_ = new ushort[] { 
            1,2,3,
            5,1,4,
            7,2,1,
            8,3,2,
            6,4,3,
            8,7,5 };

        private ushort[] objectEdges11_ = new ushort[] { 
        	1, 2,
        	2, 3,
        	3, 4,
        	4, 1,

        	5, 1,
        	4, 6,
        	6, 5,

        	7, 2,
        	5, 7,

        	8, 3,
        	7, 8,

        	8, 6 };

        /// <summary>
        /// Set 12 is set 11 reflected to positive z, and it uses the set-1 face and edge tables.
        /// </summary>
        private Vector3[] objectVertices12_ = new Vector3[9] {
             new Vector3( -0.06f, 0.02125f, 0.02625f),
             new Vector3( -0.1025f, -0.0025f, 0.035f),
             new Vector3( -0.1025f, 0.0275f, 0.035f),
             new Vector3( -0.1025f, 0.0275f, 0.0075f),
             new Vector3( -0.1025f, -0.0025f, 0.0075f),
             new Vector3( -0.0175f, 0.045f, 0.0075f),
             new Vector3( -0.0175f, 0.015f, 0.0075f),
             new Vector3( -0.0175f, 0.045f, 0.045f),
            new  Vector3( -0.0175f, 0.015f, 0.045f) };

        private ushort[] objectFaces12_ = new ushort[] { 
            1,2,3,
            4,3,5,
            3,2,7,
            2,1,8,
            1,4,6,
            5,7,8 };

        private ushort[] objectEdges12_ = new ushort[] { 
        	1, 2,
        	2, 3,
        	3, 4,
        	4, 1,

        	3, 5,
        	5, 6,
        	6, 4,

        	2, 7,
        	7, 5,

        	1, 8,
        	8, 7,

        	6, 8 };


        #endregion

        /// <summary>
        /// Sets up the base point and constraint lists first, then creates one CollisionDynamic per
        /// part in index order. Every part gets the same (1, 1, 1) argument, so the parts differ
        /// only by their tables.
        /// </summary>
        public VerletObjectHeli4()
        {
            InitPoints(DefaultVerletPoints);
            InitConstraints(DefaultVerletEdges);

            CollisionDynamics = new CollisionDynamic[CollisionObjectCount];
            CollisionDynamics[0] = new CollisionDynamic(objectVertices0_, new Vector3(1, 1, 1), objectFaces0_, objectEdges0_);
            CollisionDynamics[1] = new CollisionDynamic(objectVertices1_, new Vector3(1, 1, 1), objectFaces1_, objectEdges1_);
            CollisionDynamics[2] = new CollisionDynamic(objectVertices2_, new Vector3(1, 1, 1), objectFaces2_, objectEdges2_);
            CollisionDynamics[3] = new CollisionDynamic(objectVertices3_, new Vector3(1, 1, 1), objectFaces3_, objectEdges3_);
            CollisionDynamics[4] = new CollisionDynamic(objectVertices4_, new Vector3(1, 1, 1), objectFaces4_, objectEdges4_);
            CollisionDynamics[5] = new CollisionDynamic(objectVertices5_, new Vector3(1, 1, 1), objectFaces5_, objectEdges5_);
            CollisionDynamics[6] = new CollisionDynamic(objectVertices6_, new Vector3(1, 1, 1), objectFaces6_, objectEdges6_);
            CollisionDynamics[7] = new CollisionDynamic(objectVertices7_, new Vector3(1, 1, 1), objectFaces7_, objectEdges7_);
            CollisionDynamics[8] = new CollisionDynamic(objectVertices8_, new Vector3(1, 1, 1), objectFaces8_, objectEdges8_);
            CollisionDynamics[9] = new CollisionDynamic(objectVertices9_, new Vector3(1, 1, 1), objectFaces9_, objectEdges9_);
            CollisionDynamics[10] = new CollisionDynamic(objectVertices10_, new Vector3(1, 1, 1), objectFaces10_, objectEdges10_);
            CollisionDynamics[11] = new CollisionDynamic(objectVertices11_, new Vector3(1, 1, 1), objectFaces11_, objectEdges11_);
            CollisionDynamics[12] = new CollisionDynamic(objectVertices12_, new Vector3(1, 1, 1), objectFaces12_, objectEdges12_);

            // One row per part index, holding Verlet point indices. The rows hold one, two or four
            // entries, and every index used falls in the range 0 to 7.
            VerletMap = new int[CollisionObjectCount][];

            // Parts 0 and 1 are tied to a single point each: point 1 and point 2 respectively.
            VerletMap[0] = new int[1];
            VerletMap[0][0] = 1;

            VerletMap[1] = new int[1];
            VerletMap[1][0] = 2;

            VerletMap[2] = new int[2];
            VerletMap[2][0] = 0;
            VerletMap[2][0] = 3;

            // Parts 3 to 8 each list four points. Parts 6 and 8 both use points 4 to 7, part 5
            // takes 1, 2, 5, 6, and part 7 takes 0, 3, 4, 7.
            VerletMap[3] = new int[4];
            VerletMap[3][0] = 0;
            VerletMap[3][1] = 1;
            VerletMap[3][2] = 4;
            VerletMap[3][3] = 5;

            VerletMap[4] = new int[4];
            VerletMap[4][0] = 3;
            VerletMap[4][1] = 2;
            VerletMap[4][2] = 7;
            VerletMap[4][3] = 6;

            VerletMap[5] = new int[4];
            VerletMap[5][0] = 1;
            VerletMap[5][1] = 2;
            VerletMap[5][2] = 5;
            VerletMap[5][3] = 6;

            VerletMap[6] = new int[4];
            VerletMap[6][0] = 4;
            VerletMap[6][1] = 5;
            VerletMap[6][2] = 6;
            VerletMap[6][3] = 7;

            VerletMap[7] = new int[4];
            VerletMap[7][0] = 0;
            VerletMap[7][1] = 3;
            VerletMap[7][2] = 4;
            VerletMap[7][3] = 7;

            VerletMap[8] = new int[4];
            VerletMap[8][0] = 4;
            VerletMap[8][1] = 5;
            VerletMap[8][2] = 6;
            VerletMap[8][3] = 7;

            // Parts 9 and 10 both list the same two points, 4 and 7.
            VerletMap[9] = new int[2];
            VerletMap[9][0] = 4;
            VerletMap[9][1] = 7;

            VerletMap[10] = new int[2];
            VerletMap[10][0] = 4;
            VerletMap[10][1] = 7;
        }

        /// <summary>
        /// 0.075 equals the depth of the lowest collision corners, which sit at y -0.075 in sets 0,
        /// 1 and 2.
        /// </summary>
        public override float StartHeight()
        {
            return(0.075f);
        }

        /// <summary>
        /// Masks the three low bits and needs all of them set. Mask 7 or 15 returns true, mask 3 or
        /// 5 returns false, and higher bits are ignored.
        /// </summary>
        public override bool TouchingGround(int collisionMask)
        {
            // all three
            if ((collisionMask & (1 | 2 | 4)) != (1 | 2 | 4))
            {
                return(false);
            }
            else
            {
                return(true);
            }
        }

        /// <summary>
        /// Bit 1 decides alone. Mask 1 returns true here even though TouchingGround returns false
        /// for it; mask 6 returns false in both methods.
        /// </summary>
        public override bool TouchingGroundLeftSki(int collisionMask)
        {
            if ((collisionMask & (1)) == 0)
            {
                return (false);
            }
            else
            {
                return(true);
            }
        }

        /// <summary>
        /// Bit 2 decides alone; for example, mask 3 returns true here.
        /// </summary>
        public override bool TouchingGroundRightSki(int collisionMask)
        {
            if ((collisionMask & (2)) == 0)
            {
                return (false);
            }
            else
            {
                return(true);
            }
        }

        /// <summary>
        /// Bit 4 decides alone. With mask 7, all three ski methods and TouchingGround return true.
        /// </summary>
        public override bool TouchingGroundRearSki(int collisionMask)
        {
            if ((collisionMask & (4)) == 0)
            {
                return (false);
            }
            else
            {
                return(true);
            }
        }
    }
}
