/*
 * Simulates a small body as point masses joined by fixed-length distance constraints, moved by
 * Verlet integration. InitPoints must run before InitConstraints, because the rest lengths are
 * measured from the points. Forces build up in each point's ForceAcc: ResetForce seeds it from
 * gravity, AddLevelOff and AddYawPitchRoll add to it, Integrate uses it to move the points, and
 * ApplyConstraints then pulls the distances back. GetVectors and CalcMatrix turn the eight-point
 * cube back into a world matrix. The bounds come from the attached CollisionDynamic array, which
 * Reset and CalcBounds expect to hold at least one entry.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


namespace SelteRa
{
    public class VerletObject
    {
        /// <summary>
        /// OrigPoint is the rest position in the object's own frame; Point and PrevPoint are world
        /// positions, and their difference is the velocity Integrate carries forward.
        /// </summary>
        public class VerletPoint
        {
            public Vector3 OrigPoint;
            public Vector3 Point;
            public Vector3 PrevPoint;
            public Vector3 ForceGravity;
            public Vector3 ForceAcc;
            public bool Collided;
        }

        /// <summary>
        /// V0 and V1 index into the points array; Length is the rest distance taken from those
        /// points' OrigPoint values.
        /// </summary>
        public class VerletConstraint
        {
            public int V0;
            public int V1;
            public float Length;
        }
        
        /// <summary>
        /// Corners of a cube 0.1 wide centred on the origin: indices 0 to 3 form the bottom face at
        /// y = -0.05 and 4 to 7 the top face, with 1, 2, 5 and 6 on the +X side that GetVectors
        /// treats as forward.
        /// </summary>
        public Vector3[] DefaultVerletPoints =
        {
            new Vector3(-0.05f, -0.05f, -0.05f),
            new Vector3(+0.05f, -0.05f, -0.05f),
            new Vector3(+0.05f, -0.05f, +0.05f),
            new Vector3(-0.05f, -0.05f, +0.05f),
            new Vector3(-0.05f, 0.05f, -0.05f),
            new Vector3(+0.05f, 0.05f, -0.05f),
            new Vector3(+0.05f, 0.05f, +0.05f),
            new Vector3(-0.05f, 0.05f, +0.05f),
        };

        /// <summary>
        /// InitConstraints reads these as consecutive index pairs, not by the four-column layout,
        /// so the first row gives 0-1 and 2-3. The 44 entries give 22 constraints: the 12 cube
        /// edges, the 4 body diagonals and one diagonal on each of the 6 faces.
        /// </summary>
        public int[] DefaultVerletEdges =
        {
            0, 1, 2, 3, // Bot
                1, 2, 3, 0,
            4, 5, 6, 7, // Top
                5, 6, 7, 4,
            0, 6, 3, 5,
                2, 4, 1, 7,
            0, 4, 1, 5,
                2, 6, 3, 7,
            0, 7, 2, 5, // Diagonals
                0, 5, 2, 7,
                1, 3, 4, 6,
        };

        /// <summary>
        /// The fraction of the last step's displacement that Integrate keeps; 0.9 removes 10% of
        /// velocity per step, whatever the time step.
        /// </summary>
        private const float DefaultDrag = 0.9f;
        /// <summary>
        /// Each loop relaxes every constraint twice, once forward and once backward, so the default
        /// gives four passes per call.
        /// </summary>
        private const int DefaultConstraintLoops = 2;
        
        private VerletPoint[] points;
        private VerletConstraint[] constraints;
        
        /// <summary>
        /// Must be assigned before Reset or CalcBounds, since both index into it.
        /// </summary>
        private CollisionDynamic[] collisionDynamics;
        /// <summary>
        /// Both bounds stay at zero until CalcBounds first runs.
        /// </summary>
        private Vector3 boundMin = Vector3.Zero;
        private Vector3 boundMax = Vector3.Zero;
        
        private int[][] verletMap;

        /// <summary>
        /// Returns the live array, so a caller that changes these points changes the simulation.
        /// </summary>
        public VerletPoint[] Points
        {
            get
            {
                return this.points;
            }
        }

        public CollisionDynamic[] CollisionDynamics
        {
            get
            {
                return this.collisionDynamics;
            }
            set
            {
                this.collisionDynamics = value;
            }
        }

        public int[][] VerletMap
        {
            get
            {
                return this.verletMap;
            }
            set
            {
                this.verletMap = value;
            }
        }

        public Vector3 BoundMin
        {
            get
            {
                return this.boundMin;
            }
        }
        
        public Vector3 BoundMax
        {
            get
            {
                return this.boundMax;
            }
        }

        public void InitPoints(Vector3[] srcpoints)
        {
            int i;
            int j = srcpoints.Length;

            this.points = new VerletPoint[j];

            for (i = 0; i < j; i++)
            {
                this.points[i] = new VerletPoint();

                // Point, PrevPoint and OrigPoint all start equal, so the object begins at its
                // local rest pose with zero velocity.
                this.points[i].Point =
                this.points[i].PrevPoint =
                this.points[i].OrigPoint = srcpoints[i];
                this.points[i].ForceGravity =
                this.points[i].ForceAcc = Vector3.Zero;
                this.points[i].Collided = false;
            }
        }
        
        public void InitConstraints(int[] srcedges)
        {
            int i;
            // Integer division drops a trailing unpaired index. The points must already exist,
            // because each rest length is measured between their OrigPoint values.
            int j = srcedges.Length / 2;

            this.constraints = new VerletConstraint[j];

            for (i = 0; i < j; i++)
            {
                this.constraints[i] = new VerletConstraint();

                this.constraints[i].V0 = srcedges[(i * 2) + 0];
                this.constraints[i].V1 = srcedges[(i * 2) + 1];

                this.constraints[i].Length =
                    (this.points[this.constraints[i].V1].OrigPoint - this.points[this.constraints[i].V0].OrigPoint).Length();
            }
        }

        public void Reset(Matrix matrix)
        {
            int i;
            int j;

            // This loop clears the forces and the collision flag; ApplyMatrix then overwrites
            // Point and PrevPoint with the transformed rest pose.
            j = this.points.Length;
            for (i = 0; i < j; i++)
            {
                this.points[i].Point =
                this.points[i].PrevPoint =
                    this.points[i].OrigPoint;
                this.points[i].ForceGravity =
                this.points[i].ForceAcc = Vector3.Zero;
                this.points[i].Collided = false;
            }

            this.ApplyMatrix(matrix);

            // The dynamics are moved and bounded before the object's own CalcBounds, which
            // combines their bounds.
            j = this.collisionDynamics.Length;
            for (i = 0; i < j; i++)
            {
                this.collisionDynamics[i].ApplyMatrix(matrix);
                this.collisionDynamics[i].CalcBounds();
            }

            this.CalcBounds();
        }
        
        public void ResetForce()
        {
            int i;
            int j;

            j = this.points.Length;
            for (i = 0; i < j; i++)
            {
                // ForceAcc is overwritten rather than added to, so anything AddLevelOff or
                // AddYawPitchRoll added earlier is discarded; those forces must be added after
                // this call.
                this.points[i].ForceAcc = this.points[i].ForceGravity;
            }
        }

        public void SetGravity(Vector3 gravity)
        {
            int i;
            int j;

            j = this.points.Length;
            for (i = 0; i < j; i++)
            {
                this.points[i].ForceGravity = gravity;
            }
        }

        public void IncreaseGravity(float inc, float limit)
        {
            int i;
            int j;
            Vector3 tempGravity;

            j = this.points.Length;
            for (i = 0; i < j; i++)
            {
                tempGravity = this.points[i].ForceGravity;
                // Only ForceGravity changes here; it reaches ForceAcc at the next ResetForce. X
                // and Z go through Helper.ApplyFriction with 0.25, while Y has inc added and is
                // then passed to Helper.Limit with limit and 100.
                tempGravity.X = Helper.ApplyFriction(tempGravity.X, 0.25f);
                tempGravity.Y = Helper.Limit(tempGravity.Y + inc, limit, 100);
                tempGravity.Z = Helper.ApplyFriction(tempGravity.Z, 0.25f);
                this.points[i].ForceGravity = tempGravity;
            }
        }

        public void AddLevelOff(float strength, Matrix matrix)
        {
            float distY;
            Vector3 forceAcc;

            for (int i = 0; i < this.points.Length; i++)
            {
                // M42 is the matrix's Y translation, so this is the point's height above the
                // matrix origin, with rotation ignored. Example: OrigPoint.Y 0.05 and a point 0.02
                // above the origin give distY 0.03, an upward push of 0.03 times strength toward
                // its rest height.
                distY = this.points[i].Point.Y - matrix.M42;
                distY = this.points[i].OrigPoint.Y - distY;

                forceAcc = this.points[i].ForceAcc;

                forceAcc.Y += strength * distY;

                this.points[i].ForceAcc = forceAcc;
            }
        }

        public void AddYawPitchRoll(Vector3 rotation, Matrix matrix)
        {
            VerletPoint point;
            Vector3 mulVec;
            
            for (int i = 0; i < this.points.Length; i++)
            {
                point = this.points[i];

                // Each push grows with the point's rest offset from the local origin. For a point
                // set centred on the origin, such as DefaultVerletPoints, the pushes sum to zero
                // and only turn the body. Example: OrigPoint (0.05, 0, -0.05) with rotation (1, 0,
                // 0) gives (0, 0, 0.05).
                mulVec = new Vector3(
                    0,
                    point.OrigPoint.Z * rotation.Y + point.OrigPoint.X * rotation.Z,
                    point.OrigPoint.X * rotation.X);

                // TransformNormal uses the matrix without its translation, so the push is turned
                // into world axes but not moved. VerletPoint is a class, so this writes straight
                // into the stored point.
                point.ForceAcc += Vector3.TransformNormal(mulVec, matrix);
            }
        }
        
        public void ApplyMatrix(Matrix matrix)
        {
            int i;
            int j;

            VerletPoint point;

            j = this.points.Length;
            for (i = 0; i < j; i++)
            {
                point = this.points[i];
                // Setting PrevPoint equal to Point places the body with zero velocity, so the next
                // Integrate does not turn this jump into motion.
                point.PrevPoint =
                point.Point = Vector3.Transform(point.OrigPoint, matrix);
            }
        }
        
        public void Integrate(float time)
        {
            VerletPoint point;
            Vector3 temp;

            float sqrTime = time * time;

            int i;
            int j;
            
            j = this.points.Length;
            for (i = 0; i < j; i++)
            {
                point = this.points[i];
                
                temp = point.Point;

                // new = current + drag × (current − previous) + force × time². Example: Point.Y 1,
                // PrevPoint.Y 1.1 and no force give 1 − 0.09 = 0.91, and PrevPoint becomes 1.
                point.Point += VerletObject.DefaultDrag * (point.Point - point.PrevPoint) + point.ForceAcc * sqrTime;
                point.PrevPoint = temp;
            }
        }

        public void ApplyConstraints()
        {
            int length = this.constraints.Length;
            // The doubled count lets each loop sweep the constraint list forward and then
            // backward.
            int count = length << 1;
            
            int i, j;
            
            VerletConstraint constraint;
            Vector3 p1, p2;
            float length_sq;
            float part;
            
            Vector3 temp;
            
            for (i = 0; i < VerletObject.DefaultConstraintLoops; i++)
            {
                for (j = 0; j < count; j++)
                {
                    // Past the end, the index runs back down: with 22 constraints, j = 22 picks 21
                    // and j = 43 picks 0.
                    constraint = this.constraints[((j < length) ? j : (length - 1 - (j - length)))];

                    p1 = this.points[constraint.V0].Point;
                    p2 = this.points[constraint.V1].Point;
                    
                    length_sq = (constraint.Length * constraint.Length);
                    temp = p2 - p1;
                    // part is zero at the rest length, negative when the pair is stretched and
                    // positive when it is squashed, and it needs no square root. Example: rest 0.1
                    // and current 0.2 give 0.01 / 0.05 − 0.5 = −0.3, so each end moves 30% of the
                    // gap inward and the distance becomes 0.08.
                    part = (length_sq / (temp.LengthSquared() + length_sq)) - 0.5f;
                    temp *= part;
                    // Both ends move by equal amounts, so every point acts as the same mass. The
                    // results are written back at once, so later constraints in the same sweep see
                    // the corrected positions.
                    this.points[constraint.V0].Point = p1 - temp;
                    this.points[constraint.V1].Point = p2 + temp;
                }
            }
        }

        public void GetVectors(out Vector3 forward, out Vector3 up, out Vector3 origin)
        {
            // Relies on the eight-point DefaultVerletPoints layout: origin is the mean of all
            // eight points, forward points to the centre of the +X face (1, 2, 5, 6), and up
            // points to the top face (4 to 7).
            origin =
                (this.Points[0].Point + this.Points[1].Point +
                 this.Points[2].Point + this.Points[3].Point +
                 this.Points[4].Point + this.Points[5].Point +
                 this.Points[6].Point + this.Points[7].Point)
                / 8;

            forward =
                (this.Points[1].Point + this.Points[2].Point +
                 this.Points[5].Point + this.Points[6].Point)
                / 4 - origin;
            up =
                (this.Points[4].Point + this.Points[5].Point +
                 this.Points[6].Point + this.Points[7].Point)
                / 4 - origin;

            // Both vectors are normalised here, but up is not made perpendicular to forward;
            // CalcMatrix does that.
            forward.Normalize();
            up.Normalize();
        }
        
        public static void CalcMatrix(Vector3 forwardVec, Vector3 upVec, Vector3 originPoint, out Matrix matrix)
        {
            // Vector3 is a struct passed by value, so normalising here leaves the caller's vectors
            // unchanged.
            upVec.Normalize();
            forwardVec.Normalize();

            // The rows are forward, u and l, with u rebuilt from l and f so that it is
            // perpendicular to forward even when upVec is not. Example: forward (1, 0, 0) and up
            // (0, 1, 0) give l = (0, 0, 1) and u = (0, 1, 0), the identity rotation, so local X
            // maps to forward.
            Vector3 f = forwardVec;
            Vector3 l = Vector3.Cross(-upVec, f);
            Vector3 u = Vector3.Cross(l, f);
            
            matrix = new Matrix(
                f.X, f.Y, f.Z, 0,
                u.X, u.Y, u.Z, 0,
                l.X, l.Y, l.Z, 0,
                originPoint.X, originPoint.Y, originPoint.Z, 1);
        }

        public void CalcBounds()
        {
            // Starts from the first dynamic's box, so the array must hold at least one entry; each
            // dynamic's own bounds must already be current, as Reset ensures.
            this.boundMin = this.collisionDynamics[0].BoundMin;
            this.boundMax = this.collisionDynamics[0].BoundMax;

            Vector3 tempMin;
            Vector3 tempMax;

            for (int i = 1; i < this.collisionDynamics.Length; i++)
            {
                CollisionDynamic dyn = this.collisionDynamics[i];
                tempMin = dyn.BoundMin;
                tempMax = dyn.BoundMax;

                if (tempMin.X < this.boundMin.X)
                {
                    this.boundMin.X = tempMin.X;
                }
                if (tempMin.Y < this.boundMin.Y)
                {
                    this.boundMin.Y = tempMin.Y;
                }
                if (tempMin.Z < this.boundMin.Z)
                {
                    this.boundMin.Z = tempMin.Z;
                }
                if (tempMax.X > this.boundMax.X)
                {
                    this.boundMax.X = tempMax.X;
                }
                if (tempMax.Y > this.boundMax.Y)
                {
                    this.boundMax.Y = tempMax.Y;
                }
                if (tempMax.Z > this.boundMax.Z)
                {
                    this.boundMax.Z = tempMax.Z;
                }
            }
        }

        public bool CheckPickupBounds(Vector3 pos, float radius)
        {
            // Tests pos against the box grown by radius on every side; true only means the point
            // is near, not that the sphere touches any shape.
            if (pos.X < this.boundMin.X - radius || pos.X > this.boundMax.X + radius ||
                pos.Z < this.boundMin.Z - radius || pos.Z > this.boundMax.Z + radius ||
                pos.Y < this.boundMin.Y - radius || pos.Y > this.boundMax.Y + radius)
            {
                return false;
            }
            
            return true;
        }
        
        public bool CollidePickupSphere(Vector3 pos, float radius)
        {
            int i;
            int j;
            
            j = this.collisionDynamics.Length;
            for (i = 0; i < j; i++)
            {
                // The box test screens each dynamic before its exact sphere test. The first hit
                // returns true, and an empty array returns false.
                if (this.collisionDynamics[i].CheckPickupBounds(pos, radius))
                {
                    if (this.collisionDynamics[i].CollidePickupSphere(pos, radius))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public virtual float StartHeight()
        {
            return 0;
        }

        public virtual bool TouchingGround(int collisionMask)
        {
            // All four low bits must be set: a mask of 0x7 gives false, while 0xF or 0x1F gives
            // true.
            if ((collisionMask & 0xF) != 0xF)
            {
                return false;
            }
            return true;
        }

        public virtual bool TouchingGroundLeftSki(int collisionMask)
        {
            // True when bit 0 or bit 2 is set, for example for a mask of 0x4.
            if ((collisionMask & 0x5) == 0)
            {
                return false;
            }
            return true;
        }

        public virtual bool TouchingGroundRightSki(int collisionMask)
        {
            // True when bit 1 or bit 3 is set, for example for a mask of 0x8.
            if ((collisionMask & 0xA) == 0)
            {
                return false;
            }
            return true;
        }

        public virtual bool TouchingGroundRearSki(int collisionMask)
        {
            // The base object reports no rear ski contact for any mask.
            return false;
        }

        public void DebugDraw()
        {
        }
    }
}
