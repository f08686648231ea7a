/*
 * A world pickup. It holds its type, state flags, position, world matrix and mesh, marks itself
 * collected with a one-time sound, and runs a fade timer after collection. Each draw method
 * renders the mesh only in the pass that matches its Transparent flag. Subclasses override Update
 * to detect collection and Draw to set shader colours, calling back into these base methods.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    public class Pickup
    {
        /// <summary>
        /// Passes a draw call serves; a pickup draws only when the pass bit matches its own
        /// Transparent flag.
        /// </summary>
        [Flags()]
        public enum DrawMasks
        {
            None            = 0,

            NonTransparent  = (1 << 0),
            Transparent     = (1 << 1),
        }

        /// <summary>
        /// PickedUp and Transparent are set together on collection. Next marks the entry that
        /// ordered pickups treat as current.
        /// </summary>
        [Flags()]
        public enum FlagMasks
        {
            None            = (0),
            PickedUp        = (1 << 0),
            Collide         = (1 << 1),
            Visible         = (1 << 2),
            Transparent     = (1 << 3),
            Next            = (1 << 4),

            Default         = Collide | Visible,
        }

        public enum Types
        {
            None = 0,
            Star,
            Hoop,
            HoopOrder,
            Bonus,
            Target,
            TargetOrder,
            TargetMoving,
            TouchPad,
            HoverPad,
            LandingPad,
        }

        Types type = Types.Star;
        FlagMasks flagMask = FlagMasks.Default;

        Vector3 pos = Vector3.Zero;
        Matrix matrixPos = Matrix.Identity;
        Matrix matrix = Matrix.Identity;

        ResourceMeshes.Assets asset;

        /// <summary>
        /// Runs from 1 toward below 0 while collectedFading is set, and drives the scale and alpha
        /// of the collected outline.
        /// </summary>
        float collectedFade = 1.0f;
        bool collectedFading;
        bool collectedSmallFade = true;

        public Types Type { get { return type; } set { type = value; } }
        public FlagMasks FlagMask { get { return flagMask; } set { flagMask = value; } }
        public Vector3 Pos { get { return pos; } set { pos = value; } }
        public Matrix MatrixPos { get { return matrixPos; } set { matrixPos = value; } }
        public Matrix Matrix { get { return matrix; } set { matrix = value; } }
        public ResourceMeshes.Assets Asset { get { return asset; } set { asset = value; } }
        public bool CollectedFading { get { return collectedFading; } set { collectedFading = value; } }
        public float CollectedFade { get { return collectedFade; } set { collectedFade = value; } }
        public bool CollectedSmallFade { get { return collectedSmallFade; } set { collectedSmallFade = value; } }

        public bool PickedUp()
        {
            if ((flagMask & FlagMasks.PickedUp) == 0)
                return false;

            return true;
        }

        /// <summary>
        /// The sound only plays on the first call. Setting Transparent moves the pickup into the
        /// transparent draw pass. collectedFade is not reset here, so a second call only re-enables
        /// fading from its current value.
        /// </summary>
        public void SetAsPickedUp()
        {
            // sound fx
            if (!PickedUp())
                Program.Game.ResourceSounds.Play(ResourceSounds.Assets.Pickup, ResourceSounds.PickupVolume);

            flagMask |= FlagMasks.PickedUp | FlagMasks.Transparent;

            collectedFading = true;
        }

        public virtual void Update(VerletObject verletObject)
        {
            if (collectedFading == true)
            {
                // Fade drops by 1.5 per unit of scaled update time and stops once it goes below 0,
                // so it ends slightly negative.
                collectedFade -= 1.5f * Game.updateTimeScale;

                if (collectedFade < 0.0f)
                    collectedFading = false;
            }
        }

        public void DrawOutline(DrawMasks drawMask)
        {
            // Draws only in the pass matching the pickup's own transparency: a transparent-pass
            // call for transparent pickups, an opaque-pass call for the rest.
            if (((drawMask & DrawMasks.Transparent) > 0 && (flagMask & FlagMasks.Transparent) > 0) ||
                ((drawMask & DrawMasks.NonTransparent) > 0 && (flagMask & FlagMasks.Transparent) == 0))
            {
                Program.Game.DrawMeshOutline(asset, Matrix);
            }
        }

        public void DrawCollectedOutline()
        {
            // With the small fade, a fade of 1 gives scale 1 and alpha 0.4, and 0 gives scale 1.5
            // and alpha 0. Otherwise 1 gives scale 1 and alpha 0.6, and 0 gives scale 2 and alpha
            // 0. The scale is applied before Matrix, so it acts in the mesh's own space.
            float scale = (collectedSmallFade == true ? 1.5f - collectedFade * 0.5f : 2.0f - collectedFade);
            float alpha = (collectedSmallFade == true ? collectedFade * 0.4f : collectedFade * 0.6f);
            Matrix worldMatrix = Matrix.CreateScale(scale) * Matrix;
            Program.Game.DrawMeshCollectedOutline(asset, worldMatrix, alpha);
        }

        public virtual void Draw(DrawMasks drawMask)
        {
            if (((drawMask & DrawMasks.Transparent) > 0 && (flagMask & FlagMasks.Transparent) > 0) ||
                ((drawMask & DrawMasks.NonTransparent) > 0 && (flagMask & FlagMasks.Transparent) == 0))
            {
                Program.Game.DrawMeshCelShadeColour(asset, Matrix);
            }
        }

        public void DrawShadow()
        {
            Program.Game.DrawMeshShadowDynamicDir(asset, Matrix);
        }

        /// <summary>
        /// Non-virtual copy of the base Draw, so a subclass can reach the base drawing while
        /// bypassing overrides in between.
        /// </summary>
        public void RootDraw(DrawMasks drawMask)
        {
            if (((drawMask & DrawMasks.Transparent) > 0 && (flagMask & FlagMasks.Transparent) > 0) ||
                ((drawMask & DrawMasks.NonTransparent) > 0 && (flagMask & FlagMasks.Transparent) == 0))
            {
                Program.Game.DrawMeshCelShadeColour(asset, Matrix);
            }
        }

        public virtual void DebugDraw()
        {
        }
    }
}
