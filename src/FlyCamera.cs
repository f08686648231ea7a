/*
 * Flies a view from player one's inputs. Update nudges yaw, pitch and position by rates scaled by
 * Game.updateTimeScale, and UpdateMatrix turns that pose into a view matrix through LookAt.
 * Update, Restore and the Position and Angle setters never rebuild the matrix, so UpdateMatrix
 * must follow them or CameraMatrix stays stale. Store keeps the pose that a restore input returns
 * to, and the constructor stores the origin at zero angles.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace SelteRa
{
    public class FlyCamera
    {
        private const float Speed = 2.5f;

        private Matrix cameraMatrix;

        private Vector3 pos;
        /// <summary>
        /// X holds pitch, which LookAt applies with CreateRotationX. Y holds yaw, which sets both
        /// the look direction and the direction of forward movement; both are in radians.
        /// </summary>
        private Vector2 angle;

        /// <summary>
        /// Rates per unit of Game.updateTimeScale: posDelta.X is the forward and backward speed,
        /// posDelta.Y the vertical speed, angleDelta.X the pitch rate and angleDelta.Y the yaw
        /// rate.
        /// </summary>
        private Vector2 posDelta;
        private Vector2 angleDelta;

        private Vector3 resetPos;
        private Vector2 resetAngle;


        public Matrix CameraMatrix { get { return this.cameraMatrix; } }
        public Vector3 Position { get { return this.pos; } set { this.pos = value; } }
        public Vector2 Angle { get { return this.angle; } set { this.angle = value; } }
        public Vector2 PosDelta { get { return this.posDelta; } set { this.posDelta = value; } }
        public Vector2 AngleDelta { get { return this.angleDelta; } set { this.angleDelta = value; } }


        public FlyCamera()
        {
            angle = Vector2.Zero;
            // When updateTimeScale sums to 7.5, yaw turns a full 2π; pitch needs a sum of 11.25
            // for the same turn.
            angleDelta.Y = MathHelper.TwoPi / 7.5f;
            angleDelta.X = MathHelper.TwoPi / 11.25f;
            posDelta.X = posDelta.Y = Speed;

            pos = Vector3.Zero;
            Store();
            UpdateMatrix();
        }

        private void RotateLeft() { angle.Y = Helper.Mod2PI(angle.Y + angleDelta.Y * Game.updateTimeScale); }
        private void RotateRight() { angle.Y = Helper.Mod2PI(angle.Y - angleDelta.Y * Game.updateTimeScale); }

        private void RotateUp() { angle.X = Helper.Mod2PI(angle.X - angleDelta.X * Game.updateTimeScale); }
        private void RotateDown() { angle.X = Helper.Mod2PI(angle.X + angleDelta.X * Game.updateTimeScale); }

        private void MoveForward()
        {
            // Forward is -Z rotated by yaw only, so pitch never lifts or lowers the camera; at yaw
            // 0 and a time scale of 1 this moves 2.5 units along -Z.
            Vector3 delta = new Vector3(0, 0, -(posDelta.X * Game.updateTimeScale));
            Matrix rotationMatrix;
            Matrix.CreateRotationY(angle.Y, out rotationMatrix);
            pos += Vector3.Transform(delta, rotationMatrix);
        }
        private void MoveBackward()
        {
            Vector3 delta = new Vector3(0, 0, posDelta.X * Game.updateTimeScale);
            Matrix rotationMatrix;
            Matrix.CreateRotationY(angle.Y, out rotationMatrix);
            pos += Vector3.Transform(delta, rotationMatrix);
        }

        private void MoveUp() { pos.Y += (posDelta.Y * Game.updateTimeScale); }
        private void MoveDown() { pos.Y -= (posDelta.Y * Game.updateTimeScale); }


        /// <summary>
        /// Returns a target point, not a direction: the unit vector (0,0,-1) is pitched, then
        /// yawed, then offset by pos, so the point lies one unit ahead of the camera.
        /// </summary>
        public Vector3 LookAt()
        {
            Matrix rotationX;
            Matrix rotationY;
            Matrix.CreateRotationX(angle.X, out rotationX);
            Matrix.CreateRotationY(angle.Y, out rotationY);

            Vector3 dir = new Vector3(0, 0, -1);
            dir = Vector3.Transform(dir, rotationX);
            dir = Vector3.Transform(dir, rotationY);

            dir += pos;
            return dir;
        }


        public void Store()
        {
            resetPos = pos;
            resetAngle = angle;
        }

        public void Restore()
        {
            pos = resetPos;
            angle = resetAngle;
        }


        public void UpdateMatrix() { cameraMatrix = Matrix.CreateLookAt(pos, LookAt(), Vector3.Up); }

        public void Update()
        {
            // Each action is tested on its own, so holding two opposite ones applies both steps
            // and they offset each other.
            if (Program.Game.ActionInput.IsDown(PlayerIndex.One, ActionInput.Inputs.FlyCameraRotateLeft)) { RotateLeft(); }
            if (Program.Game.ActionInput.IsDown(PlayerIndex.One, ActionInput.Inputs.FlyCameraRotateRight)) { RotateRight(); }

            if (Program.Game.ActionInput.IsDown(PlayerIndex.One, ActionInput.Inputs.FlyCameraRotateUp)) { RotateUp(); }
            if (Program.Game.ActionInput.IsDown(PlayerIndex.One, ActionInput.Inputs.FlyCameraRotateDown)) { RotateDown(); }


            if (Program.Game.ActionInput.IsDown(PlayerIndex.One, ActionInput.Inputs.FlyCameraMoveForward)) { MoveForward(); }
            if (Program.Game.ActionInput.IsDown(PlayerIndex.One, ActionInput.Inputs.FlyCameraMoveBackward)) { MoveBackward(); }

            if (Program.Game.ActionInput.IsDown(PlayerIndex.One, ActionInput.Inputs.FlyCameraMoveUp)) { MoveUp(); }
            if (Program.Game.ActionInput.IsDown(PlayerIndex.One, ActionInput.Inputs.FlyCameraMoveDown)) { MoveDown(); }


            if (Program.Game.ActionInput.Debounce(PlayerIndex.One, ActionInput.Inputs.FlyCameraRestore)) { Restore(); }
        }
    }
}
