/*
 * Shows and applies the gamepad layouts for the player's flight controls. Four layouts are kept as
 * Configuration entries, each pairing a display name, a ButtonMasks set of controller parts to
 * highlight and a table of labels indexed by ButtonNames. The page's options are hidden and laid
 * out horizontally, so the active option only picks which configuration Draw renders: a controller
 * picture with highlighted parts and labels, the layout name and left/right arrows.
 * SetConfiguration writes the chosen layout into Program.Game.GameDetails.ControlType and rebinds
 * four player actions, and Reset copies that stored type back into ActiveOption. Update refreshes
 * the HUD anchors that Draw then reads.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SelteRa
{
    /// <summary>
    /// MenuPageControls
    /// </summary>
    public class MenuPageControls : MenuPage
    {
        /// <summary>
        /// Label nudges: left-side labels are right-justified and end 7 left of their anchor,
        /// right-side labels start 4 right of it, and every label moves 6 down.
        /// </summary>
        private const int textXL = -7;
        private const int textXR = 4;
        private const int textY = 6;

        /// <summary>
        /// Standard is value 0, the first entry of both Options and configurations.
        /// </summary>
        public const int DefaultControlType = (int)ControlTypes.Standard;
        /// <summary>
        /// Each value indexes Options, configurations and the switch in SetConfiguration, and Num
        /// (4) sizes the configurations array, so a new layout needs an entry in all of them.
        /// </summary>
        public enum ControlTypes
        {
            Standard,
            StandardMirror,
            RCControl,
            RCControlMirror,
            Num,
        }
        /// <summary>
        /// One bit per highlight sprite Draw can show, in the same order as ButtonNames, so bit 1
        /// &lt;&lt; n belongs to row n of a label table.
        /// </summary>
        [Flags]
        public enum ButtonMasks
        {
            ControllerLeftLR = 1 << 0,
            ControllerLeftUD = 1 << 1,
            ControllerLeftU = 1 << 2,
            ControllerRightLR = 1 << 3,
            ControllerRightUD = 1 << 4,
            ControllerRightU = 1 << 5,
            ControllerTrigger = 1 << 6,

            /// <summary>
            /// Each layout mask holds only one of the two pieces per stick that share a sprite spot
            /// (LeftUD or LeftU, RightUD or RightU), so overlapping highlights never draw together.
            /// RCControl_ButtonMask has the same bits as StandardMirror_ButtonMask, and
            /// RCControlMirror_ButtonMask the same bits as Standard_ButtonMask.
            /// </summary>
            Standard_ButtonMask = ControllerLeftLR | ControllerLeftUD | ControllerRightLR | ControllerRightU | ControllerTrigger,
            StandardMirror_ButtonMask = ControllerRightLR | ControllerRightUD | ControllerLeftLR | ControllerLeftU | ControllerTrigger,
            RCControl_ButtonMask = ControllerRightLR | ControllerRightUD | ControllerLeftLR | ControllerLeftU | ControllerTrigger,
            RCControlMirror_ButtonMask = ControllerLeftLR | ControllerLeftUD | ControllerRightLR | ControllerRightU | ControllerTrigger,
        }
        /// <summary>
        /// Row indices into the label tables, in the same order as the ButtonMasks bits.
        /// </summary>
        public enum ButtonNames
        {
            ControllerLeftLR,
            ControllerLeftUD,
            ControllerLeftU,
            ControllerRightLR,
            ControllerRightUD,
            ControllerRightU,
            ControllerTrigger,
        };

        /// <summary>
        /// Each row is first line, then an optional second line; a non-null second line makes the
        /// draw helpers stack two lines. Rows holding "" belong to parts whose mask bit this layout
        /// leaves clear, so Draw never reaches them. Here Turn is on LeftLR, Nose on LeftUD, Tilt
        /// on RightLR, Throttle on RightU and Shoot on the trigger, matching the Standard bindings
        /// in SetConfiguration.
        /// </summary>
        private string[,] Standard_ButtonNames = new string[7, 2]
        {
            { "Turn",               "Left/Right" },      //Controller
            { "Nose",               "Up/Down" },
            { "", null },
            { "Tilt",               "Left/Right" },
            { "", null },
            { "Throttle",           null },
            { "Shoot",              null },
        };

        /// <summary>
        /// Mirror of Standard: Tilt and Throttle move to the left stick, Turn and Nose to the
        /// right.
        /// </summary>
        private string[,] StandardMirror_ButtonNames = new string[7, 2]
        {
            { "Tilt",               "Left/Right" },
            { "", null },
            { "Throttle",           null },
            { "Turn",               "Left/Right" },
            { "Nose",               "Up/Down" },
            { "", null },
            { "Shoot",              null },
        };

        /// <summary>
        /// Turn and Throttle on the left stick, Tilt and Nose on the right.
        /// </summary>
        private string[,] RCControl_ButtonNames = new string[7, 2]
        {
            { "Turn",               "Left/Right" },
            { "", null },
            { "Throttle",           null },
            { "Tilt",               "Left/Right" },
            { "Nose",               "Up/Down" },
            { "", null },
            { "Shoot",              null },
        };

        /// <summary>
        /// Mirror of RCControl: Tilt and Nose on the left stick, Turn and Throttle on the right.
        /// </summary>
        private string[,] RCControlMirror_ButtonNames = new string[7, 2]
        {
            { "Tilt",               "Left/Right" },
            { "Nose",               "Up/Down" },
            { "", null },
            { "Turn",               "Left/Right" },
            { "", null },
            { "Throttle",           null },
            { "Shoot",              null },
        };
        /// <summary>
        /// Everything Draw needs for one layout; there is one instance per ControlTypes value,
        /// looked up by ActiveOption.
        /// </summary>
        private class Configuration
        {
            public string Name;
            public ButtonMasks ButtonMask;
            public string[,] ButtonNames;
            public Configuration(string name, ButtonMasks buttonMask, string[,] buttonNames)
            {
                this.Name = name;
                this.ButtonMask = buttonMask;
                this.ButtonNames = buttonNames;
            }
        }
        /// <summary>
        /// Anchors for the controller picture, the layout name and the two arrows; Update refreshes
        /// them each frame before Draw reads them.
        /// </summary>
        private HUDReference referenceGamepad;
        private HUDReference referenceName;
        private HUDReference referenceArrowLeft;
        private HUDReference referenceArrowRight;
        Configuration[] configurations;

        /// <summary>
        /// Constructor
        /// </summary>
        public MenuPageControls()
        {
            this.Name = "Controls";
            this.IconMask = MenuStatusbar.IconMasks.Back | MenuStatusbar.IconMasks.Select;

            // Four options, one per layout, in ControlTypes order so ActiveOption doubles as a
            // configurations index. They are Invisible because Draw shows the active layout's name
            // itself through referenceName.
            this.Options = new Option[4];
            this.Options[(int)ControlTypes.Standard] = new Option("Standard Layout");
            this.Options[(int)ControlTypes.Standard].FlagMask |= Option.FlagMasks.Invisible;
            this.Options[(int)ControlTypes.StandardMirror] = new Option("Standard Layout Mirror");
            this.Options[(int)ControlTypes.StandardMirror].FlagMask |= Option.FlagMasks.Invisible;
            this.Options[(int)ControlTypes.RCControl] = new Option("RC Layout");
            this.Options[(int)ControlTypes.RCControl].FlagMask |= Option.FlagMasks.Invisible;
            this.Options[(int)ControlTypes.RCControlMirror] = new Option("RC Layout Mirror");
            this.Options[(int)ControlTypes.RCControlMirror].FlagMask |= Option.FlagMasks.Invisible;

            this.FlagMask |= OptionList.FlagMasks.Horizontal;
            // With Wrap cleared, the choice stops at the first and last layout, as the arrows show.
            this.FlagMask &= ~OptionList.FlagMasks.Wrap;

            // The controller picture is anchored to the HUD centre, the name to the top-right
            // corner, and each arrow to its side edge at mid-height.
            this.referenceGamepad = new HUDReference(-223, -155, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDCentreY);
            this.referenceName = new HUDReference(0, 60, HUDReference.PointMasks.HUDRight | HUDReference.PointMasks.HUDTop);
            this.referenceArrowLeft = new HUDReference(-20, 75, HUDReference.PointMasks.HUDLeft | HUDReference.PointMasks.HUDCentreY);
            this.referenceArrowRight = new HUDReference(20, 75, HUDReference.PointMasks.HUDRight | HUDReference.PointMasks.HUDCentreY);

            // RCControl and RCControlMirror are given StandardMirror_ButtonMask and
            // Standard_ButtonMask; those carry the same bits as their own RC masks, so the
            // highlighted parts still match their label tables.
            this.configurations = new Configuration[(int)ControlTypes.Num];
            this.configurations[(int)ControlTypes.Standard] = new Configuration("Standard Layout", ButtonMasks.Standard_ButtonMask, this.Standard_ButtonNames);
            this.configurations[(int)ControlTypes.StandardMirror] = new Configuration("Standard Layout Mirror", ButtonMasks.StandardMirror_ButtonMask, this.StandardMirror_ButtonNames);
            this.configurations[(int)ControlTypes.RCControl] = new Configuration("RC Layout", ButtonMasks.StandardMirror_ButtonMask, this.RCControl_ButtonNames);
            this.configurations[(int)ControlTypes.RCControlMirror] = new Configuration("RC Layout Mirror", ButtonMasks.Standard_ButtonMask, this.RCControlMirror_ButtonNames);

            // This writes Standard into GameDetails.ControlType and into the action bindings, so
            // constructing the page overwrites any layout set before it.
            this.SetConfiguration((int)ControlTypes.Standard);
        }
        /// <summary>
        /// Reset
        /// </summary>
        public void Reset()
        {
            // Only the page's selection is restored from the stored type; the action bindings are
            // left as they are.
            this.ActiveOption = (int)Program.Game.GameDetails.ControlType;
        }
        /// <summary>
        /// Update
        /// </summary>
        public override OptionList.SoundMasks Update(int playerIndexSet)
        {
            // Anchors are refreshed before base.Update so the positions Draw reads this frame are
            // current.
            this.referenceGamepad.Update();
            this.referenceName.Update();
            this.referenceArrowLeft.Update();
            this.referenceArrowRight.Update();

            return base.Update(playerIndexSet);
        }
        /// <summary>
        /// DrawString
        /// </summary>
        private void DrawString(int x, int y, Configuration configuration, ButtonNames buttonName)
        {
            // Draws one label without right justification, starting 4 right of x, with the point
            // handed to the font together with referenceGamepad. When a second line exists, y
            // moves up 14 and the second line sits 28 below the first, centring the pair on y. For
            // example, DrawString(460, 269) for Turn puts "Turn" at (464, 261) and "Left/Right" at
            // (464, 289).
            Font fontMain = Program.Game.Fonts.FontMainSmall;
            Font fontMainOutline = Program.Game.Fonts.FontMainSmallOutline;

            string str1 = configuration.ButtonNames[(int)buttonName, 0];
            string str2 = configuration.ButtonNames[(int)buttonName, 1];
            if (str2 != null)
            {
                y -= 14;
            }

            if (str1 != null)
            {
                // The outline font is drawn first and the main font over it at the same point,
                // giving outlined text; this pair repeats for every string.
                fontMainOutline.DrawString(Program.Game.SpriteBatch, str1, new Point(x + textXR, y + textY), Font.JustifyMasks.CentreY, this.referenceGamepad);
                fontMain.DrawString(Program.Game.SpriteBatch, str1, new Point(x + textXR, y + textY), Font.JustifyMasks.CentreY, this.referenceGamepad);
            }

            if (str2 != null)
            {
                fontMainOutline.DrawString(Program.Game.SpriteBatch, str2, new Point(x + textXR, y + textY + 28), Font.JustifyMasks.CentreY, this.referenceGamepad);
                fontMain.DrawString(Program.Game.SpriteBatch, str2, new Point(x + textXR, y + textY + 28), Font.JustifyMasks.CentreY, this.referenceGamepad);
            }
        }
        /// <summary>
        /// DrawStringRight
        /// </summary>
        private void DrawStringRight(int x, int y, Configuration configuration, ButtonNames buttonName)
        {
            // Same as DrawString but for labels left of the controller: text is right-justified so
            // it ends 7 left of x. For example, DrawStringRight(-47, 176) for Turn ends both lines
            // at x = -54, at y = 168 and y = 196.
            Font fontMain = Program.Game.Fonts.FontMainSmall;
            Font fontMainOutline = Program.Game.Fonts.FontMainSmallOutline;

            string str1 = configuration.ButtonNames[(int)buttonName, 0];
            string str2 = configuration.ButtonNames[(int)buttonName, 1];
            if (str2 != null)
            {
                y -= 14;
            }

            if (str1 != null)
            {
                fontMainOutline.DrawString(Program.Game.SpriteBatch, str1, new Point(x + textXL, y + textY), Font.JustifyMasks.Right | Font.JustifyMasks.CentreY, this.referenceGamepad);
                fontMain.DrawString(Program.Game.SpriteBatch, str1, new Point(x + textXL, y + textY), Font.JustifyMasks.Right | Font.JustifyMasks.CentreY, this.referenceGamepad);
            }

            if (str2 != null)
            {
                fontMainOutline.DrawString(Program.Game.SpriteBatch, str2, new Point(x + textXL, y + textY + 28), Font.JustifyMasks.Right | Font.JustifyMasks.CentreY, this.referenceGamepad);
                fontMain.DrawString(Program.Game.SpriteBatch, str2, new Point(x + textXL, y + textY + 28), Font.JustifyMasks.Right | Font.JustifyMasks.CentreY, this.referenceGamepad);
            }
        }
        /// <summary>
        /// Draw
        /// </summary>
        public override void Draw(HUDReference referenceMenu, HUDReference referenceMenuSettings)
        {
            // ActiveOption indexes configurations directly, so it has to stay within 0..3 or the
            // lookup throws.
            Configuration configuration = this.configurations[this.ActiveOption];

            Font fontMain = Program.Game.Fonts.FontMain;
            Font fontMainOutline = Program.Game.Fonts.FontMainOutline;
            // Sprites add the gamepad anchor's offset themselves, while label coordinates stay raw
            // and are passed with referenceGamepad.
            int x = this.referenceGamepad.Offset.X;
            int y = this.referenceGamepad.Offset.Y;

            // The base list draws first, so the name, controller and labels below are drawn over
            // it.
            base.Draw(referenceMenu, referenceMenuSettings);

            fontMainOutline.DrawString(Program.Game.SpriteBatch, configuration.Name, Point.Zero, Font.JustifyMasks.Right, this.referenceName);
            fontMain.DrawString(Program.Game.SpriteBatch, configuration.Name, Point.Zero, Font.JustifyMasks.Right, this.referenceName);

            // The controller body goes down before the part highlights so they sit on top of it.
            Program.Game.DrawSprite(ResourceTextures.Assets.Controller, new Vector2(x, y), Color.White);

            ButtonMasks buttonMask = configuration.ButtonMask;

            // Each set bit draws one highlight sprite plus its label; for Standard these are
            // LeftLR, LeftUD, RightLR, RightU and the trigger. LeftUD and LeftU share a sprite
            // position, as do RightUD and RightU.
            if ((buttonMask & ButtonMasks.ControllerLeftLR) != 0)
            {
                Program.Game.DrawSprite(ResourceTextures.Assets.ControllerLeftLR, new Vector2(x - 45 - 2, y + 153 + 1), Color.White);
                this.DrawStringRight(-47, 176, configuration, ButtonNames.ControllerLeftLR);
            }
            if ((buttonMask & ButtonMasks.ControllerLeftUD) != 0)
            {
                Program.Game.DrawSprite(ResourceTextures.Assets.ControllerLeftUD, new Vector2(x - 39, y + 75), Color.White);
                this.DrawStringRight(-39, 94, configuration, ButtonNames.ControllerLeftUD);
            }
            if ((buttonMask & ButtonMasks.ControllerLeftU) != 0)
            {
                Program.Game.DrawSprite(ResourceTextures.Assets.ControllerLeftU, new Vector2(x - 39, y + 75), Color.White);
                this.DrawStringRight(-39, 100, configuration, ButtonNames.ControllerLeftU);
            }

            if ((buttonMask & ButtonMasks.ControllerRightLR) != 0)
            {
                Program.Game.DrawSprite(ResourceTextures.Assets.ControllerRightLR, new Vector2(x + 294 + 1, y + 246 + 1), Color.White);
                this.DrawString(460, 269, configuration, ButtonNames.ControllerRightLR);
            }
            if ((buttonMask & ButtonMasks.ControllerRightUD) != 0)
            {
                Program.Game.DrawSprite(ResourceTextures.Assets.ControllerRightUD, new Vector2(x + 372, y + 168), Color.White);
                this.DrawString(478, 187, configuration, ButtonNames.ControllerRightUD);
            }
            if ((buttonMask & ButtonMasks.ControllerRightU) != 0)
            {
                Program.Game.DrawSprite(ResourceTextures.Assets.ControllerRightU, new Vector2(x + 372, y + 168), Color.White);
                this.DrawString(472, 193, configuration, ButtonNames.ControllerRightU);
            }

            if ((buttonMask & ButtonMasks.ControllerTrigger) != 0)
            {
                Program.Game.DrawSprite(ResourceTextures.Assets.ControllerTriggers, new Vector2(x + 372 + 43, y - 21 + 24), Color.White);
                this.DrawString(531, 7, configuration, ButtonNames.ControllerTrigger);
            }

            // The slide offset is added to the left arrow's X and subtracted from the right
            // arrow's, which starts at -96, so the two arrows move in opposite directions as the
            // menu slides.
            float value = Program.Game.Slide.Offset;
            // An arrow shows only where ValidPrev or ValidNext finds a layout on that side; with
            // Wrap cleared, Standard shows only the right arrow and RCControlMirror only the left.
            if (this.ValidPrev(this.ActiveOption, false) >= 0)
            {
                Program.Game.DrawSprite(ResourceTextures.Assets.ArrowLeft, this.referenceArrowLeft.Vector2(value, 49.0f), Color.White);
            }

            if (this.ValidNext(this.ActiveOption, false) >= 0)
            {
                Program.Game.DrawSprite(ResourceTextures.Assets.ArrowRight, this.referenceArrowRight.Vector2(-96.0f - value, 49.0f), Color.White);
            }
        }
        /// <summary>
        /// SetConfiguration
        /// </summary>
        public void SetConfiguration(int index)
        {
            // Stores the layout and rebinds four flight actions. The index goes through
            // Helper.Limit with bounds Standard and Num - 1 (0 and 3) before it is cast and
            // stored.
            ActionInput actionInput = Program.Game.ActionInput;

            Program.Game.GameDetails.ControlType = (ControlTypes)Helper.Limit(index, (int)ControlTypes.Standard, (int)ControlTypes.Num - 1);

            // Each action is bound in slot 0 to one direction of a stick axis. The pairs match the
            // layout's label table; for example, Standard binds Throttle to RightThumbstickDown,
            // the RightU part labelled "Throttle". Shoot is not rebound here.
            switch (Program.Game.GameDetails.ControlType)
            {
                case ControlTypes.Standard:
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerThrottle].Set(0, Buttons.RightThumbstickDown);
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerTurnLeftRight].Set(0, Buttons.LeftThumbstickLeft);
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerNoseUpDown].Set(0, Buttons.LeftThumbstickDown);
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerTiltLeftRight].Set(0, Buttons.RightThumbstickRight);
                    break;
                case ControlTypes.StandardMirror:
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerThrottle].Set(0, Buttons.LeftThumbstickDown);
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerTurnLeftRight].Set(0, Buttons.RightThumbstickRight);
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerNoseUpDown].Set(0, Buttons.RightThumbstickDown);
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerTiltLeftRight].Set(0, Buttons.LeftThumbstickLeft);
                    break;
                case ControlTypes.RCControl:
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerThrottle].Set(0, Buttons.LeftThumbstickDown);
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerTurnLeftRight].Set(0, Buttons.LeftThumbstickLeft);
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerNoseUpDown].Set(0, Buttons.RightThumbstickDown);
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerTiltLeftRight].Set(0, Buttons.RightThumbstickRight);
                    break;
                case ControlTypes.RCControlMirror:
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerThrottle].Set(0, Buttons.RightThumbstickDown);
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerTurnLeftRight].Set(0, Buttons.RightThumbstickRight);
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerNoseUpDown].Set(0, Buttons.LeftThumbstickDown);
                    actionInput.Actions[(int)ActionInput.Inputs.PlayerTiltLeftRight].Set(0, Buttons.LeftThumbstickLeft);
                    break;
            }
        }
    }
}
