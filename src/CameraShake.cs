/*
 * Produces a fading, oscillating camera offset. Shake adds random amplitude on each axis into
 * radius. Update turns radius and a running angle into offset through a sine, then shrinks radius.
 * Calling Shake again during a shake adds to the amplitude and keeps the current phase.
 */
using System;
using Microsoft.Xna.Framework;

namespace SelteRa
{
    public class CameraShake
    {
        private Vector3 offset;
        /// <summary>
        /// Gets the current offset position.
        /// </summary>
        public Vector3 Offset
        {
            get
            {
                return offset;
            }
        }


        /// <summary>
        /// Amplitude on each axis. Shake flips its signs at random, and Update snaps any axis
        /// within 0.001 of zero to exactly zero, which is what ends IsShaking.
        /// </summary>
        private Vector3 radius;
        private float angle;


        /// <summary>
        /// Constructor
        /// </summary>
        public CameraShake()
        {
            Reset();
        }


        /// <summary>
        /// Resets all the values.
        /// </summary>
        public void Reset()
        {
            offset = Vector3.Zero;
            radius = Vector3.Zero;
            angle = 0;
        }


        /// <summary>
        /// Returns true if it is shaking.
        /// </summary>
        public bool IsShaking()
        {
            if (Math.Abs(radius.X) > 0.001f || Math.Abs(radius.Y) > 0.001f || Math.Abs(radius.Z) > 0.001f)
            { 
                return true;
            }
            return false;
        }


        /// <summary>
        /// Shakes at the specified strength.
        /// </summary>
        public void Shake(float strength)
        {
            // The phase restarts only for a fresh shake, so the first Update gives sin(0) = 0 and
            // the camera does not jump.
            if (!IsShaking())
            {
                angle = 0;
            }

            Vector3 extra = new Vector3();
            // A 0..1 random value maps to 0.5..1 (0.4 gives 0.7), so each axis gets at least half
            // of strength.
            extra.X = Helper.RandFloat() * 0.5f + 0.5f;
            if (Helper.Rand(1000) < 500)
            {
                radius.X = -radius.X;
            }
            extra.Y = Helper.RandFloat() * 0.5f + 0.5f;
            if (Helper.Rand(1000) < 500)
            {
                radius.Y = -radius.Y;
            }
            extra.Z = Helper.RandFloat() * 0.5f + 0.5f;
            if (Helper.Rand(1000) < 500)
            {
                radius.Z = -radius.Z;
            }
            radius += extra * strength;
        }

        
        /// <summary>
        /// Updates all the values.
        /// </summary>
        const float speed = 53.616516f;

        public void Update()
        {
            float amount = (float)Math.Sin(angle);
            offset.X = amount * radius.X;
            offset.Y = amount * radius.Y;
            offset.Z = amount * radius.Z;

            angle += speed * Game.updateTimeScale;
            angle = Helper.ModPI(angle);

            // Damping follows the time scale: with 0.02 the factor is 0.95, a 5% cut per update.
            float reduce = 1.0f - 2.5f * Game.updateTimeScale;
            radius.X *= reduce;
            radius.Y *= reduce;
            radius.Z *= reduce;

            if (Math.Abs(radius.X) <= 0.001f)
            {
                radius.X = 0;
            }
            if (Math.Abs(radius.Y) <= 0.001f)
            {
                radius.Y = 0;
            }
            if (Math.Abs(radius.Z) <= 0.001f)
            {
                radius.Z = 0;
            }
        }
    }
}
