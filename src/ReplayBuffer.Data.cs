using System;
using Microsoft.Xna.Framework;

namespace SelteRa
{
    /// <summary>
    /// The title screen's flight inside Room 4: a lift-off from the floor, two laps round the
    /// middle of the room and a landing, 1100 frames long, so it runs past the fade at frame 1010
    /// before it starts again.
    /// </summary>
    public partial class ReplayBuffer
    {
        private const int ReplayLength = 1100;

        private static readonly DataFrame[] replayData0 = CreateFlight();

        private static DataFrame[] CreateFlight()
        {
            Vector3 centre = new Vector3(-0.6f, 0.0f, 1.7f);
            const float radius = 0.6f;
            const float height = 0.9f;
            DataFrame[] frames = new DataFrame[ReplayLength];
            for (int i = 0; i < ReplayLength; i++)
            {
                float t = (float)i / (ReplayLength - 1);
                // Lift-off over the first tenth, landing over the last tenth.
                float lift = MathHelper.Clamp(Math.Min(t, 1.0f - t) * 10.0f, 0.0f, 1.0f);
                float angle = t * MathHelper.TwoPi * 2.0f;
                Vector3 pos = centre + new Vector3((float)Math.Cos(angle) * radius * lift, height * lift, (float)Math.Sin(angle) * radius * lift);
                Vector3 forward = new Vector3(-(float)Math.Sin(angle), 0.0f, (float)Math.Cos(angle));
                // Banked into the turn while flying.
                Vector3 up = Vector3.Normalize(Vector3.Up + (centre - new Vector3(pos.X, 0.0f, pos.Z)) * 0.3f * lift);
                frames[i] = new DataFrame(forward.X, forward.Y, forward.Z, up.X, up.Y, up.Z, pos.X, pos.Y, pos.Z);
            }
            return frames;
        }
    }
}
