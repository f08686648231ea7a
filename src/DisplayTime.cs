/*
 * Keeps a float time that each Update call advances by Game.updateTimeScale while enabled. ToParts
 * reads the value as seconds and splits it into minutes, whole seconds and hundredths, which
 * TimeRounded and DebugToString then use.
 */
#region Using Statements
#endregion

namespace SelteRa
{
    public class DisplayTime
    {
        public const float MaxTime = 1000 * 6;

        float time;
        public float Time 
        {
            get { return time; }
            set { time = value; }
        }

        public string Display
        {
            get { return ToString(); }
        }

        bool enabled;
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }

        /// <summary>
        /// Truncates and does not round: 125.37 gives 2, 5 and 37. Any time at or over MaxTime
        /// (6000, which is 100 minutes) reports 100, 0 and 0.
        /// </summary>
        public static void ToParts(float time, out int nMins, out int nSecs, out int nFracSecs)
        {
            if (time >= MaxTime)
            {
                nMins = 100;
                nSecs = 0;
                nFracSecs = 0;
                return;
            }

            nMins = (int)(time / 60);
            time -= 60 * nMins;
            nSecs = (int)time;
            time -= nSecs;
            nFracSecs = (int)(time * 100);
        }

        public DisplayTime()
        {
            time = 0;
            enabled = true;
        }

        // Update timer
        public void Update()
        {
            if (enabled)
                time += 1 * Game.updateTimeScale;
        }

        /// <summary>
        /// Rebuilds seconds from the parts, so digits past hundredths are dropped (125.378 gives
        /// 125.37) and the result tops out at 6000.
        /// </summary>
        public float TimeRounded()
        {
            int nMins,nSecs, nFracSecs;
            ToParts(time, out nMins, out nSecs, out nFracSecs);
            return (nMins*60) + nSecs + (nFracSecs/100f);
        }

        /// <summary>
        /// Nothing is zero-padded, so 2 minutes, 5 seconds and 5 hundredths prints as 2:5.5.
        /// </summary>
        public string DebugToString()
        {
            int nMins,nSecs, nFracSecs;
            ToParts(time, out nMins, out nSecs,out nFracSecs );
            return nMins + ":" + nSecs + "." + nFracSecs;
        }

    }
}
