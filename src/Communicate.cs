/*
 * Holds mutable state that other code writes and reads: remaining objective counts, a task mask, a
 * display time, notification flags, arrow and crosshair values, and a Results record for a
 * finished challenge. Update clears the ready, count, arrow, fade, not-complete and crosshair
 * flags along with the ready time and count. Reset zeroes the arrow angles and the crosshair
 * position and distance. Neither touches the counts, task mask, time or results, so whatever sets
 * those must also clear them.
 */
using System;
using Microsoft.Xna.Framework;

namespace SelteRa
{
    public class Communicate
    {
        // Stats

        private Challenge.TaskMasks taskMask = Challenge.TaskMasks.None;

        /// <summary>
        /// Counts of outstanding objectives; they keep their last assigned value through both Reset
        /// and Update.
        /// </summary>
        private int starsRemaining = 0;
        private int hoopsRemaining = 0;
        private int targetsRemaining = 0;
        private int touchpadsRemaining = 0;
        private int hoverpadsRemaining = 0;

        // Notifications

        public DisplayTime Time
        {
            get { return time; }
            set { time = value; }
        }
        private DisplayTime time = new DisplayTime();

        public Challenge.TaskMasks TaskMask
        {
            get { return taskMask; }
            set { taskMask = value; }
        }

        public int StarsRemaining
        {
            get { return starsRemaining; }
            set { starsRemaining = value; }
        }

        public int HoopsRemaining
        {
            get { return hoopsRemaining; }
            set { hoopsRemaining = value; }
        }

        public int TargetsRemaining
        {
            get { return targetsRemaining; }
            set { targetsRemaining = value; }
        }

        public int TouchPadsRemaining
        {
            get { return touchpadsRemaining; }
            set { touchpadsRemaining = value; }
        }

        public int HoverPadsRemaining
        {
            get { return hoverpadsRemaining; }
            set { hoverpadsRemaining = value; }
        }

        /// <summary>
        /// Cleared by every Update call, like the other notification flags, so a writer must set it
        /// again after each Update for it to read as true.
        /// </summary>
        private bool showReady = false;

        public bool ShowReady
        {
            get { return showReady; }
            set { showReady = value; }
        }

        private float readytime = 0.0f;

        public float ReadyTime
        {
            get { return readytime; }
            set { readytime = value; }
        }

        private bool showCount = false;

        public bool ShowCount
        {
            get { return showCount; }
            set { showCount = value; }
        }
        private int count = 0;

        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        private bool arrowEnabled = false;

        public bool ArrowEnabled
        {
            get { return arrowEnabled; }
            set { arrowEnabled = value; }
        }
        private bool arrowSnapToDirection = false;

        public bool ArrowSnapToDirection
        {
            get { return arrowSnapToDirection; }
            set { arrowSnapToDirection = value; }
        }
        /// <summary>
        /// Reset zeroes this together with currArrowAngle, and the up/down pair likewise; Update
        /// leaves all four angles alone.
        /// </summary>
        private float arrowAngle = 0.0f;

        public float ArrowAngle
        {
            get { return arrowAngle; }
            set { arrowAngle = value; }
        }
        private float currArrowAngle = 0.0f;

        public float CurrArrowAngle
        {
            get { return currArrowAngle; }
            set { currArrowAngle = value; }
        }
        private float arrowUpDownAngle = 0.0f;

        public float ArrowUpDownAngle
        {
            get { return arrowUpDownAngle; }
            set { arrowUpDownAngle = value; }
        }
        private float currArrowUpDownAngle = 0.0f;

        public float CurrArrowUpDownAngle
        {
            get { return currArrowUpDownAngle; }
            set { currArrowUpDownAngle = value; }
        }

        /// <summary>
        /// Starts at -1 and Reset restores -1; Update does not touch it or crosshair.
        /// </summary>
        private float crosshairDist = -1.0f;

        public float CrosshairDist
        {
            get { return crosshairDist; }
            set { crosshairDist = value; }
        }
        private Vector3 crosshair = Vector3.Zero;

        public Vector3 Crosshair
        {
            get { return crosshair; }
            set { crosshair = value; }
        }

        private bool fadeouter = false;

        public bool FadeOuter
        {
            get { return fadeouter; }
            set { fadeouter = value; }
        }

        private bool showNotComplete = false;

        public bool ShowNotComplete
        {
            get { return showNotComplete; }
            set { showNotComplete = value; }
        }

        private bool showCrosshair = false;

        public bool ShowCrosshair
        {
            get { return showCrosshair; }
            set { showCrosshair = value; }
        }

        /// <summary>
        /// Replaced whole through the setter or edited field by field; neither Reset nor Update
        /// clears it.
        /// </summary>
        private Results result = new Results();

        public Results Result
        {
            get { return result; }
            set { result = value; }
        }

        public class Results
        {
            // Challenge Results

            public ResultMasks ResultMask = ResultMasks.None;

            public int Landing = 0;
            public int Score = 0;

            public DisplayTime Time = new DisplayTime();
            public DisplayTime PrevBestTime = new DisplayTime();
            public DisplayTime NewBestTime = new DisplayTime();

            public int PrevHighScore = 0;
            public int NewHighScore = 0;

            public Challenge.Awards Award = Challenge.Awards.None;
        }

        /// <summary>
        /// Bit flags that combine with |: NewBestTime | NewAward gives 1 | 4 = 5, and &amp;
        /// isolates each one.
        /// </summary>
        [Flags]
        public enum ResultMasks
        {
            None = 0,

            NewBestTime = (1 << 0),
            NewHighScore = (1 << 1),
            NewAward = (1 << 2)
        }

        #region Public Methods

        /// <summary>
        /// Only showCrosshair is cleared among the flags; call Update as well to clear the others.
        /// </summary>
        public void Reset()
        {
            arrowAngle = currArrowAngle = 0.0f;
            arrowUpDownAngle = currArrowUpDownAngle = 0.0f;

            crosshairDist = -1.0f;
            crosshair = Vector3.Zero;

            showCrosshair = false;
        }

        public void Update()
        {
            showReady = false;
            readytime = 0.0f;

            showCount = false;
            count = 0;

            arrowEnabled = false;
            arrowSnapToDirection = false;

            fadeouter = false;

            showNotComplete = false;

            // Goes through the property, which writes the same field that Reset clears directly.
            ShowCrosshair = false;
        }

        #endregion
    }
}
