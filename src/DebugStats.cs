/*
 * Holds public int counters and long tick totals that other code writes directly, plus a private
 * DebugOverlay. The constructor creates the overlay and then calls Reset, which clears the overlay
 * and zeroes every counter, so a new instance and a reset one start from the same state.
 */
using Microsoft.Xna.Framework;

namespace SelteRa
{
    public class DebugStats
    {
        private DebugOverlay debugOverlay;

        // GENERAL

        public int MeshCount;
        public int TriCount;
        public int PrimTriVerts;
        public int PrimStripVerts;

        // TICKS

        public long LevelUpdateTicks;
        public long PickupTicks;

        public long PlayerUpdateTicks;
        public long MovePlayerTicks;

        public long VerletObjectIntegrateTicks;
        public long VerletObjectApplyConstraintsTicks;
        public long VerletObjectCollide1Ticks;
        public long VerletObjectCollide2Ticks;
        public long SeparationAxisTicks;

        public long BladeUpdateTicks;
        public long BladeCollisionTicks;

        public DebugStats()
        {
            // The overlay must exist before Reset runs, because Reset calls the overlay's own
            // Reset first; swapping these two steps would throw a NullReferenceException.
            debugOverlay = new DebugOverlay();

            Reset();
        }

        public void Reset()
        {
            debugOverlay.Reset();

            MeshCount = 0;
            TriCount = 0;
            PrimTriVerts = 0;
            PrimStripVerts = 0;

            LevelUpdateTicks = 0;
            PickupTicks = 0;

            PlayerUpdateTicks = 0;
            MovePlayerTicks = 0;

            VerletObjectIntegrateTicks = 0;
            VerletObjectApplyConstraintsTicks = 0;
            VerletObjectCollide1Ticks = 0;
            VerletObjectCollide2Ticks = 0;
            SeparationAxisTicks = 0;

            BladeUpdateTicks = 0;
            BladeCollisionTicks = 0;
        }

        public void Draw()
        {
        }
    }
}
