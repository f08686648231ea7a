/*
 * Holds a fixed number of string slots and shows one at a time, moving on every DelayCycle units
 * of Game.updateTimeScale. Add fills the first free slot and ignores text once all are used; Reset
 * frees every slot and rewinds the timers. With Flash set, Text returns an empty string during the
 * last quarter of each one-unit flash period.
 */
namespace SelteRa
{
    public class StringCycle
    {
        public const float DelayCycle = 2.0f;
        //
        // Constructors
        // ////////////

        public StringCycle(int count)
        {
            this.cycle = new Cycle[count];
            for (int loop = 0; loop < count; loop++) this.cycle[loop] = new Cycle();
            this.cycleIndex = 0;
            this.time = 0;
            this.flashtime = 0;
        }

        //
        // Methods
        // ///////

        public void Reset()
        {
            for (int loop = 0; loop < (this.cycle == null ? 0 : this.cycle.Length); loop++)
            {
                this.cycle[loop].Used = false;
            }
            this.cycleIndex = 0;
            this.time = 0;
            this.flashtime = 0;
        }

        public bool Empty()
        {
            if (this.cycle != null)
            {
                // Slot 0 alone suffices because Add fills slots in order and Reset clears them
                // all.
                if (!this.cycle[0].Used) return true;
                return false;
            }
            return true;
        }

        public void Add(string text)
        {
            for (int loop = 0; loop < (this.cycle == null ? 0 : this.cycle.Length); loop++)
            {
                if (!this.cycle[loop].Used)
                {
                    this.cycle[loop].Text = text;
                    this.cycle[loop].Used = true;
                    return;
                }
            }
        }

        public void Update()
        {
            this.time += (1 * Game.updateTimeScale);
            if (this.time >= DelayCycle)
            {
                this.time = 0;
                if (this.cycle != null)
                {
                    ++this.cycleIndex;
                    if (this.cycleIndex >= this.cycle.Length) this.cycleIndex = 0;
                    // Wrapping on the end or an unused slot makes only the filled prefix cycle;
                    // e.g. four slots with two used show 0, 1, 0, 1.
                    if (!this.cycle[this.cycleIndex].Used) this.cycleIndex = 0;
                }
            }

            this.flashtime += (1 * Game.updateTimeScale);
            // flashtime runs 0 to 1 and restarts, giving Text its blank window from 0.75 to 1.0.
            if (this.flashtime > 1) this.flashtime = 0;
        }

        public string Text()
        {
            if (this.cycle == null) return null;
            if (!this.cycle[this.cycleIndex].Used) return null;

            if (this.flash && this.flashtime >= 0.75f
                && this.flashtime <= 1.00f)
            {
                // Empty rather than null, since null means no message at all.
                return this.emptyString;
            }
            return this.cycle[this.cycleIndex].Text;
        }


        //
        // Accessors
        // /////////

        public float Time
        {
            get { return this.time; }
            set { this.time = value; }
        }

        public bool Flash
        {
            get { return this.flash; }
            set { this.flash = value; }
        }


        //
        // Fields
        // ////// 

        private Cycle[] cycle;
        private int cycleIndex;
        private float time;

        private float flashtime;
        private bool flash;

        //
        // Helper class
        // ///////// ///

        private class Cycle
        {
            public string Text;
            public bool Used;
        }


        // Misc

        private string emptyString = "";
    }

}
