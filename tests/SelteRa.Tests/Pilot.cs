using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SelteRa;

namespace SelteRa.Tests
{
    /// <summary>
    /// Takes the helicopter through a challenge's pickups for the tests. Flying there is not the
    /// subject (the practice test flies with the sticks), so the helicopter is carried to each
    /// pickup by resetting its Verlet body; everything else goes through the game: the pickups'
    /// own tests, Fire on the pad's right shoulder for targets, resting on touch pads and the helipad.
    /// </summary>
    public static class Pilot
    {
        private static GameMain Game { get { return GameRunner.Game; } }

        /// <summary>
        /// Puts the helicopter's origin at pos, its nose along the direction given in XZ, at rest.
        /// </summary>
        public static void Carry(Vector3 pos, Vector3 heading)
        {
            Player player = Game.Player;
            player.VerletObject.Reset(Matrix.Identity);
            Vector3 forward0;
            Vector3 up;
            Vector3 origin;
            player.VerletObject.GetVectors(out forward0, out up, out origin);
            float yaw = (float)(Math.Atan2(heading.X, heading.Z) - Math.Atan2(forward0.X, forward0.Z));
            Matrix matrix = Matrix.CreateRotationY(yaw);
            matrix.Translation = pos;
            player.VerletObject.Reset(matrix);
        }

        /// <summary>
        /// Holds the helicopter there for some frames, so its drawn pose, which follows the body
        /// smoothly and which the pickups test, arrives too.
        /// </summary>
        public static void Hold(Vector3 pos, Vector3 heading, int frames = 12)
        {
            // The drawn pose blends the nose from the old heading to the new one, so a half-turn
            // is made in two quarter-turns (a blend of opposite headings has no direction).
            Vector3 current = Game.Player.VerletObjectForward();
            Vector3 half = new Vector3(current.X, 0.0f, current.Z) + new Vector3(heading.X, 0.0f, heading.Z);
            if (half.LengthSquared() < 0.01f)
            {
                half = new Vector3(-heading.Z, 0.0f, heading.X);
            }
            for (int i = 0; i < frames; i++)
            {
                Carry(pos, i < frames / 2 ? half : heading);
                GameRunner.Frame(GameRunner.Pad());
            }
        }

        /// <summary>
        /// Sets the helicopter down at rest with its landing centre on a pad.
        /// </summary>
        public static void SetDown(Vector3 pad)
        {
            Vector3 at = pad + new Vector3(0.0f, Game.Player.VerletObject.StartHeight() + 0.01f, 0.0f);
            Hold(at, Vector3.Backward);
            Vector3 centre = Game.Player.LandingCentre();
            Hold(at + new Vector3(pad.X - centre.X, 0.0f, pad.Z - centre.Z), Vector3.Backward);
        }

        private static void Collect(Pickup pickup)
        {
            switch (pickup.Type)
            {
                case Pickup.Types.Star:
                case Pickup.Types.Bonus:
                    Hold(pickup.Pos, Vector3.Forward);
                    break;
                case Pickup.Types.Hoop:
                case Pickup.Types.HoopOrder:
                    // Through the hoop along its axis, one frame each side.
                    Vector3 axis = Vector3.Normalize(pickup.Matrix.Right);
                    Hold(pickup.Pos - axis * 0.01f, axis);
                    Hold(pickup.Pos + axis * 0.01f, axis);
                    break;
                case Pickup.Types.Target:
                case Pickup.Types.TargetOrder:
                case Pickup.Types.TargetMoving:
                    // From the helipad's side, which is inside the room, so the rotor keeps clear
                    // of the wall a target hangs on.
                    Vector3 toTarget = pickup.Pos - LandingPad().Pos;
                    toTarget.Y = 0.0f;
                    toTarget = toTarget.LengthSquared() > 0.0001f ? Vector3.Normalize(toTarget) : Vector3.Forward;
                    Hold(pickup.Pos - toTarget * 0.3f, toTarget);
                    Carry(pickup.Pos - toTarget * 0.3f, toTarget);
                    GameRunner.Frame(GameRunner.Pad(Buttons.RightShoulder));
                    GameRunner.Frames(20, GameRunner.Pad());
                    break;
                case Pickup.Types.TouchPad:
                    SetDown(pickup.Pos);
                    GameRunner.Frames(240, GameRunner.Pad());
                    break;
                case Pickup.Types.HoverPad:
                    Hold(pickup.Pos + new Vector3(0.0f, 0.05f, 0.0f), Vector3.Forward, 240);
                    break;
            }
        }

        /// <summary>
        /// Collects every pickup but the helipad; ordered pickups come in their order, as others
        /// are tried again until none is left. False if some could not be collected.
        /// </summary>
        public static bool CollectAll()
        {
            for (int pass = 0; pass < 30 && !Game.Level.NoPickupsLeft(); pass++)
            {
                foreach (Pickup pickup in Game.Level.Pickups)
                {
                    if (!pickup.PickedUp() && pickup.Type != Pickup.Types.LandingPad)
                    {
                        Collect(pickup);
                    }
                }
            }
            return Game.Level.NoPickupsLeft();
        }

        public static Pickup LandingPad()
        {
            foreach (Pickup pickup in Game.Level.Pickups)
            {
                if (pickup.Type == Pickup.Types.LandingPad)
                {
                    return pickup;
                }
            }
            return null;
        }
    }
}
