/*
 * Simulates one reusable projectile and the short burst of debris it leaves on impact. Set places
 * and launches it, and Update moves it each frame, testing the level geometry first and then the
 * live targets. Either contact spawns fragments and plays a hit sound. The bullet and its
 * fragments have separate active flags, so debris keeps moving and shrinking after the bullet
 * itself is spent, and the draw methods render whichever parts are active.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SelteRa
{
    public class Bullet
    {
        class Fragment
        {
            public Vector3 fragmentPos = Vector3.Zero;
            public Vector3 fragmentVel = Vector3.Zero;
            public Matrix fragmentMatrix = Matrix.Identity;
        }
        /// <summary>
        /// Serves both as the collision margin added to each target's radius and depth and as part
        /// of the velocity scale in Set.
        /// </summary>
        const float BulletRadius = 0.018f;
        const int NumFragments = 2;
        Fragment[] fragments;
        float fragmentTime;
        bool fragmentUsed;
        Vector3 pos = Vector3.Zero;
        Vector3 vel = Vector3.Zero;
        Matrix matrix = Matrix.Identity;
        Matrix matrixRot = Matrix.Identity;
        float time;
        bool used;

        public bool FragmentUsed { get { return fragmentUsed; } }
        public bool Used { get { return used; } }

        public Bullet()
        {
            // Fragments are allocated once and reused by every later CreateFragments call, so a
            // new hit restarts any burst still in progress.
            fragments = new Fragment[NumFragments];
            if (fragments != null)
            {
                for (int f = 0; f < NumFragments; f++)
                {
                    fragments[f] = new Fragment();
                }
            }
            fragmentTime = 0;
            fragmentUsed = false;
        }
        public void Set(Matrix matrixBullet, Vector3 velBullet)
        {
            // In an XNA matrix the translation is the fourth row, so the launch point is read from
            // M41, M42 and M43.
            pos = new Vector3(matrixBullet.M41, matrixBullet.M42, matrixBullet.M43);
            // The incoming velocity is scaled by 60 × 0.018 = 1.08, so a unit-length velBullet
            // becomes a step of 1.08 per unit of Game.updateTimeScale.
            vel = velBullet * 60 * BulletRadius;
            matrixRot = matrixBullet;
            matrixRot.M41 = matrixRot.M42 = matrixRot.M43 = 0;
            matrix = matrixRot * Matrix.CreateTranslation(pos);
            time = 0f;
            used = true;
        }
        /// <summary>
        /// Moves the bullet centre into the target's local frame, where the target is a disc in the
        /// Z–Y plane with half-thickness targetDepth along X. A square bounding test rejects most
        /// misses before the exact circle test; with targetRadius 0.1, a local point (0, 0.08,
        /// 0.08) passes the square test but gives 0.0128 &gt; 0.01, so it misses.
        /// </summary>
        bool CollideWithTarget(Matrix matrixInverse, float targetRadius, float targetDepth, out float spinDirection)
        {
            spinDirection = 0;
            Vector3 pos2 = Vector3.Transform(pos, matrixInverse);
            if (pos2.Z < -targetRadius || pos2.Z >= targetRadius || pos2.Y < -targetRadius || pos2.Y >= targetRadius) return false;
            if (pos2.X < -targetDepth || pos2.X >= targetDepth) return false;

            float distSquared = new Vector2(pos2.Z, pos2.Y).LengthSquared();
            if (distSquared < targetRadius * targetRadius)
            {
                Vector3 vel2 = Vector3.TransformNormal(vel, matrixInverse);
                // The spin sign is the hit's side of the centre (Z) times the bullet's travel
                // along the disc axis (X), so a hit at the same Z from the opposite direction
                // spins the other way.
                spinDirection = pos2.Z * vel2.X;
                return true;
            }
            return false;
        }
        /// <summary>
        /// Scans the level's unpicked targets and stops at the first hit, so one bullet strikes at
        /// most one target. Ordered targets count only while their Collide flag is set, and the
        /// other two target types are always tested. A hit spins the target, marks it picked up and
        /// deactivates the bullet.
        /// </summary>
        bool CollideWithTargets()
        {
            if (Program.Game.Level.Pickups != null)
            {
                for (int p = 0; p < Program.Game.Level.Pickups.Length; p++)
                {
                    Pickup pickup = Program.Game.Level.Pickups[p];
                    if (!pickup.PickedUp())
                    {
                        if (pickup.Type == Pickup.Types.Target || pickup.Type == Pickup.Types.TargetOrder || pickup.Type == Pickup.Types.TargetMoving)
                        {
                            if (pickup.Type != Pickup.Types.TargetOrder || (pickup.FlagMask & Pickup.FlagMasks.Collide) != 0)
                            {
                                PickupTarget pickupTarget = (PickupTarget)pickup;
                                float spinDirection = 0;
                                // Radius and depth are widened by the bullet radius so that
                                // contact with the bullet's edge, and not only its centre, counts.
                                if (CollideWithTarget(pickupTarget.MatrixInverse, pickupTarget.Radius + BulletRadius, pickupTarget.Depth + BulletRadius, out spinDirection))
                                {
                                    pickupTarget.HitSpin(spinDirection);
                                    pickupTarget.SetAsPickedUp();
                                    used = false;
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
            return false;
        }
        public void CreateFragments()
        {
            if (fragments != null)
            {
                for (int f = 0; f < NumFragments; f++)
                {
                    Fragment fragment = fragments[f];
                    fragment.fragmentPos = pos;
                    // Each fragment flies back along the reversed, normalised bullet direction
                    // plus its own random offset, and the sum is then scaled down by 0.05 to a
                    // slow drift.
                    fragment.fragmentVel = -vel;
                    fragment.fragmentVel.Normalize();
                    fragment.fragmentVel += new Vector3(Helper.RandFloatSigned(), Helper.RandFloatSigned(), Helper.RandFloatSigned()) * 0.75f;
                    fragment.fragmentVel *= 0.05f;
                    fragment.fragmentMatrix = Matrix.CreateTranslation(fragment.fragmentPos);
                }
                fragmentTime = 0;
                fragmentUsed = true;

                Vector3 playerPos = new Vector3(Program.Game.Player.Matrix.M41, Program.Game.Player.Matrix.M42, Program.Game.Player.Matrix.M43);
                float dist = (pos - playerPos).Length();
                // Volume falls off with distance: 0.6 at the player, 0.6 − 0.3 = 0.3 at 2 units,
                // and the 0.2 floor from about 2.67 units onward.
                float volume = Helper.Limit(0.6f - dist * 0.15f, 0.2f, 0.6f);
                float vol = volume + Helper.RandFloatSigned() * 0.1f;
                float pitch = Helper.RandFloatSigned() * 0.5f;
                Program.Game.ResourceSounds.Play(ResourceSounds.Assets.ShootHit, ResourceSounds.ShootHitVolume * vol, pitch);
            }
        }
        public void Update()
        {
            if (used)
            {
                pos += vel * Game.updateTimeScale;
                matrix = matrixRot * Matrix.CreateTranslation(pos);
                // The level is tested first, and targets are checked only when the bullet has not
                // hit the level this step. CollideWithTargets clears used itself, so only the
                // level branch clears it here.
                if (Program.Game.Level.CollideBladeSphere(pos, BulletRadius))
                {
                    CreateFragments();
                    used = false;
                }
                else if (CollideWithTargets())
                {
                    CreateFragments();
                }
                time += Game.updateTimeScale;
                if (time > 5) used = false;
            }
            if (fragmentUsed)
            {
                // Fragments shrink linearly from full size to nothing over one unit of
                // fragmentTime; at 0.25 the scale is 0.75, and the limit holds it at 0 once past
                // 1.
                float scale = 1 - fragmentTime;
                Matrix matrixScale = Matrix.CreateScale(Helper.Limit(scale, 0f, 1f));
                for (int f = 0; f < NumFragments; f++)
                {
                    Fragment fragment = fragments[f];
                    fragment.fragmentPos += fragment.fragmentVel * Game.updateTimeScale;
                    fragment.fragmentMatrix = matrixScale * Matrix.CreateTranslation(fragment.fragmentPos);
                }
                fragmentTime += Game.updateTimeScale;
                if (fragmentTime > 1) fragmentUsed = false;
            }
        }
        public void DrawOutline()
        {
            if (used)
            {
                Program.Game.DrawMeshOutline(ResourceMeshes.Assets.Bullet, matrix);
            }
            if (fragmentUsed)
            {
                for (int f = 0; f < NumFragments; f++)
                {
                    Program.Game.DrawMeshOutline(ResourceMeshes.Assets.BulletFragment, fragments[f].fragmentMatrix);
                }
            }
        }
        public void Draw()
        {
            if (used)
            {
                Program.Game.DrawMeshCelShade(ResourceMeshes.Assets.Bullet, matrix);
            }
            if (fragmentUsed)
            {
                for (int f = 0; f < NumFragments; f++)
                {
                    Program.Game.DrawMeshCelShade(ResourceMeshes.Assets.BulletFragment, fragments[f].fragmentMatrix);
                }
            }
        }
        /// <summary>
        /// Only the bullet casts a dynamic shadow; fragments are left out.
        /// </summary>
        public void DrawShadow()
        {
            if (used)
            {
                Program.Game.DrawMeshShadowDynamicDir(ResourceMeshes.Assets.Bullet, matrix);
            }
        }
        public void DebugDraw()
        {
        }
    }
}
