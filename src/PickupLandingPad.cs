/*
 * Marks a fixed landing spot that has no mesh, and on each Update tells the player it has landed
 * when it stands on the pad. PlayerInRange does the geometry: first a height band above the pad,
 * then a horizontal circle of Radius around it, measured from the player's landing centre. Update
 * adds the player's TouchingGround and AtRest checks and passes the measured distance to
 * SetLandingPad.
 */
using System;
using Microsoft.Xna.Framework;

namespace SelteRa
{
    public class PickupLandingPad : Pickup
    {
        public const float Radius = 0.275f;

        private const float Height = 0.15f;


        public PickupLandingPad()
        {

        }

        public PickupLandingPad(Vector3 pos)
        {
            Type = Types.LandingPad;

            Set(pos);
        }

        public void Set(Vector3 pos)
        {
            Pos = pos;

            MatrixPos = Matrix.CreateTranslation(pos);

            Asset = ResourceMeshes.Assets.None;
        }

        public bool PlayerInRange(float checkHeight, out float distToCentre)
        {
            Vector3 landingCentre = Program.Game.Player.LandingCentre();

            float playerHeight = Program.Game.Player.Matrix.M42;

            float h = (playerHeight - Pos.Y);

            // Only heights at or above the pad count. With the pad at Y 1.0 and Height 0.15, a
            // player at Y 1.1 gives h 0.1 and passes, while a player at 0.95 or at 1.2 fails.
            if (h >= 0 && h < checkHeight)
            {
                Vector3 v = (landingCentre - Pos);
                v.Y = 0;
                float dist = v.Length();

                if (dist < Radius)
                {                
                    distToCentre = dist;

                    return(true);
                }
            }

            // A miss reports 0, which is the same value as a dead-centre hit, so callers must rely
            // on the returned bool.
            distToCentre = 0.0f;

            return(false);
        }

        public override void Update(VerletObject verletObject)
        {
            Matrix = MatrixPos;

            // Level.Update clears the landing flag before the pads are updated; a pad only sets it.
            float distToCentre;

            if (PlayerInRange(Height, out distToCentre))
            {
                if (Program.Game.Player.TouchingGround && Program.Game.Player.AtRest)
                {
                    Program.Game.Player.SetLandingPad(true, distToCentre);
                }
            }
        }

        public override void DebugDraw()
        {
        }
    }
}
