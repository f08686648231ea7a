/*
 * A pickup collected by hovering the player inside a small cylinder over the pad for
 * HoverTotalTime, while the pad mesh spins in place. Each Update checks the player's landing
 * centre against the pad, drives an on-screen countdown through Program.Game.Communicate, and
 * plays a count sound when the number changes. Leaving the cylinder resets the timer, so the hover
 * has to be unbroken.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace SelteRa
{
    //
    // PickupHoverPad Class
    //
    // A hover pad pickup class
    //

    public class PickupHoverPad : Pickup
    {
        private const float SpinSpeed = 10.0f;                              //Degrees per second
        private const float HoverTotalTime = 3.0f;
        private const float Radius = 0.16f;
        private const float LowYOffset = -0.05f;
        private const float HighYOffset = 0.15f;

        /// <summary>
        /// Spin angle in radians, hover time in the units of Game.updateTimeScale, and the last
        /// countdown number that played a sound.
        /// </summary>
        float angleSpin = 0.0f;
        float hovertime = 0.0f;
        int soundTrigger = 0;

        //
        // Constructor
        //
        public PickupHoverPad()
        {
        }

        /// <summary>
        /// Only this constructor sets Type; the parameterless one leaves Type and the position for
        /// later.
        /// </summary>
        public PickupHoverPad(Vector3 pos)
        {
            Type = Pickup.Types.HoverPad;
            Set(pos);
        }

        //
        // Place pickup in world
        //
        public void Set(Vector3 pos)
        {
            Pos = pos;
            MatrixPos = Matrix.CreateTranslation(pos);
            Asset = ResourceMeshes.Assets.HoverPad;
            angleSpin = MathHelper.TwoPi * Helper.RandFloat();
        }

        //
        // Update pickup
        //
        public override void Update(VerletObject verletObject)
        {
            bool inPad = false;

            //Update spin angle - Continuous spin 10 degrees per second with game time mode - Prevents Pi overflow and lose of precision
            angleSpin = Helper.ModPI(angleSpin + ((MathHelper.Pi / 180.0f) * 10.0f) * Game.updateTimeScale);
            //Matrix - spin and position
            Matrix = Matrix.CreateRotationY(angleSpin) * MatrixPos;

            if (!PickedUp())
            {
                Vector3 center = Program.Game.Player.LandingCentre();
                // The height comes from the player's matrix translation (M42), not from the
                // landing centre's own Y.
                center.Y = Program.Game.Player.Matrix.M42;

                //Is the player at the right height
                if (center.Y >= Pos.Y + LowYOffset && center.Y <= Pos.Y + HighYOffset)
                {
                    //XZ position compare
                    Vector2 diffXZ = new Vector2(Pos.X - center.X, Pos.Z - center.Z);
                    float distance = diffXZ.LengthSquared();
                    // Squared lengths are compared, so inside means less than 0.16 squared
                    // (0.0256) in the XZ plane. This is tested only when the height is between
                    // 0.05 below and 0.15 above the pad.
                    if (distance < Radius * Radius)
                    {
                        inPad = true;
                    }
                }

                if (!inPad)
                {
                    // Leaving the pad restarts both the timer and the sound tracking, so the full
                    // time must be hovered again.
                    hovertime  = 0.0f;
                    soundTrigger = 0;
                }
                else
                {
                    Program.Game.Communicate.ShowCount = true;
                    // The countdown is 3 minus the whole seconds hovered, clamped to 1..3. A hover
                    // time of 0.4 gives 3, 1.2 gives 2, and 2.7 gives 1.
                    Program.Game.Communicate.Count = Helper.Limit(3 - (int)hovertime, 1, 3);
                    if (Program.Game.Communicate.Count != 0 && Program.Game.Communicate.Count != soundTrigger)
                    {
                        // Remembering the shown number makes the sound play once per step rather
                        // than on every update.
                        soundTrigger = Program.Game.Communicate.Count;
                        Program.Game.ResourceSounds.Play(ResourceSounds.Assets.Count, ResourceSounds.CountVolume);
                    }

                    hovertime += Game.updateTimeScale;
                    if (hovertime >= HoverTotalTime)
                    {
                        // This fires once the timer reaches 3.0.
                        SetAsPickedUp();
                        Program.Game.Communicate.ArrowSnapToDirection = true;
                    }
                }
            }
            else
            {
                // After pickup the count stays on screen for one more unit, until hover time
                // reaches 4.0, and a showing 1 is replaced by 0.
                if (hovertime < HoverTotalTime + 1.0f)
                {
                    hovertime += Game.updateTimeScale;
                    Program.Game.Communicate.ShowCount = true;
                    if (Program.Game.Communicate.Count <= 1)
                    {
                        Program.Game.Communicate.Count = 0;
                    }
                }
            }

            base.Update(verletObject);
        }


        //
        // Draw
        //
        public override void DebugDraw()
        {
        }
    }
}
