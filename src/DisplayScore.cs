/*
 * Animates a displayed score that climbs toward a target score in steps of 1, 10, 100 or 1000, so
 * a counter rolls up instead of jumping. Reset sets both values at once, and each Update call
 * advances the display one step.
 */
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using SelteRa;

namespace SelteRa
{
    public class DisplayScore
    {
        private int score;
        private int display;
        /// <summary>
        /// Last step added to display. While climbing it never shrinks, so a large gap keeps big
        /// steps to the end; Reset or a clamped overshoot sets it back to 0.
        /// </summary>
        private int displayInc;

        public int Score
        {
            get
            {
                return score;
            }
            set
            {
                score = value;
            }
        }

        public int Display
        {
            get
            {
                return display;
            }
        }

        public DisplayScore()
        {
            score = 0;
            display = 0;
            displayInc = 0;
        }

        public void Reset(int score)
        {
            this.score = score;
            this.display = score;
            this.displayInc = 0;
        }

        /// <summary>
        /// Takes the larger of the step the gap calls for and the previous step, then clamps any
        /// overshoot. For example, score 12345 from 0 steps by 1000 up to 12000, keeps stepping by
        /// 1000 to 13000, and is clamped to 12345. A score set below the display pulls the display
        /// down at once.
        /// </summary>
        public void Update()
        {
            int diff = score - display;

            if (diff > 0)
            {
                if (diff >= 10000 || displayInc >= 1000)
                {
                    displayInc = 1000;
                }
                else if (diff >= 1000 || displayInc >= 100)
                {
                    displayInc = 100;
                }
                else if (diff >= 100 || displayInc >= 10)
                {
                    displayInc = 10;
                }
                else
                {
                    displayInc = 1;
                }
                display += displayInc;
            }
            if (display > score)
            {
                display = score;
                displayInc = 0;
            }
        }
    }
}
