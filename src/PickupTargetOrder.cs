/*
 * A target that can be hit only while its Next flag is set. Each Update copies Next into Collide
 * and picks the small or full target mesh before the base update runs. Draw colours the target
 * blue when Next is set and red otherwise, then draws through RootDraw.
 */
using System;
using Microsoft.Xna.Framework;

namespace SelteRa
{
    public class PickupTargetOrder : PickupTarget
    {
        private Vector3 Blue = new Vector3(0, 0, 1);
        private Vector3 Red = new Vector3(1, 0, 0);

        public PickupTargetOrder()
        {

        }

        public PickupTargetOrder(Vector3 pos, Vector3 rotation, bool small)
        {
            Type = Types.TargetOrder;

            Set(pos, rotation, small);

            // Collide is cleared after Set, so a new target can collide only once an Update finds
            // Next set.
            FlagMask &= (~FlagMasks.Collide);
        }

        public override void Update(VerletObject verletObject)
        {
            bool next = (FlagMask & FlagMasks.Next) != 0;

            Asset = Small ? ResourceMeshes.Assets.TargetSmall : ResourceMeshes.Assets.Target;

            if (next)
            {
                FlagMask |= FlagMasks.Collide;
            }
            else
            {
                FlagMask &= (~FlagMasks.Collide);
            }

            base.Update(verletObject);
        }

        public override void Draw(Pickup.DrawMasks drawMask)
        {
            bool next = (FlagMask & FlagMasks.Next) != 0;

            Program.Game.ShaderEffects.ParamColour0.SetValue(next ? Blue : Red);

            RootDraw(drawMask);
        }
    }
}
