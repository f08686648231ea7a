/*
 * Drives a blinking display by stepping a four-state counter each time the accumulated
 * Game.updateTimeScale passes 0.25.
 */
using Microsoft.Xna.Framework;

namespace SelteRa
{
    public class Flash
    {
        private float timerPressStart;
        private int showPressStart;

        public void Reset()
        {
            timerPressStart = 0f;
            showPressStart = 0;
        }

        public bool CanShow()
        {
            if (showPressStart > 0)
            {
                return true;
            }
            return false;
        }

        public void Update()
        {
            timerPressStart += Game.updateTimeScale;
            if (timerPressStart > .25f)
            {
                timerPressStart = 0f;
                // The counter cycles 0, 1, 2, 3, 0, and CanShow is true for 1 to 3, so the item is
                // visible three steps out of four.
                showPressStart = (showPressStart + 1) & 3;
            }
        }
    }
}
