/*
 * A target pickup that spins steadily about its local X axis and, when hit, also turns briefly
 * about its local Y axis. The small flag chooses both the mesh and the collision size. Set builds
 * the placement rotation, the translation and their inverse, which RayDistTo uses to test a ray in
 * local space against a flattened ellipsoid. Update recomposes the world matrix every frame before
 * the base update, and Draw sets the blue shader colour first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    public class PickupTarget : Pickup
    {
        #region Variables

        private const float CollisionRadius = 0.095f;
        private const float CollisionRadiusSmall = 0.06175f;
        private const float CollisionDepth = 0.0225f;
        private const float CollisionDepthSmall = 0.014625f;

        private const float SpinSpeed = 40.0f;          // Degrees per second
        private const float HitSpinSpeed = 200.0f;      // Degrees per second

        private Vector3 Blue = new Vector3(0.0f, 0.0f, 1.0f);

        private float radius;
        private float depth;
        private bool small;

        private Matrix matrixRot;
        private Matrix matrixInverse = Matrix.Identity;
        private float angleSpin;
        private float hitSpin;       // Non zero if being hit, spin direction, + or -
        private float hitSpinAngle;

        #endregion

        #region Properties

        public float Radius
        {
            get { return radius; }
        }

        public float Depth
        {
            get { return depth; }
        }

        public Matrix MatrixRot
        {
            get { return matrixRot; }
        }

        /// <summary>
        /// The setter lets subclasses rebuild the inverse after they change MatrixPos.
        /// </summary>
        public Matrix MatrixInverse
        {
            get { return matrixInverse; }
            set { matrixInverse = value; }
        }

        public bool Small
        {
            get { return small; }
            set { small = value; }
        }

        #endregion

        #region Public Methods

        public PickupTarget()
        {
        }

        public PickupTarget(Vector3 pos, Vector3 rotation, bool small)
        {
            Type = Types.Target;
            Set(pos, rotation, small);
        }

        /// <summary>
        /// The inverse must be computed after both matrixRot and MatrixPos are set. angleSpin gets
        /// a random start between 0 and 2π radians, so each target has its own spin phase.
        /// </summary>
        public void Set(Vector3 pos, Vector3 rotation, bool small)
        {
            Pos = pos;
            MatrixPos = Matrix.CreateTranslation(pos);
            Asset = small ? ResourceMeshes.Assets.TargetSmall : ResourceMeshes.Assets.Target;

            radius = small ? CollisionRadiusSmall : CollisionRadius;
            depth = small ? CollisionDepthSmall : CollisionDepth;

            Small = small;
            Helper.SetYawPitchRoll(rotation, out matrixRot);
            matrixInverse = Matrix.Invert(matrixRot * MatrixPos);

            angleSpin = 360.0f * Helper.RandFloat() * Helper.ToRadians;
            hitSpin = 0.0f;
            hitSpinAngle = 0.0f;
        }

        /// <summary>
        /// Moves the ray into local space, then scales it so the collision shape becomes a unit
        /// sphere: every axis is divided by radius * 2, and X is then multiplied by a further 4.4.
        /// For radius 0.095, the shape spans about ±0.043 on X and ±0.19 on Y and Z. A hit point is
        /// scaled back and measured from the origin; a result that is not positive is returned
        /// unchanged.
        /// </summary>
        public float RayDistTo(Vector3 origin, Vector3 dirNormal)
        {
            Vector3 o, d;
            const float AspectInverse = 2.0f;
            const float XScale = 2.2f;

            float aspectInverse = AspectInverse;
            float xScale = XScale;

            Vector3.Transform(ref origin, ref matrixInverse, out o);
            Vector3.TransformNormal(ref dirNormal, ref matrixInverse, out d);
            // A second point on the ray is kept so the direction can be rebuilt after the
            // non-uniform scaling, which would otherwise distort it.
            Vector3 e = o + d;

            o *= 1f / (radius * aspectInverse);
            e *= 1f / (radius * aspectInverse);

            // Override the X axis
            o.X *= xScale * aspectInverse;
            e.X *= xScale * aspectInverse;
            d = e - o;
            d.Normalize();
            float res = Helper.RayDistToSphere(o, d, Vector3.Zero, 1.0f);

            if (res > 0)
            {
                e = o + d * res;

                o.X /= xScale * aspectInverse;
                e.X /= xScale * aspectInverse;

                o /= 1f / (radius * aspectInverse);
                e /= 1f / (radius * aspectInverse);
                res = (e - o).Length();
            }
            return res;
        }

        /// <summary>
        /// Stores the hit speed, 200 degrees, in radians with the sign of direction, and restarts
        /// the hit angle from zero.
        /// </summary>
        public void HitSpin(float direction)
        {
            hitSpin = Helper.ToRadians * HitSpinSpeed;
            if (direction < 0)
            {
                hitSpin = -hitSpin;
            }

            hitSpinAngle = 0.0f;
        }

        #endregion

        #region Virtual Public Methods

        public override void Update(VerletObject verletObject)
        {
            if (Math.Abs(hitSpin) > 0.00001f)
            {
                // hitSpinAngle moves toward hitSpin (about ±3.49 radians), which lies beyond ±π,
                // so the angle can cross π and end the hit spin. The last angle stays in the
                // matrix afterwards.
                hitSpinAngle = Helper.Interp(hitSpinAngle, hitSpin, 2.0f * Game.updateTimeScale);
                if (hitSpinAngle > MathHelper.Pi || hitSpinAngle < -MathHelper.Pi)
                {
                    hitSpin = 0.0f;
                }
            }

            angleSpin = Helper.ModPI(angleSpin + Helper.ToRadians * SpinSpeed * Game.updateTimeScale);
            // The order is the idle spin about local X, then the hit turn about Y, then the
            // placement rotation, then the translation.
            Matrix = Matrix.CreateRotationX(angleSpin) * Matrix.CreateRotationY(hitSpinAngle) * matrixRot * MatrixPos;

            base.Update(verletObject);
        }

        public override void Draw(DrawMasks drawMask)
        {
            Program.Game.ShaderEffects.ParamColour0.SetValue(Blue);

            base.Draw(drawMask);
        }

        #endregion
    }
}
