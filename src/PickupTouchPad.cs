/*
 * A pad the player must stand on, grounded and at rest, until landtime reaches LandTotalTime, at
 * which point the pad is collected. While landtime runs, the pad drives the Communicate countdown
 * and plays a sound for each new number; stepping off resets landtime to zero. On collection it
 * sets NoCollision on the linked room object when an index was given, marks itself picked up and
 * sets ArrowSnapToDirection.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;

namespace SelteRa
{
    public class PickupTouchPad : Pickup
    {
        private const float LandTotalTime = 3.0f;
        private const float Radius = 0.21f;

        private float landtime;
        private int soundTrigger;

        private int roomObjectIndex = -1;

        public PickupTouchPad()
        {

        }

        public PickupTouchPad(Vector3 pos, int roomObjectIndex)
        {
            Type = Types.TouchPad;

            Set(pos, roomObjectIndex);
        }

        public void Set(Vector3 pos, int roomObjectIndex)
        {
            Pos = pos;

            this.roomObjectIndex = roomObjectIndex;


            MatrixPos = Matrix.CreateTranslation(pos);

            Asset = ResourceMeshes.Assets.TouchPad;
        }

        public override void Update(VerletObject verletObject)
        {
            bool playerLanded = false;

            Matrix = MatrixPos;

            if (!PickedUp())
            {
                Vector3 landingCentre = Program.Game.Player.LandingCentre();
                landingCentre.Y = Program.Game.Player.Matrix.M42;

                // The height band runs from Pos.Y to Pos.Y + 0.2 inclusive. The horizontal test
                // compares squared distances against 0.21 squared, which is 0.0441, so no square
                // root is taken.
                if (landingCentre.Y >= Pos.Y && landingCentre.Y <= Pos.Y + 0.2f)
                {
                    float distSqr = (new Vector2(Pos.X - landingCentre.X, Pos.Z - landingCentre.Z)).LengthSquared();

                    if (distSqr < (Radius * Radius) && Program.Game.Player.TouchingGround && Program.Game.Player.AtRest)
                    {
                        playerLanded = true;
                    }
                }

                if (!playerLanded)
                {
                    landtime = 0;
                    soundTrigger = 0;
                }
                else
                {
                    Program.Game.Communicate.ShowCount = true;
                    // Count runs down with landtime: it is 3 for landtime 0 to 0.99, 2 from 1, and
                    // 1 from 2. The clamp keeps it at least 1, so the count never shows 0 while
                    // the player is still on the pad.
                    Program.Game.Communicate.Count = Helper.Limit((int)LandTotalTime - (int)landtime, 1, (int)LandTotalTime);

                    if (Program.Game.Communicate.Count > 0)
                    {
                        // soundTrigger starts at 0, so the first landed update plays the sound for
                        // 3, and it plays again once for 2 and once for 1.
                        if (Program.Game.Communicate.Count != soundTrigger)
                        {
                            soundTrigger = Program.Game.Communicate.Count;

                            Program.Game.ResourceSounds.Play(ResourceSounds.Assets.Count, ResourceSounds.CountVolume);
                        }
                    }

                    landtime += Game.updateTimeScale;

                    if (landtime >= LandTotalTime)
                    {
                        if (roomObjectIndex >= 0)
                        {
                            Program.Game.Level.RoomObjects[roomObjectIndex].FlagMask |= Level.FlagMasks.NoCollision;
                        }

                        SetAsPickedUp();

                        Program.Game.Communicate.ArrowSnapToDirection = true;
                    }
                }
            }
            else
            {
                // After collection, landtime keeps rising for one more unit past LandTotalTime;
                // during that time the count stays visible and a count of 1 turns into 0.
                if (landtime < (LandTotalTime + 1.0f))
                {
                    landtime += Game.updateTimeScale;

                    Program.Game.Communicate.ShowCount = true;

                    if (Program.Game.Communicate.Count <= 1)
                    {
                        Program.Game.Communicate.Count = 0;
                    }
                }
            }


            base.Update(verletObject);
        }

        public override void DebugDraw()
        {
        }
    }
}
