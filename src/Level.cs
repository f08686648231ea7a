/*
 * Holds one playable level: an array of static room meshes with collision data and an optional
 * array of pickups, and runs the game's per-frame queries against them. Derived levels supply
 * their content by overriding CreateRoomObjects and CreatePickups, which the constructor and Reset
 * call; Reset rebuilds the pickups and then recomputes which ordered hoop and which ordered target
 * is next. Each frame Update refreshes those flags, updates every pickup against the player's
 * physics object and steers the HUD arrow. Collide, CollideBladeSphere and the two camera ray
 * queries test room collision with a box check before the exact test. Draw, DrawShadow and the
 * pickup draw methods set and restore shared graphics device state around their meshes, and
 * CalcLevelScore turns a finish time into points.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace SelteRa
{
    /// <summary>
    /// Level
    /// </summary>
    public class Level
    {
        /// <summary>
        /// Points ScoreBonus returns when any bonus pickup has been collected; the amount is the
        /// same no matter how many bonus pickups were taken.
        /// </summary>
        public const int BonusPointsScore = 2000;

        #region MemberVariables and Properties

        /// <summary>
        /// Static meshes that make up the level, filled by a CreateRoomObjects override. The
        /// collision, camera and draw methods index it without a null check, so it has to be
        /// assigned before any of them run; null entries inside it are skipped.
        /// </summary>
        private RoomObject[] roomObjects;
        public RoomObject[] RoomObjects
        {
            set { roomObjects = value; }
            get { return roomObjects; }
        }

        /// <summary>
        /// Pickups for the current run; null when Reset runs in a game type other than Normal, or
        /// when CreatePickups assigns none. Every pickup method checks for null first and then
        /// behaves as if the level had no pickups. Array order is the order in which ordered hoops
        /// and targets must be collected.
        /// </summary>
        private Pickup[] pickups;
        public Pickup[] Pickups
        {
            set { pickups = value; }
            get { return pickups; }
        }

        private bool mirrorEffect;
        public bool MirrorEffect
        {
            get { return mirrorEffect; }
            set { mirrorEffect = value; }
        }

        #endregion
        #region Public functions

        /// <summary>
        /// Calls the virtual CreateRoomObjects, and CreatePickups through Reset, from the base
        /// constructor. A derived override therefore runs before the derived class's own
        /// constructor body and cannot rely on fields that body sets. RoomObject construction reads
        /// loaded meshes, so meshes must be loaded before a level is created.
        /// </summary>
        public Level()
        {
            drawPoints[0] = Vector3.Zero;
            drawPoints[1] = Vector3.Zero;
            drawPoints[2] = Vector3.Zero;
            drawPoints[3] = Vector3.Zero;

            CreateRoomObjects();
            Reset(); // Sets pickup flags
        }

        /// <summary>
        /// GetLightPos
        /// </summary>
        public virtual Vector3 GetLightPos()
        {
            // Fixed default for levels that do not override this method.
            return new Vector3(0.2f, -0.35f, -0.1f);
        }

        /// <summary>
        /// GetShadowPos
        /// </summary>
        public virtual Vector3 GetShadowPos()
        {
            // Zero is the default shadow position for levels that do not override this method.
            return Vector3.Zero;
        }

        /// <summary>
        /// GetPlayerStart
        /// </summary>
        public virtual void GetPlayerStart(int challengeIndex, out Vector3 pos, out float angle, out bool inAir)
        {
            // Default standard challenge
            pos = Vector3.Zero;
            // The default ignores challengeIndex: every challenge starts at the origin, at angle
            // zero and on the ground. Derived levels override this method to give per-challenge
            // starts.
            angle = 0.0f;
            inAir = false;
        }

        /// <summary>
        /// CreateRoomObjects
        /// </summary>
        public virtual void CreateRoomObjects()
        {
        }

        /// <summary>
        /// CreatePickups
        /// </summary>
        public virtual void CreatePickups()
        {
        }

        /// <summary>
        /// Reset
        /// </summary>
        public void Reset()
        {
            // Create pickups for challenges only
            if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Normal)
                CreatePickups();
            else
                pickups = null; // Set as if no pickups

            // Set flags AFTER creating pickups
            SetPickupFlags();
        }

        /// <summary>
        /// GetPickupCircle
        /// </summary>
        public Vector3 GetPickupCircle(Helper.Axes axis, Vector3 centre, float radius, float angle)
        {
            // The axis names the normal of the circle's plane, and the angle is in radians.
            // Example with centre at the origin, radius 2 and angle pi/2: axis X gives about (0,
            // 0, 2), axis Y gives about (0, 0, 2), and any other axis gives about (0, 2, 0).
            switch (axis)
            {
                // Any axis other than X or Y, including Z, lands here and draws the circle in the
                // XY plane at constant Z.
                default:
                    {
                        return new Vector3(
                            centre.X + (float)Math.Cos(angle) * radius,
                            centre.Y + (float)Math.Sin(angle) * radius,
                            centre.Z
                            );
                    }
                case Helper.Axes.X:
                    {
                        return new Vector3(
                            centre.X,
                            centre.Y + (float)Math.Cos(angle) * radius,
                            centre.Z + (float)Math.Sin(angle) * radius
                            );
                    }
                case Helper.Axes.Y:
                    {
                        return new Vector3(
                            centre.X + (float)Math.Cos(angle) * radius,
                            centre.Y,
                            centre.Z + (float)Math.Sin(angle) * radius
                            );
                    }
            }
        }

        /// <summary>
        /// SetPickupFlags
        /// </summary>
        private void SetPickupFlags()
        {
            // Null pickups leave nothing to flag.
            if (pickups != null)
            {
                // Each boolean stays true until the first uncollected pickup of its ordered type
                // is found. After the loop, at most one HoopOrder pickup and at most one
                // TargetOrder pickup carry Next.
                bool hoopBoolean = true;
                bool targetBoolean = true;
                for (int i = 0; i < pickups.Length; i++)
                {
                    // Next is cleared on every pickup first, including collected and unordered
                    // ones, so a pickup marked on an earlier call loses the flag once it is
                    // collected. Example: HoopOrder pickups at indices 2, 5 and 7, with index 2
                    // collected, leave only index 5 marked Next.
                    pickups[i].FlagMask &= ~Pickup.FlagMasks.Next;

                    if (!(pickups[i].PickedUp()))
                    {
                        if (pickups[i].Type == Pickup.Types.HoopOrder)
                        {
                            if (hoopBoolean)
                            {
                                hoopBoolean = false;
                                pickups[i].FlagMask |= Pickup.FlagMasks.Next;
                            }
                        }
                        else if (pickups[i].Type == Pickup.Types.TargetOrder)
                        {
                            if (targetBoolean)
                            {
                                targetBoolean = false;
                                pickups[i].FlagMask |= Pickup.FlagMasks.Next;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// CalcCrosshair
        /// </summary>
        public bool CalcCrosshair(float crosshairDist, out Vector3 pos, out float dist)
        {
            // The large starting distance means no hit yet; any target hit farther away than this
            // is ignored.
            float bullseyeDist = 100000.0f;
            bool bullseyeBoolean = false;

            pos = Vector3.Zero;
            dist = -1.0f; // Indicator of no target crosshair

            // With no pickups the method returns false, with pos at zero and dist at -1, and no
            // crosshair position is computed.
            if (pickups != null)
            {
                // Calc player's origin and direction
                Vector3 playerPos = new Vector3(
                    Program.Game.Player.Matrix.M41,
                    Program.Game.Player.Matrix.M42,
                    Program.Game.Player.Matrix.M43);

                // The player's local +X axis, turned into world space by the rotation of the
                // player matrix, is the aiming direction. TransformNormal ignores the matrix's
                // translation row.
                Vector3 dir = new Vector3(1.0f, 0.0f, 0.0f);
                dir = Vector3.TransformNormal(dir, Program.Game.Player.Matrix);

                // Iterate to find nearest possible target
                for (int i = 0, count = pickups.Length; i < count; i++)
                {
                    // Only uncollected pickups of the three target types are candidates. The cast
                    // below requires those pickups to be PickupTarget instances.
                    if (!(pickups[i].PickedUp()))
                    {
                        if ((pickups[i].Type == Pickup.Types.Target) ||
                            (pickups[i].Type == Pickup.Types.TargetOrder) ||
                            (pickups[i].Type == Pickup.Types.TargetMoving))
                        {
                            PickupTarget target = (PickupTarget)pickups[i];
                            float d = target.RayDistTo(playerPos, dir);
                            // Distances of zero or less are skipped; the smallest positive
                            // distance wins.
                            if ((d > 0.0f) && (d < bullseyeDist))
                            {
                                bullseyeDist = d;
                                bullseyeBoolean = true;
                            }
                        }
                    }
                }

                // Calc position on ray that would touch
                if (bullseyeBoolean)
                {
                    // The crosshair sits at the hit point along the ray. Example: a player at
                    // (0,0,0) aiming along +X with a hit at 12 gives pos (12,0,0) and dist 12, and
                    // the method returns true.
                    pos = playerPos + dir * bullseyeDist;
                    dist = bullseyeDist; // Parameter return indication
                }
                else
                {
                    // Without a hit the crosshair is placed crosshairDist ahead and dist reports
                    // that distance, but the method still returns false.
                    pos = playerPos + dir * crosshairDist;
                    dist = crosshairDist; // Parameter return indication
                }
            }
            return bullseyeBoolean;
        }

        /// <summary>
        /// NoPickupsLeft
        /// </summary>
        public bool NoPickupsLeft()
        {
            // Null pickups count as none left.
            if (pickups != null)
            {
                for (int i = 0; i < pickups.Length; i++)
                    if (!(pickups[i].PickedUp()))
                    {
                        // Uncollected landing pads and bonus pickups do not block completion, but
                        // any other uncollected pickup does. The method returns true only when
                        // nothing but those two types remains uncollected.
                        if ((pickups[i].Type != Pickup.Types.LandingPad) && (pickups[i].Type != Pickup.Types.Bonus))
                            return false;
                    }
            }
            return true;
        }

        /// <summary>
        /// CountPickupsRemaining
        /// </summary>
        public int CountPickupsRemaining(Pickup.Types type)
        {
            // Example: one uncollected Hoop and two uncollected HoopOrder give 3 when asking for
            // Hoop and 2 when asking for HoopOrder. Collected pickups never count, and null
            // pickups give 0.
            int result = 0;
            if (pickups != null)
            {
                for (int i = 0; i < pickups.Length; i++)
                    if (!(pickups[i].PickedUp()))
                    {
                        // Hoop and Target act as group queries. Passing HoopOrder, TargetOrder or
                        // TargetMoving matches only that exact type, through the last branch.
                        if (type == Pickup.Types.Hoop)
                        {
                            // Hoop combines normal and ordered hoops
                            if ((pickups[i].Type == Pickup.Types.Hoop) || (pickups[i].Type == Pickup.Types.HoopOrder))
                                result++;
                        }
                        else if (type == Pickup.Types.Target)
                        {
                            // Target combined normal and ordered targets
                            if ((pickups[i].Type == Pickup.Types.Target) || (pickups[i].Type == Pickup.Types.TargetOrder) || (pickups[i].Type == Pickup.Types.TargetMoving))
                                result++;
                        }
                        else if (pickups[i].Type == type)
                        {
                            result++;
                        }
                    }
            }
            return result;
        }

        /// <summary>
        /// ScoreBonus
        /// </summary>
        public int ScoreBonus()
        {
            // Check for collected bonus
            if (pickups != null)
            {
                // Reads the PickedUp flag bit directly and returns on the first collected bonus it
                // finds, so several collected bonuses still score BonusPointsScore only once.
                for (int i = 0; i < pickups.Length; i++)
                    if (((pickups[i].FlagMask & Pickup.FlagMasks.PickedUp) != 0) &&
                        (pickups[i].Type == Pickup.Types.Bonus))
                        return BonusPointsScore;
            }
            return 0;
        }

        /// <summary>
        /// Collide
        /// Return: True: Has collided
        /// </summary>
        public bool Collide(CollisionDynamic collisionDynamic, Matrix matrix, out Vector3 overallOffset)
        {
            // Returns true if any static was hit. overallOffset is the sum of every push applied
            // and stays zero when nothing hit. collisionDynamic is moved and its bounds recomputed
            // as a side effect. matrix is a struct copy, so the caller sees the push only through
            // overallOffset and collisionDynamic.
            RoomObject room;
            CollisionStatic staticObj;
            bool result = false;
            overallOffset = Vector3.Zero;

            // Iterate all room objects to find quick AABox hits
            for (int o = 0; o < roomObjects.Length; o++)
            {
                room = roomObjects[o];
                // Rooms flagged NoCollision, or without a collision mesh, are skipped.
                if ((room != null) && ((room.FlagMask & FlagMasks.NoCollision) == 0) && (room.CollisionStatics != null))
                {
                    // Check overall AABox
                    if ((!(collisionDynamic.BoundMax.X < room.BoundMin.X)) &&
                       (!(collisionDynamic.BoundMin.X > room.BoundMax.X)) &&
                       (!(collisionDynamic.BoundMax.Z < room.BoundMin.Z)) &&
                       (!(collisionDynamic.BoundMin.Z > room.BoundMax.Z)) &&
                       (!(collisionDynamic.BoundMax.Y < room.BoundMin.Y)) &&
                       (!(collisionDynamic.BoundMin.Y > room.BoundMax.Y)) )
                    {
                        for (int s = 0; s < room.CollisionStatics.Length; s++)
                        {
                            staticObj = room.CollisionStatics[s];
                            if ((!(collisionDynamic.BoundMax.X < staticObj.BoundMin.X)) &&
                               (!(collisionDynamic.BoundMin.X > staticObj.BoundMax.X)) &&
                               (!(collisionDynamic.BoundMax.Z < staticObj.BoundMin.Z)) &&
                               (!(collisionDynamic.BoundMin.Z > staticObj.BoundMax.Z)) &&
                               (!(collisionDynamic.BoundMax.Y < staticObj.BoundMin.Y)) &&
                               (!(collisionDynamic.BoundMin.Y > staticObj.BoundMax.Y)) )
                            {

                                // Collision
                                bool collisionResult = Program.Game.Collision.Collide(staticObj, collisionDynamic);
                                // The exact test leaves its result on the shared
                                // Program.Game.Collision object. CollisionNormal and CollisionDist
                                // are therefore read straight after the call, before any other
                                // test can overwrite them.
                                if (collisionResult)
                                {
                                    result = true;

                                    // Offset object by collision
                                    Vector3 offset = Program.Game.Collision.CollisionNormal * Program.Game.Collision.CollisionDist;
                                    // Example: two hits pushing (0, 0.5, 0) and then (0.2, 0, 0)
                                    // give an overallOffset of (0.2, 0.5, 0).
                                    overallOffset += offset;

                                    // Offset player by collision
                                    matrix.M41 += offset.X;
                                    matrix.M42 += offset.Y;
                                    matrix.M43 += offset.Z;
                                    // The push is applied to the dynamic object before the next
                                    // static is tested. Later tests, including the box checks for
                                    // later rooms, use the corrected position rather than the
                                    // original one.
                                    collisionDynamic.ApplyMatrix(matrix);

                                    // Recalc bounds
                                    collisionDynamic.CalcBounds();
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// CollideBladeSphere
        /// </summary>
        public bool CollideBladeSphere(Vector3 pos, float radius)
        {
            RoomObject room;

            // Iterate all room objects to find quick AABox hits
            for (int o = 0, c = roomObjects.Length; o < c; o++)
            {
                room = roomObjects[o];
                if ((room != null) && ((room.FlagMask & FlagMasks.NoCollision) == 0) && (room.CollisionStatics != null))
                {
                    // Check overall AABox
                    if ((!(pos.X < room.BoundMin.X - radius)) &&
                       (!(pos.X > room.BoundMax.X + radius)) &&
                       (!(pos.Z < room.BoundMin.Z - radius)) &&
                       (!(pos.Z > room.BoundMax.Z + radius)) &&
                       (!(pos.Y < room.BoundMin.Y - radius)) &&
                       (!(pos.Y > room.BoundMax.Y + radius)))

                    {
                        // Check overall AABox
                        for (int s = 0, count = room.CollisionStatics.Length; s < count; s++)
                        {
                            // Returns on the first static hit found, not the nearest one, so the
                            // result is only a yes or a no.
                            if (room.CollisionStatics[s].CheckBladeBounds(pos, radius) && 
                                room.CollisionStatics[s].CollideBladeSphere(pos, radius))
                                return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// CollideCameraVerticalRay
        /// </summary>
        public bool CollideCameraVerticalRay(Vector3 pos, out float smallestDist)
        {
            RoomObject room;
            bool result = false;
            // smallestDist stays at 100000 when nothing is hit, and is meaningful only when the
            // method returns true.
            smallestDist = 100000.0f;

            // Uses each room's camera collision meshes, not the ones used for player collision.
            for (int i = 0, rCount = roomObjects.Length; i < rCount; i++)
            {
                room = roomObjects[i];
                if ((room != null) && ((room.FlagMask & FlagMasks.NoCollision) == 0) && (room.CollisionStaticCameras != null))
                {
                    for (int j = 0, cCount = room.CollisionStaticCameras.Length; j < cCount; j++)
                    {
                        CollisionStaticCamera collisionStatic = room.CollisionStaticCameras[j];
                        // Only the XZ footprint is tested, because the ray runs straight up along
                        // +Y; the Y extent is left to RayDistTo.
                        if ((!(pos.X < collisionStatic.BoundMin.X)) && (!(pos.X > collisionStatic.BoundMax.X)) &&
                            (!(pos.Z < collisionStatic.BoundMin.Z)) && (!(pos.Z > collisionStatic.BoundMax.Z)))

                        {
                            float dist;
                            // Across every room, the smallest hit distance is kept.
                            if (room.CollisionStaticCameras[j].RayDistTo(pos, new Vector3(0.0f, 1.0f, 0.0f), out dist))
                            {
                                if (dist < smallestDist)
                                {
                                    smallestDist = dist;
                                    result = true;
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// CollideCameraRay
        /// </summary>
        public bool CollideCameraRay(Vector3 pos, Vector3 dirNormal, out float smallestDist)
        {
            RoomObject room;
            bool result = false;
            smallestDist = 100000.0f;

            for (int i = 0, rCount = roomObjects.Length; i < rCount; i++)
            {
                room = roomObjects[i];
                if ((room != null) && ((room.FlagMask & FlagMasks.NoCollision) == 0) && (room.CollisionStaticCameras != null))
                {
                    for (int j = 0, cCount = room.CollisionStaticCameras.Length; j < cCount; j++)
                    {
                        CollisionStaticCamera collisionStatic = room.CollisionStaticCameras[j];

                        float dist;
                        // The cheap ray-box test gates the exact test. Its distance output is
                        // overwritten by RayDistTo, so only the exact distance is compared.
                        if (Helper.RayDistToAABox(pos, dirNormal, collisionStatic.BoundMin, collisionStatic.BoundMax, out dist))
                            if (room.CollisionStaticCameras[j].RayDistTo(pos, dirNormal, out dist))
                            {
                                if (dist < smallestDist)
                                {
                                    smallestDist = dist;
                                    result = true;
                                }
                            }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Update
        /// </summary>
        public void Update(VerletObject verletObject)
        {
            // The player position comes from the translation row of the player matrix.
            Vector3 playerPos = new Vector3(
                    Program.Game.Player.Matrix.M41,
                    Program.Game.Player.Matrix.M42,
                    Program.Game.Player.Matrix.M43);

            // Camera yaw is added below so the arrow angle is measured relative to the camera.
            float playerAngle = Program.Game.Camera.YAngle();
            // Ensures only one pickup drives the arrow each frame.
            bool doneArrowBoolean = false;

            // Update flags from game state
            SetPickupFlags();

            // Set defaults for communication with arrow on HUD
            Program.Game.Communicate.ArrowEnabled = false;

            // Iterate level pickups
            if (verletObject != null)
            {
                // Reached only with a verletObject. Without one, or with null pickups, the arrow
                // stays disabled for this frame, while the flags above are still refreshed.
                if (pickups != null)
                {
                    // The landing flag is cleared once before the pads are updated, so a pad
                    // updated later cannot clear a landing found by an earlier one.
                    Program.Game.Player.SetLandingPad(false, 0.0f);

                    // Every pickup is updated against verletObject, collected or not. The arrow
                    // follows the first uncollected pickup in array order, not the nearest one.
                    for (int i = 0; i < pickups.Length; i++)
                    {
                        pickups[i].Update(verletObject);

                        // Calc and ship off co-ordinates for arrow to point in direction of nearest target
                        if (!doneArrowBoolean && ((pickups[i].FlagMask & Pickup.FlagMasks.PickedUp) == 0))
                        {
                            Vector3 diff = pickups[i].Pos - playerPos;
                            float lenSq = diff.LengthSquared();
                            // When the pickup is almost exactly at the player, the angles keep
                            // their previous values instead of being recomputed from a near-zero
                            // vector. The arrow is still enabled.
                            if (lenSq > 0.001f)
                            {
                                // Calc co-ordinates to point in direction of nearest pickup
                                Program.Game.Communicate.ArrowAngle = (float)Math.Atan2(diff.Z, -diff.X) + playerAngle - MathHelper.PiOver2;
                                // The height difference is clamped to plus or minus 1.4 against a
                                // fixed horizontal distance of 2, so the tilt stays within about
                                // plus or minus 0.61 radians. Example: diff.Y of 0 gives atan2(2,
                                // 0) - pi/2 = 0; diff.Y of 1.4 or more gives atan2(2, -1.4) -
                                // pi/2, about 0.61.
                                Program.Game.Communicate.ArrowUpDownAngle = (float)Math.Atan2(
                                    2.0, // Distance
                                    -Helper.Limit(diff.Y, -1.4f, 1.4f)
                                    ) - MathHelper.PiOver2;
                                // Move arrow instantly *IF* has moved too far "ForceArrowTimeout"
                                if (Program.Game.Communicate.ArrowSnapToDirection)
                                {
                                    // ArrowAngle and ArrowUpDownAngle are targets, while the Curr
                                    // values are what the HUD shows. The Curr values are copied
                                    // here only when ArrowSnapToDirection is set; otherwise this
                                    // method leaves them unchanged.
                                    Program.Game.Communicate.CurrArrowAngle = Program.Game.Communicate.ArrowAngle;
                                    Program.Game.Communicate.CurrArrowUpDownAngle = Program.Game.Communicate.ArrowUpDownAngle;
                                }
                            }
                            doneArrowBoolean = true;
                            Program.Game.Communicate.ArrowEnabled = true;

                            // Hide landing pad arrow when close to it
                            if (pickups[i].Type == Pickup.Types.LandingPad)
                            {
                                // The cast requires LandingPad pickups to be PickupLandingPad
                                // instances. When PlayerInRange returns true for the wide 99999
                                // range, the arrow is hidden for this frame, and its output s is
                                // not used.
                                PickupLandingPad pad = (PickupLandingPad)pickups[i];
                                float s;
                                if (pad.PlayerInRange(99999.0f, out s))
                                    Program.Game.Communicate.ArrowEnabled = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draw
        /// </summary>
        public void Draw()
        {
            RoomObject room;
            // roomObjects is read without a null check, so it must be set before drawing.
            int count = roomObjects.Length;

            // Outline pass : cull counter-clockwise faces, default depth-stencil does not allow object's outline to go over other levels
            Program.Game.GraphicsDevice.RasterizerState = Program.Game.RasterizerStateCullModeCounterClockwise;

            // Every visible room gets its outline drawn in this first pass, before any filled mesh
            // is drawn. Hide skips a room in both passes.
            for (int i = 0; i < count; i++)
            {
                room = roomObjects[i];
                if ((room != null) && ((room.FlagMask & FlagMasks.Hide) == 0))
                {
                    Program.Game.DrawMeshOutline(room.Asset, room.Matrix);
                }
            }

            // Reset rasterizer state
            Program.Game.GraphicsDevice.RasterizerState = Program.Game.RasterizerStateDefault;

            // Draw pass : cull clockwise faces
            for (int i = 0; i < count; i++)
            {
                room = roomObjects[i];
                if ((room != null) && ((room.FlagMask & FlagMasks.Hide) == 0))
                {
                    // Each flag below changes shared device state only for this room and is undone
                    // after its draw. The next room therefore starts from the default
                    // depth-stencil and blend states.
                    if ((room.FlagMask & FlagMasks.Sky) != 0)
                        Program.Game.GraphicsDevice.DepthStencilState = Program.Game.DepthStencilStateStencilSky;

                    // Mask rooms are skipped unless MirrorDrawMesh is set. When drawn, they fill
                    // the stencil with colour writes switched off.
                    if ((room.FlagMask & FlagMasks.Mask) != 0)
                    {
                        // Only draw the mask when drawing the mirror mesh
                        if (!Program.Game.MirrorDrawMesh)
                            continue;
                        else
                        {
                            Program.Game.GraphicsDevice.BlendState = Program.Game.BlendStateColorWriteChannelsNone; // Write stencil mask but not colour
                        }
                    }

                    // Mirror rooms blend over what lies behind them, drawn in white at alpha 0.4.
                    // This check follows the Mask check, so a room with both flags draws with the
                    // transparent blend state.
                    if ((room.FlagMask & FlagMasks.Mirror) != 0)
                    {
                        Program.Game.GraphicsDevice.BlendState = Program.Game.BlendStateTransparent;
                        Program.Game.ShaderEffects.ParamColour.SetValue(new Vector4(1.0f, 1.0f, 1.0f, 0.4f));
                        
                    }

                    // Flag to apply custom colours
                    if ((room.FlagMask & FlagMasks.Colours) != 0)
                    {
                        // Colours rooms pass their four colour values to the shader and use the
                        // colour cel-shade draw; all other rooms use the colours built into the
                        // mesh.
                        Program.Game.ShaderEffects.ParamColour0.SetValue(room.Colour0);
                        Program.Game.ShaderEffects.ParamColour1.SetValue(room.Colour1);
                        Program.Game.ShaderEffects.ParamColour2.SetValue(room.Colour2);
                        Program.Game.ShaderEffects.ParamColour3.SetValue(room.Colour3);
                        Program.Game.DrawMeshCelShadeColour(room.Asset, room.Matrix);
                    }
                    else
                    {
                        Program.Game.DrawMeshCelShade(room.Asset, room.Matrix);
                    }

                    // If was sky, reset STOP testing stencil
                    if ((room.FlagMask & FlagMasks.Sky) != 0)
                        Program.Game.GraphicsDevice.DepthStencilState = Program.Game.DepthStencilStateStencilDefault;

                    // If was stencil or mirror, reset alpha disabling
                    if ((room.FlagMask & (FlagMasks.Mask | FlagMasks.Mirror)) != 0)
                        Program.Game.GraphicsDevice.BlendState = Program.Game.BlendStateDefault;

                }
            }
        }

        /// <summary>
        /// DrawShadow
        /// </summary>
        public void DrawShadow()
        {
            RoomObject room;
            int count = roomObjects.Length;

            // The default extrusion of 3; each shadow mesh drawn sets its own ShadowExtrudeDist.
            Program.Game.ShaderEffects.ParamShadowExtrudeDist.SetValue(3.0f);

            for (int i = 0; i < count; i++)
            {
                room = roomObjects[i];
                // Rooms flagged Hide or NoShadow are left out of the shadow pass.
                if ((room != null) && ((room.FlagMask & (FlagMasks.Hide | FlagMasks.NoShadow)) == 0))
                    Program.Game.DrawMeshShadowDynamicPos(room.Asset, room.Matrix);
            }

            // The extrude distance is set back to 3 after the loop, so later shadow draws start
            // from the same value.
            Program.Game.ShaderEffects.ParamShadowExtrudeDist.SetValue(3.0f);
        }

        /// <summary>
        /// DrawPickupsOutline
        /// </summary>
        public void DrawPickupsOutline(Pickup.DrawMasks drawMask)
        {
            if (pickups != null)
            {
                // Culling is reversed for the outline pass, as in Draw, and set back to the
                // default afterwards. drawMask is passed on to each pickup unchanged.
                Program.Game.GraphicsDevice.RasterizerState = Program.Game.RasterizerStateCullModeCounterClockwise;
                for (int i = 0, count = pickups.Length; i < count; i++)
                    pickups[i].DrawOutline(drawMask);
                Program.Game.GraphicsDevice.RasterizerState = Program.Game.RasterizerStateDefault;
            }
        }

        /// <summary>
        /// DrawPickupsCollectedOutline
        /// </summary>
        public void DrawPickupsCollectedOutline()
        {
            if (pickups != null)
            {
                // Only pickups still fading after being collected get the collected outline.
                for (int i = 0, count = pickups.Length; i < count; i++)
                    if (pickups[i].CollectedFading)
                        pickups[i].DrawCollectedOutline();
            }
        }

        /// <summary>
        /// DrawPickups
        /// </summary>
        public void DrawPickups(Pickup.DrawMasks drawMask)
        {
            if (pickups != null)
            {
                // Every pickup's Draw is called, collected or not, with drawMask passed through
                // unchanged.
                for (int i = 0, count = pickups.Length; i < count; i++)
                    pickups[i].Draw(drawMask);
            }
        }

        /// <summary>
        /// DrawPickupsShadow
        /// </summary>
        public void DrawPickupsShadow()
        {
            if (pickups != null)
            {
                // Every pickup is asked to draw its shadow, with no device state change here.
                for (int i = 0, count = pickups.Length; i < count; i++)
                    pickups[i].DrawShadow();
            }
        }

        /// <summary>
        /// DebugCollectAllPickups
        /// </summary>
        public void DebugCollectAllPickups()
        {
        }

        /// <summary>
        /// DebugDrawCollision
        /// </summary>
        public void DebugDrawCollision()
        {

        }

        /// <summary>
        /// DebugDrawPickups
        /// </summary>
        public void DebugDrawPickups()
        {
        }

        /// <summary>
        /// CalcLevelScore
        /// </summary>
        public static int CalcLevelScore(float playedTime, Challenge challenge, int scoreGold)
        {
            // Each unit of time beyond the gold time costs ScoreLoss points. A time under gold
            // makes extraTime negative and raises the score above scoreGold.
            float extraTime = playedTime - challenge.TimeGold;
            // The cast truncates toward zero. Example: playedTime 65, TimeGold 60, ScoreLoss 12.5
            // and scoreGold 1000 give a loss of (int)62.5 = 62, so 938, which rounds to 930 below.
            int result = scoreGold - (int)(challenge.ScoreLoss * extraTime); // Lose points for time away from gold

            // Clamped before rounding, so a very slow time scores 0 rather than a negative number.
            if (result < 0)
                result = 0;

            // Integer division drops the last digit, which rounds a non-negative result down; for
            // example, 1062 becomes 1060.
            result = (result / 10) * 10; // Round to 10's

            return result;
        }

        /// <summary>
        /// DebugCalcLevelScores
        /// </summary>
        public static void DebugCalcLevelScores()
        {

        }

        #endregion

        /// <summary>
        /// One placed mesh of the level: position, rotation, world matrix, flags, optional custom
        /// colours, and collision objects built from the mesh's collision data with the room's
        /// matrix.
        /// </summary>
        public class RoomObject
        {
            #region MemberVariables and Properties

            public Vector3 Pos;
            public Vector3 Rot;
            public ResourceMeshes.Assets Asset; // Typically pre-build into render mesh list
            /// <summary>
            /// Combined bounds of all CollisionStatics, computed by CalcBounds. They stay at zero
            /// when the mesh has no collision data.
            /// </summary>
            public Vector3 BoundMin = Vector3.Zero;
            public Vector3 BoundMax = Vector3.Zero;
            public FlagMasks FlagMask;
            /// <summary>
            /// Null when the mesh has no collision data; the Level collision queries skip such
            /// rooms.
            /// </summary>
            public CollisionStatic[] CollisionStatics;
            public CollisionStaticCamera[] CollisionStaticCameras;
            /// <summary>
            /// World transform built in Set from Pos and Rot with unit scale. It is used for
            /// drawing and is passed to each collision object when that object is created.
            /// </summary>
            public Matrix Matrix;

            public Vector3 Colour0;
            public Vector3 Colour1;
            public Vector3 Colour2;
            public Vector3 Colour3;

            #endregion
            #region Public functions

            public RoomObject(Vector3 pos, Vector3 rot, ResourceMeshes.Assets asset, FlagMasks flagMask)
            {
                Set(pos, rot, asset, flagMask);
            }

            public RoomObject(Vector3 pos, Vector3 rot, ResourceMeshes.Assets asset)
            {
                // Rooms built without flags get None: visible, colliding and casting shadows.
                Set(pos, rot, asset, FlagMasks.None);
            }

            /// <summary>
            /// Set
            /// </summary>
            private void Set(Vector3 pos, Vector3 rot, ResourceMeshes.Assets asset, FlagMasks flagMask)
            {
                // Both constructors run through here. The collision arrays are set to null first,
                // so a mesh without collision or camera collision data leaves them null.
                Pos = pos;
                Rot = rot;
                Asset = asset;
                FlagMask = flagMask;

                CollisionStatics = null;
                CollisionStaticCameras = null;

                // Scale is fixed at one for the matrix and the collision objects.
                Helper.SetPosYawPitchRollScale(pos * 1.0f, rot, Vector3.One, out Matrix);

                // Will throw exception if NOT *ALREADY* loaded
                int i;
                // The asset enum value is used directly as the index into the loaded mesh table.
                ResourceMesh res = Program.Game.ResourceMeshes.Meshes[(int)asset];
                if (res.Collision != null)
                {
                    // One CollisionStatic is built per collision part of the mesh, each given the
                    // room's matrix.
                    CollisionStatics = new CollisionStatic[res.Collision.Length];
                    for (i = 0; i < res.Collision.Length; i++)
                        CollisionStatics[i] = new CollisionStatic(
                            res.Collision[i].Vertices, 
                            Vector3.One, 
                            res.Collision[i].Faces, 
                            res.Collision[i].Edges, 
                            Matrix);

                    // Needs at least one part, because CalcBounds reads element 0.
                    CalcBounds(); // Calc *OVERALL* bounds for range of CollisionStatics
                }
                if (res.CameraCollision != null)
                {
                    // Camera collision is built separately and gets no combined bounds; the camera
                    // ray queries test each part's own bounds.
                    CollisionStaticCameras = new CollisionStaticCamera[res.CameraCollision.Length];
                    for (i = 0; i < res.CameraCollision.Length; i++)
                        CollisionStaticCameras[i] = new CollisionStaticCamera(
                            res.CameraCollision[i].Vertices, 
                            res.CameraCollision[i].Faces, 
                            res.CameraCollision[i].Edges, 
                            Matrix);
                }

                // Colours default to zero until SetColours is called, and they only take effect on
                // rooms flagged Colours.
                Colour0 = Colour1 = Colour2 = Colour3 = Vector3.Zero; // Default *INCASE* NOT set
            }

            /// <summary>
            /// Only affects drawing when the room has the Colours flag.
            /// </summary>
            public void SetColours(Vector3 colour0, Vector3 colour1, Vector3 colour2, Vector3 colour3)
            {
                Colour0 = colour0;
                Colour1 = colour1;
                Colour2 = colour2;
                Colour3 = colour3;
            }

            #endregion
            #region Private functions

            /// <summary>
            /// CalcBounds
            /// </summary>
            private void CalcBounds()
            {
                int i;
                int count = CollisionStatics.Length;
                // Starts from the first part's box and widens it axis by axis with each further
                // part. Example: boxes (0,0,0)-(1,1,1) and (-2,0.5,0)-(0.5,3,1) combine to
                // (-2,0,0)-(1,3,1).
                BoundMin = CollisionStatics[0].BoundMin;
                BoundMax = CollisionStatics[0].BoundMax;
                for (i = 1; i < count; i++)
                {
                    Vector3 p = CollisionStatics[i].BoundMin;
                    if (p.X < BoundMin.X)
                        BoundMin.X = p.X;
                    if (p.Y < BoundMin.Y)
                        BoundMin.Y = p.Y;
                    if (p.Z < BoundMin.Z)
                        BoundMin.Z = p.Z;

                    Vector3 p2 = CollisionStatics[i].BoundMax;
                    if (p2.X > BoundMax.X)
                        BoundMax.X = p2.X;
                    if (p2.Y > BoundMax.Y)
                        BoundMax.Y = p2.Y;
                    if (p2.Z > BoundMax.Z)
                        BoundMax.Z = p2.Z;
                }
            }

            #endregion
        }

        /// <summary>
        /// Bit flags that can be combined on a room. Draw, DrawShadow and the collision queries
        /// each test only the bits they use.
        /// </summary>
        [Flags]
        public enum FlagMasks
        {
            None =          0,

            Transparent =   1 << 0,
            Colours =	    1 << 1, // Use Colour0..3 instead of drawing with pre-built colours
            Sky =		    1 << 2, // Draw as sky dome one
            Mask =		    1 << 3, // Mask mesh to display image
            Mirror =		1 << 4, // Smooth mesh to display mirror
            /// <summary>
            /// Removes the room from both draw passes and from the shadow pass; collision still
            /// applies unless NoCollision is also set.
            /// </summary>
            Hide =		    1 << 5,
            /// <summary>
            /// Turns off player, blade and camera collision for the room without hiding it.
            /// </summary>
            NoCollision =   1 << 6,
            NoShadow =	    1 << 7, // Don't draw a mesh to the shadow

            /// <summary>
            /// Default is the same value as None.
            /// </summary>
            Default = None
        }

        /// <summary>
        /// Four points, all set to zero by the constructor before the room objects are created.
        /// </summary>
        private Vector3[] drawPoints = new Vector3[4];
    }
}
