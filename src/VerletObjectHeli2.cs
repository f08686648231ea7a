/*
 * Builds a verlet body from inherited default points and edges and attaches fourteen collision
 * shapes. Each shape is written out by hand as nine vertices plus face and edge index lists. The
 * constructor wraps each vertex, face and edge triple in a CollisionDynamic and stores it in
 * CollisionDynamics by position. It then fills VerletMap so that each shape's slot lists the
 * verlet points that shape is tied to. StartHeight returns a fixed offset that matches the lowest
 * collision vertex.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    public class VerletObjectHeli2 : VerletObject
    {
        /// <summary>
        /// This sizes both CollisionDynamics and VerletMap, so adding or removing a shape means
        /// changing it, the field triples and the constructor's assignments together.
        /// </summary>
        private const int CollisionObjectCount = 14;
        
        /// <summary>
        /// Each vertex list holds a first point followed by eight box corners. For shape 0 the
        /// first point is the exact midpoint: x (0.1215 + 0.075) / 2 = 0.09825, y (-0.046 + -0.064)
        /// / 2 = -0.055, and z (-0.0425 + -0.03) / 2 = -0.03625.
        /// </summary>
        private Vector3[] objectVertices0_ = new[] {
            new Vector3(0.09825f, -0.055f, -0.03625f), 
            new Vector3(0.1215f, -0.046f, -0.0425f), 
            new Vector3(0.1215f, -0.046f, -0.03f), 
            new Vector3(0.1215f, -0.064f, -0.03f), 
            new Vector3(0.1215f, -0.064f, -0.0425f), 
            new Vector3(0.075f, -0.046f, -0.0425f), 
            new Vector3(0.075f, -0.064f, -0.0425f), 
            new Vector3(0.075f, -0.046f, -0.03f), 
            new Vector3(0.075f, -0.064f, -0.03f)};
        /// <summary>
        /// These eighteen indices split into six triples, and for shape 0 each triple names three
        /// corners on one side of the box: (1, 2, 3) all have x = 0.1215, and (5, 1, 4) all have z
        /// = -0.0425. Values run only from 1 to 8, so the first vertex is never referenced.
        /// </summary>
        private ushort[] objectFaces0_ = new ushort[] { 
            1, 2, 3, 5, 1, 4, 7, 2, 1, 8, 3, 2, 6, 4, 3, 8, 7, 5 };
        /// <summary>
        /// These twenty-four indices form twelve corner pairs, the twelve edges of a box: (1, 2),
        /// (2, 3), (3, 4), (4, 1) and so on. Every edge list in this class uses only values 1 to 8.
        /// </summary>
        private ushort[] objectEdges0_ = new ushort[] { 
            1, 2, 2, 3, 3, 4, 4, 1, 5, 1, 4, 6, 6, 5, 7, 2, 5, 7, 8, 3, 7, 8, 8, 6 };
        
        /// <summary>
        /// This is shape 0 mirrored across z = 0, with the same x and y values and z negated. The
        /// corners are listed in a different order, so its face and edge lists differ from shape
        /// 0's.
        /// </summary>
        private Vector3[] objectVertices1_ = new[] {
            new Vector3(0.09825f, -0.055f, 0.03625f), 
            new Vector3(0.1215f, -0.064f, 0.03f), 
            new Vector3(0.1215f, -0.046f, 0.03f), 
            new Vector3(0.1215f, -0.046f, 0.0425f), 
            new Vector3(0.1215f, -0.064f, 0.0425f), 
            new Vector3(0.075f, -0.046f, 0.0425f), 
            new Vector3(0.075f, -0.064f, 0.0425f), 
            new Vector3(0.075f, -0.046f, 0.03f), 
            new Vector3(0.075f, -0.064f, 0.03f)};
        private ushort[] objectFaces1_ = new ushort[] { 
            1, 2, 3, 4, 3, 5, 3, 2, 7, 2, 1, 8, 1, 4, 6, 5, 7, 8 };
        private ushort[] objectEdges1_ = new ushort[] { 
            1, 2, 2, 3, 3, 4, 4, 1, 3, 5, 5, 6, 6, 4, 2, 7, 7, 5, 1, 8, 8, 7, 6, 8 };
        
        /// <summary>
        /// Shape 2 spans x from -0.033 to 0.075 at the same y and z as shape 0, so the two boxes
        /// meet on the x = 0.075 plane. Shape 3 mirrors shape 2 across z = 0, as shape 1 mirrors
        /// shape 0.
        /// </summary>
        private Vector3[] objectVertices2_ = new[] {
            new Vector3(0.021f, -0.055f, -0.03625f), 
            new Vector3(-0.033f, -0.064f, -0.03f), 
            new Vector3(-0.033f, -0.046f, -0.03f), 
            new Vector3(-0.033f, -0.046f, -0.0425f), 
            new Vector3(-0.033f, -0.064f, -0.0425f), 
            new Vector3(0.075f, -0.046f, -0.0425f), 
            new Vector3(0.075f, -0.064f, -0.0425f), 
            new Vector3(0.075f, -0.046f, -0.03f), 
            new Vector3(0.075f, -0.064f, -0.03f)};
        private ushort[] objectFaces2_ = new ushort[] { 
            1, 2, 3, 4, 3, 5, 3, 2, 7, 2, 1, 8, 1, 4, 6, 5, 7, 8 };
        private ushort[] objectEdges2_ = new ushort[] { 
            1, 2, 2, 3, 3, 4, 4, 1, 3, 5, 5, 6, 6, 4, 2, 7, 7, 5, 1, 8, 8, 7, 6, 8 };
        
        private Vector3[] objectVertices3_ = new[] {
            new Vector3(0.021f, -0.055f, 0.03625f), 
            new Vector3(-0.033f, -0.046f, 0.0425f), 
            new Vector3(-0.033f, -0.046f, 0.03f), 
            new Vector3(-0.033f, -0.064f, 0.03f), 
            new Vector3(-0.033f, -0.064f, 0.0425f), 
            new Vector3(0.075f, -0.046f, 0.0425f), 
            new Vector3(0.075f, -0.064f, 0.0425f), 
            new Vector3(0.075f, -0.046f, 0.03f), 
            new Vector3(0.075f, -0.064f, 0.03f)};
        private ushort[] objectFaces3_ = new ushort[] { 
            1, 2, 3, 5, 1, 4, 7, 2, 1, 8, 3, 2, 6, 4, 3, 8, 7, 5 };
        private ushort[] objectEdges3_ = new ushort[] { 
            1, 2, 2, 3, 3, 4, 4, 1, 5, 1, 4, 6, 6, 5, 7, 2, 5, 7, 8, 3, 7, 8, 8, 6 };
        
        /// <summary>
        /// Shapes 4 and 5 mirror each other across z = 0 and have slanted sides. The upper corners
        /// sit at y = -0.0155 with x from -0.0125 to 0.085, and the lower corners sit at y = -0.046
        /// with x from -0.0025 to 0.095.
        /// </summary>
        private Vector3[] objectVertices4_ = new[] {
            new Vector3(0.04125f, -0.03075f, -0.02125f), 
            new Vector3(-0.0025f, -0.046f, -0.025f), 
            new Vector3(-0.0125f, -0.0155f, -0.0025f), 
            new Vector3(-0.0125f, -0.0155f, -0.0175f), 
            new Vector3(-0.0025f, -0.046f, -0.04f), 
            new Vector3(0.085f, -0.0155f, -0.0175f), 
            new Vector3(0.095f, -0.046f, -0.04f), 
            new Vector3(0.085f, -0.0155f, -0.0025f), 
            new Vector3(0.095f, -0.046f, -0.025f)};
        private ushort[] objectFaces4_ = new ushort[] { 
            1, 2, 3, 4, 3, 5, 3, 2, 7, 2, 1, 8, 1, 4, 6, 5, 7, 8 };
        private ushort[] objectEdges4_ = new ushort[] { 
            1, 2, 2, 3, 3, 4, 4, 1, 3, 5, 5, 6, 6, 4, 2, 7, 7, 5, 1, 8, 8, 7, 6, 8 };
        
        private Vector3[] objectVertices5_ = new[] {
            new Vector3(0.04125f, -0.03075f, 0.02125f), 
            new Vector3(-0.0125f, -0.0155f, 0.0175f), 
            new Vector3(-0.0125f, -0.0155f, 0.0025f), 
            new Vector3(-0.0025f, -0.046f, 0.025f), 
            new Vector3(-0.0025f, -0.046f, 0.04f), 
            new Vector3(0.085f, -0.0155f, 0.0175f), 
            new Vector3(0.095f, -0.046f, 0.04f), 
            new Vector3(0.085f, -0.0155f, 0.0025f), 
            new Vector3(0.095f, -0.046f, 0.025f)};
        private ushort[] objectFaces5_ = new ushort[] { 
            1, 2, 3, 5, 1, 4, 7, 2, 1, 8, 3, 2, 6, 4, 3, 8, 7, 5 };
        private ushort[] objectEdges5_ = new ushort[] { 
            1, 2, 2, 3, 3, 4, 4, 1, 5, 1, 4, 6, 6, 5, 7, 2, 5, 7, 8, 3, 7, 8, 8, 6 };
        
        /// <summary>
        /// Shapes 6, 7, 8 and 10 line up along x and share end planes: 6 runs from 0.0525 to 0.145,
        /// 7 from -0.035 to 0.0525, 8 from -0.1 to -0.035, and 10 from -0.2975 to -0.1. Shape 6's
        /// far end is narrower than its near end.
        /// </summary>
        private Vector3[] objectVertices6_ = new[] {
            new Vector3(0.09875f, 0f, 0f), 
            new Vector3(0.0525f, -0.0425f, 0.0325f), 
            new Vector3(0.0525f, 0.0425f, 0.0325f), 
            new Vector3(0.0525f, 0.0425f, -0.0325f), 
            new Vector3(0.0525f, -0.0425f, -0.0325f), 
            new Vector3(0.145f, -0.005f, -0.0245f), 
            new Vector3(0.145f, -0.035f, -0.0245f), 
            new Vector3(0.145f, -0.005f, 0.0245f), 
            new Vector3(0.145f, -0.035f, 0.0245f)};
        private ushort[] objectFaces6_ = new ushort[] { 
            1, 2, 3, 4, 3, 5, 7, 5, 3, 4, 6, 8, 8, 6, 5, 7, 2, 1 };
        private ushort[] objectEdges6_ = new ushort[] { 
            1, 2, 2, 3, 3, 4, 4, 1, 3, 5, 5, 6, 6, 4, 7, 5, 2, 7, 6, 8, 8, 1, 7, 8 };
        
        private Vector3[] objectVertices7_ = new[] {
            new Vector3(0.00875f, 0f, 0f), 
            new Vector3(-0.035f, -0.0425f, 0.0325f), 
            new Vector3(-0.035f, 0.0425f, 0.0325f), 
            new Vector3(-0.035f, 0.0425f, -0.0325f), 
            new Vector3(-0.035f, -0.0425f, -0.0325f), 
            new Vector3(0.0525f, 0.0425f, -0.0325f), 
            new Vector3(0.0525f, -0.0425f, -0.0325f), 
            new Vector3(0.0525f, 0.0425f, 0.0325f), 
            new Vector3(0.0525f, -0.0425f, 0.0325f)};
        private ushort[] objectFaces7_ = new ushort[] { 
            1, 2, 3, 4, 3, 5, 5, 7, 8, 7, 2, 1, 5, 3, 2, 8, 1, 4 };
        private ushort[] objectEdges7_ = new ushort[] { 
            1, 2, 2, 3, 3, 4, 4, 1, 3, 5, 5, 6, 6, 4, 5, 7, 7, 8, 8, 6, 7, 2, 1, 8 };
        
        private Vector3[] objectVertices8_ = new[] {
            new Vector3(-0.0675f, 0f, 0f), 
            new Vector3(-0.1f, -0.0225f, -0.0125f), 
            new Vector3(-0.1f, 0.025f, -0.0125f), 
            new Vector3(-0.035f, 0.0425f, -0.0325f), 
            new Vector3(-0.035f, -0.0425f, -0.0325f), 
            new Vector3(-0.035f, 0.0425f, 0.0325f), 
            new Vector3(-0.035f, -0.0425f, 0.0325f), 
            new Vector3(-0.1f, 0.025f, 0.0125f), 
            new Vector3(-0.1f, -0.0225f, 0.0125f)};
        private ushort[] objectFaces8_ = new ushort[] { 
            1, 2, 3, 3, 5, 6, 7, 2, 1, 5, 7, 8, 2, 7, 5, 6, 8, 1 };
        private ushort[] objectEdges8_ = new ushort[] { 
            1, 2, 2, 3, 3, 4, 4, 1, 3, 5, 5, 6, 6, 4, 7, 2, 1, 8, 8, 7, 5, 7, 8, 6 };
        
        /// <summary>
        /// Shape 9 sits above the others, with y from 0.0325 to 0.07. Its top is narrower in x
        /// (-0.0225 to 0.02) than its bottom (-0.0275 to 0.028).
        /// </summary>
        private Vector3[] objectVertices9_ = new[] {
            new Vector3(0.00025f, 0.05125f, 0f), 
            new Vector3(-0.0225f, 0.07f, 0.0125f), 
            new Vector3(-0.0225f, 0.07f, -0.0125f), 
            new Vector3(-0.0275f, 0.0325f, -0.0125f), 
            new Vector3(-0.0275f, 0.0325f, 0.0125f), 
            new Vector3(0.02f, 0.07f, 0.0125f), 
            new Vector3(0.028f, 0.0325f, 0.0125f), 
            new Vector3(0.02f, 0.07f, -0.0125f), 
            new Vector3(0.028f, 0.0325f, -0.0125f)};
        private ushort[] objectFaces9_ = new ushort[] { 
            1, 2, 3, 5, 1, 4, 7, 2, 1, 8, 3, 2, 6, 4, 3, 8, 7, 5 };
        private ushort[] objectEdges9_ = new ushort[] { 
            1, 2, 2, 3, 3, 4, 4, 1, 5, 1, 4, 6, 6, 5, 7, 2, 5, 7, 8, 3, 7, 8, 8, 6 };
        
        private Vector3[] objectVertices10_ = new[] {
            new Vector3(-0.19875f, 0.00125f, 0f), 
            new Vector3(-0.2975f, 0.02f, 0.0125f), 
            new Vector3(-0.2975f, 0.02f, -0.0075f), 
            new Vector3(-0.2975f, 0.005f, -0.0075f), 
            new Vector3(-0.2975f, 0.005f, 0.0125f), 
            new Vector3(-0.1f, 0.025f, 0.0125f), 
            new Vector3(-0.1f, -0.0225f, 0.0125f), 
            new Vector3(-0.1f, 0.025f, -0.0125f), 
            new Vector3(-0.1f, -0.0225f, -0.0125f)};
        private ushort[] objectFaces10_ = new ushort[] { 
            1, 2, 3, 5, 1, 4, 7, 2, 1, 8, 3, 2, 6, 4, 3, 8, 7, 5 };
        private ushort[] objectEdges10_ = new ushort[] { 
            1, 2, 2, 3, 3, 4, 4, 1, 5, 1, 4, 6, 6, 5, 7, 2, 5, 7, 8, 3, 7, 8, 8, 6 };
        
        /// <summary>
        /// Shapes 11 and 12 share the corners at y = 0.0125 with x at -0.28 and -0.255, so they
        /// join end to end.
        /// </summary>
        private Vector3[] objectVertices11_ = new[] {
            new Vector3(-0.2775f, 0.03875f, 0.00625f), 
            new Vector3(-0.3f, 0.065f, 0.0125f), 
            new Vector3(-0.3f, 0.065f, 0f), 
            new Vector3(-0.28f, 0.0125f, 0f), 
            new Vector3(-0.28f, 0.0125f, 0.0125f), 
            new Vector3(-0.28f, 0.0625f, 0.0125f), 
            new Vector3(-0.255f, 0.0125f, 0.0125f), 
            new Vector3(-0.28f, 0.0625f, 0f), 
            new Vector3(-0.255f, 0.0125f, 0f)};
        private ushort[] objectFaces11_ = new ushort[] { 
            1, 2, 3, 5, 1, 4, 7, 2, 1, 8, 3, 2, 6, 4, 3, 8, 7, 5 };
        private ushort[] objectEdges11_ = new ushort[] { 
            1, 2, 2, 3, 3, 4, 4, 1, 5, 1, 4, 6, 6, 5, 7, 2, 5, 7, 8, 3, 7, 8, 8, 6 };
        
        private Vector3[] objectVertices12_ = new[] {
            new Vector3(-0.2675f, -0.00375f, 0.00625f), 
            new Vector3(-0.28f, 0.0125f, 0.0125f), 
            new Vector3(-0.28f, 0.0125f, 0f), 
            new Vector3(-0.275f, -0.0175f, 0f), 
            new Vector3(-0.275f, -0.0175f, 0.0125f), 
            new Vector3(-0.255f, 0.0125f, 0.0125f), 
            new Vector3(-0.2575f, -0.02f, 0.0125f), 
            new Vector3(-0.255f, 0.0125f, 0f), 
            new Vector3(-0.2575f, -0.02f, 0f)};
        private ushort[] objectFaces12_ = new ushort[] { 
            1, 2, 3, 5, 1, 4, 7, 2, 1, 8, 3, 2, 6, 4, 3, 8, 7, 5 };
        private ushort[] objectEdges12_ = new ushort[] { 
            1, 2, 2, 3, 3, 4, 4, 1, 5, 1, 4, 6, 6, 5, 7, 2, 5, 7, 8, 3, 7, 8, 8, 6 };
        
        private Vector3[] objectVertices13_ = new[] {
            new Vector3(-0.2065f, 0.001f, -0.01675f), 
            new Vector3(-0.2215f, 0.006f, -0f), 
            new Vector3(-0.2215f, 0.006f, -0.0335f), 
            new Vector3(-0.2215f, -0.004f, -0.0335f), 
            new Vector3(-0.2215f, -0.004f, -0f), 
            new Vector3(-0.1915f, 0.006f, -0f), 
            new Vector3(-0.1915f, -0.004f, -0f), 
            new Vector3(-0.199f, 0.006f, -0.0335f), 
            new Vector3(-0.199f, -0.004f, -0.0335f)};
        private ushort[] objectFaces13_ = new ushort[] { 
            1, 2, 3, 5, 1, 4, 7, 2, 1, 8, 3, 2, 6, 4, 3, 8, 7, 5 };
        private ushort[] objectEdges13_ = new ushort[] { 
            1, 2, 2, 3, 3, 4, 4, 1, 5, 1, 4, 6, 6, 5, 7, 2, 5, 7, 8, 3, 7, 8, 8, 6 };

        /// <summary>
        /// The inherited point and constraint setup runs before the collision shapes and the map
        /// are assigned.
        /// </summary>
        public VerletObjectHeli2()
        {
            //points
            InitPoints(DefaultVerletPoints);
            
            //edges
            InitConstraints(DefaultVerletEdges);

            //collision objects
            CollisionDynamics = new CollisionDynamic[CollisionObjectCount];
            // Every shape passes the same (1, 1, 1) vector, so any difference between shapes comes
            // only from their vertex, face and edge arrays.
            CollisionDynamics[0] = new CollisionDynamic(objectVertices0_, new Vector3(1f, 1f, 1f), objectFaces0_, objectEdges0_);
            CollisionDynamics[1] = new CollisionDynamic(objectVertices1_, new Vector3(1f, 1f, 1f), objectFaces1_, objectEdges1_);
            CollisionDynamics[2] = new CollisionDynamic(objectVertices2_, new Vector3(1f, 1f, 1f), objectFaces2_, objectEdges2_);
            CollisionDynamics[3] = new CollisionDynamic(objectVertices3_, new Vector3(1f, 1f, 1f), objectFaces3_, objectEdges3_);
            CollisionDynamics[4] = new CollisionDynamic(objectVertices4_, new Vector3(1f, 1f, 1f), objectFaces4_, objectEdges4_);
            CollisionDynamics[5] = new CollisionDynamic(objectVertices5_, new Vector3(1f, 1f, 1f), objectFaces5_, objectEdges5_);
            CollisionDynamics[6] = new CollisionDynamic(objectVertices6_, new Vector3(1f, 1f, 1f), objectFaces6_, objectEdges6_);
            CollisionDynamics[7] = new CollisionDynamic(objectVertices7_, new Vector3(1f, 1f, 1f), objectFaces7_, objectEdges7_);
            CollisionDynamics[8] = new CollisionDynamic(objectVertices8_, new Vector3(1f, 1f, 1f), objectFaces8_, objectEdges8_);
            CollisionDynamics[9] = new CollisionDynamic(objectVertices9_, new Vector3(1f, 1f, 1f), objectFaces9_, objectEdges9_);
            CollisionDynamics[10] = new CollisionDynamic(objectVertices10_, new Vector3(1f, 1f, 1f), objectFaces10_, objectEdges10_);
            CollisionDynamics[11] = new CollisionDynamic(objectVertices11_, new Vector3(1f, 1f, 1f), objectFaces11_, objectEdges11_);
            CollisionDynamics[12] = new CollisionDynamic(objectVertices12_, new Vector3(1f, 1f, 1f), objectFaces12_, objectEdges12_);
            CollisionDynamics[13] = new CollisionDynamic(objectVertices13_, new Vector3(1f, 1f, 1f), objectFaces13_, objectEdges13_);

            //visual mesh connect to verlets mapping
            VerletMap = new int[CollisionObjectCount][];
            // Values run from 0 to 7. Slots 0 to 3 are tied to one point each, slots 6 to 9 to
            // four points, and slots 10 to 13 to two. Slots 4 and 5 are never assigned, so they
            // stay null, and any reader of VerletMap must allow for that.
            VerletMap[0] = new[] {1};
            VerletMap[1] = new[] {2};
            VerletMap[2] = new[] {0};
            VerletMap[3] = new[] {3};
            // Shapes 7 and 9 map to the same four points, and shapes 10, 11 and 12 map to the same
            // pair.
            VerletMap[6] = new[] {1, 2, 5, 6};
            VerletMap[7] = new[] {4, 5, 6, 7};
            VerletMap[8] = new[] {0, 3, 4, 7};
            VerletMap[9] = new[] {4, 5, 6, 7};
            VerletMap[10] = new[] {4, 7};
            VerletMap[11] = new[] {4, 7};
            VerletMap[12] = new[] {4, 7};
            VerletMap[13] = new[] {0, 3};
        }

        /// <summary>
        /// The value 0.064 equals the depth of the lowest collision vertex (y = -0.064 in shapes 0
        /// to 3), so raising the origin by it would bring those corners level with y = 0.
        /// </summary>
        public override float StartHeight()
        {
            return 0.064f;
        }
    }
}
