/*
 * A target that moves back and forth along a movement vector. It cycles through hold at start,
 * move out, hold at end and move in, with movementOffset going from 0 to 1 and back. Every update
 * rebuilds the position, the translation and the inverse matrix so ray tests follow the moving
 * target. The cycle stops advancing once the target is picked up.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    public class PickupTargetMoving : PickupTarget
    {
        #region Enumerations

        public enum States
        {
            HoldStart,
            MoveOut,
            HoldEnd,
            MoveIn,
        };

        #endregion
        #region Variables

        private const float HoldTime = 1.0f;
        private const float Speed = 0.25f;      // Per second

        /// <summary>
        /// Starting in MoveOut means a new target begins moving at once rather than holding first.
        /// </summary>
        private States state = States.MoveOut;
        private float stateTime = HoldTime;

        private Vector3 originalPos = Vector3.Zero;
        private Vector3 movementVector = new Vector3(0.0f, 0.5f, 0.0f);

        private float movementOffset;

        #endregion

        #region Public Methods

        public PickupTargetMoving()
        {
        }

        public PickupTargetMoving(Vector3 pos, Vector3 rotation, bool small, Vector3 movementVector)
        {
            Type = Types.TargetMoving;
            Set(pos, rotation, small);

            // originalPos must be set here, after Set, because it is the base every later position
            // is computed from; the parameterless constructor leaves it at zero.
            originalPos = pos;
            this.movementVector = movementVector;
        }

        #endregion

        #region Virtual Public Methods

        public override void Update(VerletObject verletObject)
        {
            if ((FlagMask & FlagMasks.PickedUp) == 0)
            {
                switch (state)
                {
                    case States.HoldStart:
                        movementOffset = 0.0f;
                        stateTime -= Game.updateTimeScale;
                        if (stateTime < 0.0f)
                        {
                            state = States.MoveOut;
                        }
                        break;

                    case States.MoveOut:
                        // At 0.25 per time unit, a full trip takes 4 units, so one cycle of out,
                        // hold, in and hold lasts 4 + 1 + 4 + 1 = 10 units.
                        movementOffset += Speed * Game.updateTimeScale;
                        if (movementOffset > 1.0f)
                        {
                            // The offset is clamped so the target stops exactly at the end of the
                            // vector before holding.
                            movementOffset = 1.0f;
                            state = States.HoldEnd;
                            stateTime = HoldTime;
                        }

                        break;

                    case States.HoldEnd:
                        movementOffset = 1.0f;
                        stateTime -= Game.updateTimeScale;
                        if (stateTime < 0.0f)
                        {
                            state = States.MoveIn;
                        }

                        break;

                    case States.MoveIn:
                        movementOffset -= Speed * Game.updateTimeScale;
                        if (movementOffset < 0.0f)
                        {
                            movementOffset = 0.0f;
                            state = States.HoldStart;
                            stateTime = HoldTime;
                        }

                        break;
                }
            }

            // This runs even when the target is picked up, so a frozen target keeps its last
            // position.
            Pos = originalPos + movementVector * movementOffset;
            MatrixPos = Matrix.CreateTranslation(Pos);
            // The inverse must follow the new position, or RayDistTo would test against the old
            // location.
            MatrixInverse = Matrix.Invert(MatrixRot * MatrixPos);

            base.Update(verletObject);
        }

        #endregion
    }
}
