/*
 * Shows a yes/no confirmation question as a menu page: the question is split into lines inside an
 * outlined box, with two options laid out side by side below it. The constructor builds the two
 * options and two screen anchors, then calls Set with the exit prompt, so the box has text before
 * it is ever drawn. Callers choose the question with Set, which replaces the split lines and
 * resets the option names and status-bar icons. While Hidden is true the page neither runs the
 * base update nor draws, but its anchors still update.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using SelteRa;

namespace SelteRa
{
    public class MenuPageMessageBox : MenuPage
    {
        /// <summary>
        /// Chooses which question Set shows; every value gets its own prompt string, and all of
        /// them share the Yes and No options.
        /// </summary>
        public enum Texts
        {
            MainMenu,
            RestartChallenge,
            SelectNewChallenge,
            SelectRoom,
            SelectHelicopter,
            Exit,
        }

        /// <summary>
        /// The order matches the Options array built in the constructor, with Yes at index 0 and No
        /// at index 1.
        /// </summary>
        public enum Items
        {
            Yes,
            No,
        }

        /// <summary>
        /// Unlike Texts, this starts with a None value, so a default instance holds None rather
        /// than a prompt.
        /// </summary>
        public enum References
        {
            None,
            MainMenu,
            RestartChallenge,
            SelectNewChallenge,
            SelectRoom,
            SelectHelicopter,
            Exit,
        }
        
        private const string textYes = "Yes";
        private const string textNo = "No";

        /// <summary>
        /// Each prompt already breaks after its first clause; Set passes it to SplitText with a
        /// width of 600, the same width Draw uses for the surrounding box.
        /// </summary>
        private string textMainMenu = "Are you sure you want to\nexit to the main menu?";
        private string textRestartChallenge = "Are you sure you want to\nrestart the challenge?";
        private string textSelectNewChallenge = "Are you sure you want to\nselect a new challenge?";
        private string textSelectRoom = "Are you sure you want to\nselect a new room?";
        private string textSelectHelicopter = "Are you sure you want to\nselect a new helicopter?";
        private string textExit = "Are you sure you want to\nexit from the game?";

        private HUDReference referenceQuestion;
        private HUDReference referenceOptions;

        private bool hidden = false;

        public bool Hidden
        {
            get { return this.hidden; }
            set { this.hidden = value; }
        }

        /// <summary>
        /// Split question text; every Set call rebuilds it, and Draw reads it for both the outline
        /// pass and the fill pass.
        /// </summary>
        private List<string> lines;

        public MenuPageMessageBox()
        {
            this.Name = null;

            this.Options = new Option[2];
            this.Options[0] = new Option(textYes);
            this.Options[1] = new Option(textNo);
            
            this.IconMask = MenuStatusbar.IconMasks.Back | MenuStatusbar.IconMasks.Select;
            this.FlagMask = OptionList.FlagMasks.Horizontal;

            // The question anchor is centred horizontally, 154 units below the HUD top; the
            // options anchor is 78 units lower and offset 126 units left of centre.
            this.referenceQuestion = new HUDReference(0, 154,
                HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDTop);
            this.referenceOptions = new HUDReference(-126, 232,
                HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDTop);
            
            // Loads a default prompt so that lines is never null when Draw first runs.
            this.Set(Texts.Exit);
        }

        public void Set(Texts text)
        {
            // A new list is made on each call, so the previous prompt's lines are dropped rather
            // than appended to; a value outside the enum leaves the list empty and the options
            // unchanged.
            this.lines = new List<string>();
            
            switch (text)
            {
                case Texts.MainMenu:
                {
                    Program.Game.Fonts.FontMain.SplitText(this.textMainMenu, this.lines, 600);
                
                    // Option names and icons are reset in every case, so a caller that changed
                    // them for an earlier prompt gets Yes, No and the Back and Select icons back.
                    this.Options[0].Name = textYes;
                    this.Options[1].Name = textNo;
                
                    this.IconMask = MenuStatusbar.IconMasks.Back | MenuStatusbar.IconMasks.Select;
                }
                break;

                case Texts.RestartChallenge:
                {
                    Program.Game.Fonts.FontMain.SplitText(this.textRestartChallenge, this.lines, 600);

                    this.Options[0].Name = textYes;
                    this.Options[1].Name = textNo;

                    this.IconMask = MenuStatusbar.IconMasks.Back | MenuStatusbar.IconMasks.Select;
                }
                break;
                    
                case Texts.SelectNewChallenge:
                {
                    Program.Game.Fonts.FontMain.SplitText(this.textSelectNewChallenge, this.lines, 600);

                    this.Options[0].Name = textYes;
                    this.Options[1].Name = textNo;

                    this.IconMask = MenuStatusbar.IconMasks.Back | MenuStatusbar.IconMasks.Select;
                }
                break;

                case Texts.SelectRoom:
                {
                    Program.Game.Fonts.FontMain.SplitText(this.textSelectRoom, this.lines, 600);

                    this.Options[0].Name = textYes;
                    this.Options[1].Name = textNo;

                    this.IconMask = MenuStatusbar.IconMasks.Back | MenuStatusbar.IconMasks.Select;
                }
                break;

                case Texts.SelectHelicopter:
                {
                    Program.Game.Fonts.FontMain.SplitText(this.textSelectHelicopter, this.lines, 600);

                    this.Options[0].Name = textYes;
                    this.Options[1].Name = textNo;

                    this.IconMask = MenuStatusbar.IconMasks.Back | MenuStatusbar.IconMasks.Select;
                }
                break;

                case Texts.Exit:
                {
                    Program.Game.Fonts.FontMain.SplitText(this.textExit, this.lines, 600);
                
                    this.Options[0].Name = textYes;
                    this.Options[1].Name = textNo;

                    this.IconMask = MenuStatusbar.IconMasks.Back | MenuStatusbar.IconMasks.Select;
                    }
                break;
            }
        }

        /// <summary>
        /// referenceQuestion and referenceOptions are updated even while hidden, so their positions
        /// are current when the box is shown again.
        /// </summary>
        public override OptionList.SoundMasks Update(int playerIndexSet)
        {
            this.referenceQuestion.Update();
            this.referenceOptions.Update();
            
            if (this.hidden)
            {
                // Returning None while hidden skips base.Update completely and reports that no
                // sound is wanted.
                return OptionList.SoundMasks.None;
            }
            return base.Update(playerIndexSet);
        }

        public override void Draw(HUDReference referenceMenu, HUDReference referenceMenuSettings)
        {
            if (this.hidden)
            {
                return;
            }
            
            Font font = Program.Game.Fonts.FontMain;
            Font fontOutline = Program.Game.Fonts.FontMainOutline;

            // The box is drawn first so the options and text are drawn over it.
            Program.Game.Menu.DrawSurround(this.referenceQuestion, 600, 3, ResourceTextures.Assets.Gradient8,
                Menu.SurroundMasks.OutlineBox);

            base.DrawHorizontalOptions(this.referenceOptions, referenceMenuSettings);

            // The outline font is drawn before the main font with the same lines, offset and
            // spacing, so the fill lands exactly on top of its outline.
            fontOutline.DrawLines(Program.Game.SpriteBatch, this.lines, new Point(0, -8), 36, Font.JustifyMasks.CentreX,
                this.referenceQuestion);
            font.DrawLines(Program.Game.SpriteBatch, this.lines, new Point(0, -8), 36, Font.JustifyMasks.CentreX,
                this.referenceQuestion);
        }
    }
}
