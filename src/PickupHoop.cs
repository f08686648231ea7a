/*
 * Hoop pickups collected by flying through them. PickupHoop spins its mesh each update and moves
 * the player's position into the hoop's own space. It counts a pass when the player crosses the
 * hoop's plane inside its radius between two frames, then marks itself collected. PickupHoopOrder
 * reuses this but only allows collision while its Next flag is set, and colours itself green or
 * red by that flag.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    //---------------------
    // Hoop
    //---------------------
    public class PickupHoop : Pickup
    {
        const float SpinSpeed = 10.0f;
        /// <summary>
        /// Collision radius of the opening for normal and small hoops, in world units.
        /// </summary>
        const float CollisionRadius = 0.135f;
        const float CollisionRadiusSmall = 0.08100001f;

        /// <summary>
        /// How far either side of the hoop plane counts as being in it; the epsilon lets the two
        /// sides overlap around the plane.
        /// </summary>
        const float Depth = 0.05f;
        const float DepthEpsilon = 0.0001f;

        Vector3 Green = new Vector3(0.0f, 1.0f, 0.0f);

        float radius;
        bool small;
        Matrix matrixRot;
        Matrix matrixInverse;
        float angleSpin;

        bool singleSided;
        bool hitLastFrameSide1;
        bool hitLastFrameSide2;

        public bool SingleSided { get { return singleSided; } set { singleSided = value; } }
        public bool Small { get { return small; } set { small = value; } }

        public PickupHoop()
        {
        }

        public PickupHoop(Vector3 pos, Vector3 rotation, bool small)
        {
            Type = Pickup.Types.Hoop;
            Set(pos, rotation, small);
        }

        /// <summary>
        /// Places and orients the hoop. The inverse covers only orientation and position, not spin.
        /// Spin turns about the local X axis, which changes neither the X depth nor the distance
        /// from that axis that the collision test uses.
        /// </summary>
        public void Set(Vector3 pos, Vector3 rotation, bool small)
        {
            Pos = pos;
            MatrixPos = Matrix.CreateTranslation(pos);

            Asset = small == true ? ResourceMeshes.Assets.HoopSmall : ResourceMeshes.Assets.Hoop;

            radius = small == true ? CollisionRadiusSmall : CollisionRadius;

            Small = small;

            Helper.SetYawPitchRoll(rotation, out matrixRot);

            matrixInverse = Matrix.Invert(matrixRot * MatrixPos);

            // Random start angle, from degrees converted to radians (0.017453292 is pi/180).
            angleSpin = 360.0f * Helper.RandFloat() * 0.017453292f;
        }

        public override void Update(VerletObject verletObject)
        {
            bool hitHoop = false;

            angleSpin = Helper.ModPI(angleSpin + SpinSpeed * 0.017453292f * Game.updateTimeScale);

            // Spin about local X first, then the hoop's orientation, then its position.
            Matrix = Matrix.CreateRotationX(angleSpin) * matrixRot * MatrixPos;

            // Collision is skipped once collected or while Collide is clear; CheckPickupBounds is
            // a coarser test run before the exact one.
            if (PickedUp() == false && (FlagMask & Pickup.FlagMasks.Collide) != 0)
            {
                if (verletObject.CheckPickupBounds(Pos, radius) == true)
                {
                    bool hit1 = false;
                    bool hit2 = false;

                    Vector3 playerPos = new Vector3(Program.Game.Player.Matrix.M41, Program.Game.Player.Matrix.M42, Program.Game.Player.Matrix.M43);

                    Vector3.Transform(ref playerPos, ref matrixInverse, out playerPos);

                    // Distance from the hoop's axis, measured in the hoop plane.
                    float distSq = new Vector2(playerPos.Z, playerPos.Y).LengthSquared();

                    if(distSq < radius * radius)
                    {
                        // Side 1 is just in front of the plane and side 2 just behind; both are
                        // true within 0.0001 of it. A pass needs side 1 now after side 2 last
                        // frame. Example: X -0.03 (side 2), then 0.02 (side 1) collects it.
                        // Resting on the plane keeps both flags true and so also counts.
                        if (playerPos.X >= -DepthEpsilon && playerPos.X < Depth)
                            hit1 = true;

                        if (playerPos.X < DepthEpsilon && playerPos.X > -Depth)
                            hit2 = true;

                        if (hit1 == true && hitLastFrameSide2 == true)
                            hitHoop = true;

                        // A single-sided hoop only counts crossings from side 2 into side 1.
                        if (singleSided == false)
                        {
                            if (hit2 == true && hitLastFrameSide1 == true)
                                hitHoop = true;
                        }
                    }
                    else
                    {
                        // Outside the opening both sides are cleared, so flying around the rim
                        // never counts.
                        hit2 = hit1 = false;
                    }

                    // These are only updated while the coarse bounds test passes, so they keep
                    // their old values while the player is far away.
                    hitLastFrameSide1 = hit1;
                    hitLastFrameSide2 = hit2;

                    if (hitHoop == true)
                    {
                        SetAsPickedUp();
                    }
                }
            }

            base.Update(verletObject);
        }

        public override void Draw(DrawMasks drawMask)
        {
            // Sets the shader colour parameter to green before the shared mesh draw reads it.
            Program.Game.ShaderEffects.ParamColour0.SetValue(Green);

            base.Draw(drawMask);
        }

        public override void DebugDraw()
        {
        }
    }

    //---------------------
    // Hoop - Order
    //---------------------
    public class PickupHoopOrder : PickupHoop
    {
        Vector3 Green = new Vector3(0.0f, 1.0f, 0.0f);
        Vector3 Red = new Vector3(1.0f, 0.0f, 0.0f);

        /// <summary>
        /// Starts hidden and non-colliding; Update restores the mesh and sets Collide each frame.
        /// </summary>
        public PickupHoopOrder(Vector3 pos, Vector3 rotation, bool small)
            : base()
        {
            Type = Pickup.Types.HoopOrder;
            Set(pos, rotation, small);

            Asset = ResourceMeshes.Assets.None;
            FlagMask &= ~Pickup.FlagMasks.Collide;
        }

        public override void Update(VerletObject verletObject)
        {
            bool isNext = (FlagMask & Pickup.FlagMasks.Next) != 0 ? true : false;

            // The mesh is restored every update from Small.
            Asset = Small == true ? ResourceMeshes.Assets.HoopSmall : ResourceMeshes.Assets.Hoop;

            // Only the hoop flagged Next can be collected, because collision turns off as soon as
            // the flag is gone.
            if (isNext == true)
                FlagMask |= FlagMasks.Collide;
            else
                FlagMask &= ~Pickup.FlagMasks.Collide;

            base.Update(verletObject);
        }

        public override void Draw(DrawMasks drawMask)
        {
            bool isNext = (FlagMask & Pickup.FlagMasks.Next) != 0 ? true : false;
            // Green when this hoop is next and red otherwise.
            Program.Game.ShaderEffects.ParamColour0.SetValue(isNext == true ? Green : Red);

            // RootDraw is used instead of base.Draw, because PickupHoop.Draw would overwrite this
            // colour with green.
            RootDraw(drawMask);
        }
    }
}
