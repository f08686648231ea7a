/*
 * Recognises button sequences pressed on the menu controls of any of the four players, and toggles
 * an unlock cheat when a sequence is completed. Update polls debounced menu inputs and feeds each
 * press to CheckButton, which advances every cheat's Code in parallel. A pause longer than Timeout
 * rewinds all progress. A completed sequence flips that cheat's Enabled flag and starts a timed
 * message that Draw shows. GetBits answers whether an unlock bit is still locked, reporting
 * cheat-covered bits as unlocked; while the game is in trial mode, nothing advances and no cheat
 * applies.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace SelteRa
{
    public class CheatCode
    {

        //
        // Constants
        // /////////

        private const float TimeDisplayText = 3.0f;
        /// <summary>
        /// Both constants are in the units of Game.updateTimeScale: a message stays up for 3.0 of
        /// them, and progress rewinds once more than 1.0 passes without a press.
        /// </summary>
        private const float Timeout = 1.0f;

        /// <summary>
        /// Each value indexes the codes array; Num is the count that sizes the array and bounds
        /// every loop over it.
        /// </summary>
        public enum Cheats
        {
            UnlockAllHelicopters,
            UnlockAllRooms,
            UnlockAllChallenges,

            Num
        }

        //
        // Constructors
        // ////////////

        public CheatCode()
        {
            // Offset (0, -20) from a point flagged centre-x and bottom; Draw places the message
            // relative to it.
            this.referenceCheats = new HUDReference(0, -20, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDBottom);

            // The sequence arrays passed below are field initializers, which C# runs before this
            // body, so they are already filled.
            this.codes = new Code[(int)Cheats.Num];
            this.codes[(int)Cheats.UnlockAllHelicopters] = new Code(this.unlockAllHelicopters, "Unlock All Helicopters Cheat");
            this.codes[(int)Cheats.UnlockAllRooms] = new Code(this.unlockAllRooms, "Unlock All Rooms Cheat");
            this.codes[(int)Cheats.UnlockAllChallenges] = new Code(this.unlockAllChallenges, "Unlock All Challenges Cheat");

            this.Reset();
            this.ResetDisplayText();
        }

        //
        // Methods
        // ///////

        private void Reset()
        {
            // Rewinds every sequence to its first button without touching Enabled, so cheats
            // already on stay on.
            for (int a = 0; a < (int)Cheats.Num; a++)
            {
                this.codes[a].ButtonIndex = 0;
            }
        }

        public void ResetDisplayText()
        {
            // Draw needs both a non-null text and a positive time, so clearing either hides the
            // message.
            this.displayText = null;
            this.displayTime = 0;
        }

        /// <summary>
        /// Builds the label plus the new state, e.g. "Unlock All Rooms Cheat Enabled", and restarts
        /// the 3.0 display time.
        /// </summary>
        private void SetDisplayText(Code code)
        {
            this.displayText = code.Text;
            this.displayText += (code.Enabled ? " Enabled" : " Disabled");
            this.displayTime = TimeDisplayText;
        }

        public bool CheatEnabled()
        {
            for (int a = 0; a < (int)Cheats.Num; a++)
            {
                if (this.codes[a].Enabled) return true;
            }

            return false;
        }

        /// <summary>
        /// One press is tested against every code independently, so it can advance several
        /// sequences at once. A match moves ButtonIndex on; reaching the array length toggles
        /// Enabled, rewinds and sets the message, so if two codes finish on one press the later
        /// entry's text wins. A mismatch rewinds to 0 without re-testing that press as the first
        /// button. Example: Select four times leaves unlockAllHelicopters at index 0, because Back
        /// was expected fourth.
        /// </summary>
        private void CheckButton(ActionInput.Inputs button)
        {
            Code code;

            for (int a = 0; a < (int)Cheats.Num; a++)
            {
                code = this.codes[a];
                if (code.Buttons[code.ButtonIndex] == button)
                {
                    ++code.ButtonIndex;
                    if (code.ButtonIndex >= code.Buttons.Length)
                    {
                        code.Enabled = !code.Enabled;
                        code.ButtonIndex = 0;
                        this.SetDisplayText(code);
                    }
                }
                else
                {
                    code.ButtonIndex = 0;
                }
            }

            // Any press, matching or not, restarts the timeout clock.
            this.time = 0.0f;
        }

        public void Update()
        {
            // Refreshed before the trial check so the anchor updates even in trial mode.
            this.referenceCheats.Update();
            // In trial mode no input is read, and neither the timeout nor the message timer
            // advances.
            if (Guide.IsTrialMode) return;

            // PlayerIndex One to Four (0 to 3) all feed the same shared progress; buttons pressed
            // in one frame are fed in the fixed order below.
            for (int loop = 0; loop <= 3; loop++)
            {
                if (Program.Game.ActionInput.Debounce((PlayerIndex)loop, ActionInput.Inputs.MenuUp))
                {
                    this.CheckButton(ActionInput.Inputs.MenuUp);
                }
                if (Program.Game.ActionInput.Debounce((PlayerIndex)loop, ActionInput.Inputs.MenuDown))
                {
                    this.CheckButton(ActionInput.Inputs.MenuDown);
                }
                if (Program.Game.ActionInput.Debounce((PlayerIndex)loop, ActionInput.Inputs.MenuLeft))
                {
                    this.CheckButton(ActionInput.Inputs.MenuLeft);
                }
                if (Program.Game.ActionInput.Debounce((PlayerIndex)loop, ActionInput.Inputs.MenuRight))
                {
                    this.CheckButton(ActionInput.Inputs.MenuRight);
                }

                if (Program.Game.ActionInput.Debounce((PlayerIndex)loop, ActionInput.Inputs.MenuSelect))
                {
                    this.CheckButton(ActionInput.Inputs.MenuSelect);
                }
                if (Program.Game.ActionInput.Debounce((PlayerIndex)loop, ActionInput.Inputs.MenuBack))
                {
                    this.CheckButton(ActionInput.Inputs.MenuBack);
                }
                if (Program.Game.ActionInput.Debounce((PlayerIndex)loop, ActionInput.Inputs.MenuX))
                {
                    this.CheckButton(ActionInput.Inputs.MenuX);
                }
                if (Program.Game.ActionInput.Debounce((PlayerIndex)loop, ActionInput.Inputs.MenuY))
                {
                    this.CheckButton(ActionInput.Inputs.MenuY);
                }
            }

            // Once the total passes Timeout, Reset runs every frame until a press zeroes time in
            // CheckButton.
            if ((this.time += Game.updateTimeScale) > Timeout) this.Reset();

            this.displayTime -= Game.updateTimeScale;
            if (this.displayTime < 0.0f) this.displayTime = 0.0f;
        }

        public void Draw()
        {
            if (this.displayTime > 1e-05f
                && this.displayText != null)
            {
                Font fontMain = Program.Game.Fonts.FontMain;
                Font fontMainOutline = Program.Game.Fonts.FontMainOutline;

                // The outline is drawn first and the main font over it at the same anchor, giving
                // bordered text.
                fontMainOutline.DrawString(
                    Program.Game.SpriteBatch,
                    this.displayText,
                    Point.Zero,
                    Font.JustifyMasks.CentreX,
                    this.referenceCheats);
                fontMain.DrawString(
                    Program.Game.SpriteBatch,
                    this.displayText,
                    Point.Zero,
                    Font.JustifyMasks.CentreX,
                    this.referenceCheats);
            }
        }

        /// <summary>
        /// Returns true when the bit should count as locked. Outside trial mode an enabled cheat
        /// overrides the listed bits: two helicopter bits, four room bits, and three challenge bits
        /// for each group 1 to 5. Otherwise a bit is locked only when it is not None and
        /// Program.Game.Bitlist.GetBits gives 0 for it, so Bits.None always reads as unlocked.
        /// </summary>
        public bool GetBits(Bitlist.Bits bitlistLocked)
        {
            if (!Guide.IsTrialMode)
            {
                if (bitlistLocked == Bitlist.Bits.UnlockedHelicopter2
                    || bitlistLocked == Bitlist.Bits.UnlockedHelicopter3)
                {
                    if (this.codes[(int)Cheats.UnlockAllHelicopters].Enabled) return false;
                }
                if (bitlistLocked == Bitlist.Bits.UnlockedRoom1
                    || bitlistLocked == Bitlist.Bits.UnlockedRoom2
                    || bitlistLocked == Bitlist.Bits.UnlockedRoom3
                    || bitlistLocked == Bitlist.Bits.UnlockedRoom4)
                {
                    if (this.codes[(int)Cheats.UnlockAllRooms].Enabled) return false;
                }
                if (bitlistLocked == Bitlist.Bits.UnlockedChallenge14
                    || bitlistLocked == Bitlist.Bits.UnlockedChallenge15
                    || bitlistLocked == Bitlist.Bits.UnlockedChallenge1Bonus)
                {
                    if (this.codes[(int)Cheats.UnlockAllChallenges].Enabled) return false;
                }
                if (bitlistLocked == Bitlist.Bits.UnlockedChallenge24
                    || bitlistLocked == Bitlist.Bits.UnlockedChallenge25
                    || bitlistLocked == Bitlist.Bits.UnlockedChallenge2Bonus)
                {
                    if (this.codes[(int)Cheats.UnlockAllChallenges].Enabled) return false;
                }
                if (bitlistLocked == Bitlist.Bits.UnlockedChallenge34
                    || bitlistLocked == Bitlist.Bits.UnlockedChallenge35
                    || bitlistLocked == Bitlist.Bits.UnlockedChallenge3Bonus)
                {
                    if (this.codes[(int)Cheats.UnlockAllChallenges].Enabled) return false;
                }
                if (bitlistLocked == Bitlist.Bits.UnlockedChallenge44
                    || bitlistLocked == Bitlist.Bits.UnlockedChallenge45
                    || bitlistLocked == Bitlist.Bits.UnlockedChallenge4Bonus)
                {
                    if (this.codes[(int)Cheats.UnlockAllChallenges].Enabled) return false;
                }
                if (bitlistLocked == Bitlist.Bits.UnlockedChallenge54
                    || bitlistLocked == Bitlist.Bits.UnlockedChallenge55
                    || bitlistLocked == Bitlist.Bits.UnlockedChallenge5Bonus)
                {
                    if (this.codes[(int)Cheats.UnlockAllChallenges].Enabled) return false;
                }
            }

            if (bitlistLocked != Bitlist.Bits.None
                && Program.Game.Bitlist.GetBits(bitlistLocked) == 0) return true;
            return false;
        }

        //
        // Accessors
        // /////////

        public Code[] Codes
        {
            // Returns the live array, so callers can change Enabled or progress directly.
            get { return this.codes; }
        }

        //
        // Fields
        // ////// 

        // Cheats:

        private ActionInput.Inputs[] unlockAllHelicopters = new ActionInput.Inputs[] {
            ActionInput.Inputs.MenuSelect,
            ActionInput.Inputs.MenuSelect,
            ActionInput.Inputs.MenuSelect,
            ActionInput.Inputs.MenuBack,
            ActionInput.Inputs.MenuX,
            ActionInput.Inputs.MenuSelect
        };

        private ActionInput.Inputs[] unlockAllRooms = new ActionInput.Inputs[] {
            ActionInput.Inputs.MenuX,
            ActionInput.Inputs.MenuX,
            ActionInput.Inputs.MenuBack,
            ActionInput.Inputs.MenuBack,
            ActionInput.Inputs.MenuY,
            ActionInput.Inputs.MenuSelect
        };

        private ActionInput.Inputs[] unlockAllChallenges = new ActionInput.Inputs[] {
            ActionInput.Inputs.MenuBack,
            ActionInput.Inputs.MenuBack,
            ActionInput.Inputs.MenuY,
            ActionInput.Inputs.MenuSelect,
            ActionInput.Inputs.MenuX,
            ActionInput.Inputs.MenuX
        };

        private HUDReference referenceCheats;
        private Code[] codes;
        /// <summary>
        /// Update time gathered since the last press seen by CheckButton.
        /// </summary>
        private float time;
        private string displayText;
        /// <summary>
        /// Counts down in Update; the message shows while it is above zero.
        /// </summary>
        private float displayTime;


       

        /// <summary>
        /// One cheat's sequence (stored as passed, not copied), the index of the next expected
        /// button, its on/off state and its message label.
        /// </summary>
        public class Code
        {

            public Code(ActionInput.Inputs[] buttons, string text)
            {
                this.buttons = buttons;
                this.buttonIndex = 0;
                this.enabled = false;
                this.text = text;
            }


            public ActionInput.Inputs[] Buttons
            {
                get { return this.buttons; }
            }

            /// <summary>
            /// CheckButton keeps this between 0 and Buttons.Length - 1 and indexes Buttons with it,
            /// so an outside value beyond that range makes the next press throw.
            /// </summary>
            public int ButtonIndex
            {
                get { return this.buttonIndex; }
                set { this.buttonIndex = value; }
            }

            public bool Enabled
            {
                get { return this.enabled; }
                set { this.enabled = value; }
            }

            public string Text
            {
                get { return this.text; }
            }


            private ActionInput.Inputs[] buttons;
            private int buttonIndex;
            private bool enabled;
            private string text;
        }
    }




}
