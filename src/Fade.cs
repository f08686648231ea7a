using System;

namespace SelteRa
{
    /// <summary>
    /// Change float value over period of time, by some aimed value.
    /// </summary>
    public class Fade
    {
        //
        // Constructors
        // ////////////

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="value">Starting value.</param>
        public Fade(float value)
        {
            // Current and aimed values both start at the given value, so Complete() is true until
            // Value is set to a new aim.
            this.currValue = this.aimValue = value;
        }

        //
        // Methods
        // ///////

        /// <summary>
        /// Reset variables.
        /// </summary>
        /// <param name="value">Starting value.</param>
        public void Reset(float value)
        {
            this.currValue = this.aimValue = value;
        }

        /// <summary>
        /// Complete aimed fade.
        /// </summary>
        /// <returns>True if aimed fade is complete.</returns>
        public bool Complete()
        {
            // A tolerance of 1e-05 absorbs float error. Update clamps onto the aim exactly, so a
            // finished fade reads as complete.
            return (Math.Abs(this.aimValue - this.currValue) < 1e-05f);
        }

        /// <summary>
        /// Update.
        /// </summary>
        /// <param name="forceDecrease">Decrease regardless of whether complete.</param>
        public void Update(bool forceDecrease)
        {
            // A forced decrease ignores the aim and only stops at zero. The aim is left alone, so
            // after forcing stops, the next normal update moves back toward the old aim.
            if (forceDecrease)
            {
                this.currValue -= this.decSpeed * Game.updateTimeScale;
                if (this.currValue < 0.0f) this.currValue = 0.0f;
            }
            else
            {
                if (this.aimValue > this.currValue)
                {
                    this.currValue += this.incSpeed * Game.updateTimeScale;
                    // Clamp so a large step never overshoots the aim. For example, 0.9 + 0.5 is
                    // held at an aim of 1.0.
                    if (this.currValue > this.aimValue) this.currValue = this.aimValue;
                }
                else if (this.aimValue < this.currValue)
                {
                    this.currValue -= this.decSpeed * Game.updateTimeScale;
                    if (this.currValue < this.aimValue) this.currValue = this.aimValue;
                }
            }
        }

        //
        // Accessors
        // /////////

        /// <summary>
        /// Get/set value.  Based on last called update.
        /// </summary>
        public float Value
        {
            get { return this.currValue; }
            // Setting Value only sets the aim. The getter keeps returning the old value until
            // Update steps toward it.
            set { this.aimValue = value; }
        }

        /// <summary>
        /// Set speed in both directions.
        /// </summary>
        public float Speed
        {
            set { this.incSpeed = this.decSpeed = value; }
        }

        /// <summary>
        /// Set speed when aimed above current value.
        /// </summary>
        public float IncSpeed
        {
            set { this.incSpeed = value; }
        }

        /// <summary>
        /// Set speed when aimed below current value.
        /// </summary>
        public float DecSpeed
        {
            set { this.decSpeed = value; }
        }

        //
        // Fields
        // ////// 

        private float currValue;    // Visible / current value.
        private float aimValue;     // Value to reach.

        /// <summary>
        /// Both speeds are in value units per unit of Game.updateTimeScale. At the default 1.0, a
        /// fade from 0 to 1 takes one unit.
        /// </summary>
        private float incSpeed = 1.0f;  // Speed at which value increases when aimed above current value.
        private float decSpeed = 1.0f;  // Speed at which value decreases when aimed below current value.
    }


}
