/*
 * Spinning collectible picked up on sphere contact with a VerletObject. Set positions it and picks
 * a random starting angle, and Update spins it and tests contact on each call.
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
    public class PickupStar : Pickup
    {
        const float SpinSpeed = 90f;
        float angleSpin;
        float radius = 0.04f;

        public float Radius
        {
            get { return radius; }
            set { radius = value; }
        }
        public float AngleSpin
        {
            get { return angleSpin; }
            set { angleSpin = value; }
        }
        public PickupStar()
        {
        }
        public PickupStar(Vector3 pos)
        {
            Type = Types.Star;
            Set(pos, 0.04f);
        }
        public void Set(Vector3 pos, float radius)
        {
            Pos = pos;
            Radius = radius;
            MatrixPos = Matrix.CreateTranslation(pos);
            Asset = ResourceMeshes.Assets.Star;
            // Converts a random fraction of 360 degrees to radians, so stars placed together do
            // not spin in step.
            angleSpin = 360f * Helper.RandFloat() * (MathHelper.Pi / 180f);
            CollectedSmallFade = false;
        }
        public override void Update(VerletObject verletObject)
        {
            // Turns by π/2 radians per unit of Game.updateTimeScale. The rotation is applied
            // before the fixed translation, so the star spins in place.
            angleSpin = Helper.ModPI(angleSpin + MathHelper.PiOver2 * Game.updateTimeScale);
            Matrix = Matrix.CreateRotationY(angleSpin) * MatrixPos;
            // The cheaper bounds check runs before the exact sphere test, and stars that are
            // picked up or lack the Collide flag skip both.
            if (!PickedUp() && (FlagMask & FlagMasks.Collide) != 0 && verletObject.CheckPickupBounds(Pos, Radius))
            {
                if (verletObject.CollidePickupSphere(Pos, Radius))
                {
                    SetAsPickedUp();
                }
            }
            base.Update(verletObject);
        }
        public override void DebugDraw()
        {
        }
    }
}
