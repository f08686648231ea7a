/*
 * A pause menu page with a fixed list of eight options whose enabled state follows the current
 * game type. Each Update re-applies the disabled flags through Reset before handing input to the
 * base page. Draw frames the page using its own two HUD references rather than the ones passed in.
 */
using Microsoft.Xna.Framework.Input;

namespace SelteRa
{
    public class MenuPagePause : MenuPage
    {
        /// <summary>
        /// These values double as indices into Options, so their order must match the slots filled
        /// in the constructor.
        /// </summary>
        public enum Items
        {
            Continue,
            RestartChallenge,
            SelectNewChallenge,
            SelectRoom,
            SelectHelicopter,
            Options,
            Tips,
            MainMenu
        }

        private HUDReference referencePause;
        private HUDReference referencePauseSettings;

        public MenuPagePause()
        {
            Name = "Paused";

            // The array size must equal the number of Items values, or an index from the enum
            // would fall outside the array.
            Options = new Option[8];
            Options[(int) Items.Continue] = new Option("Continue Game");
            Options[(int) Items.RestartChallenge] = new Option("Restart Challenge");
            Options[(int) Items.SelectNewChallenge] = new Option("Select New Challenge");
            Options[(int) Items.SelectRoom] = new Option("Select New Room");
            Options[(int) Items.SelectHelicopter] = new Option("Select New Helicopter");
            Options[(int) Items.Options] = new Option("Options");
            Options[(int) Items.Tips] = new Option("Tips");
            Options[(int) Items.MainMenu] = new Option("Main Menu");

            IconMask = MenuStatusbar.IconMasks.None;

            // Both references are anchored to the HUD centre. The settings reference sits 260
            // units to the right of the pause reference, at the same height.
            referencePause = new HUDReference(0, -140, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDCentreY);
            referencePauseSettings = new HUDReference(260, -140, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDCentreY);
        }

        /// <summary>
        /// First disables the five options that depend on the game type, then clears the flag per
        /// type. Normal enables all five, Practice enables only room and helicopter selection, and
        /// any other type leaves all five disabled. Continue, Options and Main Menu are never
        /// touched here.
        /// </summary>
        public void Reset()
        {
            // Disable these by default
            Options[(int) Items.RestartChallenge].FlagMask |= Option.FlagMasks.Disabled;
            Options[(int) Items.SelectNewChallenge].FlagMask |= Option.FlagMasks.Disabled;
            Options[(int) Items.SelectRoom].FlagMask |= Option.FlagMasks.Disabled;
            Options[(int) Items.SelectHelicopter].FlagMask |= Option.FlagMasks.Disabled;
            Options[(int) Items.Tips].FlagMask |= Option.FlagMasks.Disabled;

            if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Normal)
            {
                // Enable
                Options[(int) Items.RestartChallenge].FlagMask &= ~Option.FlagMasks.Disabled;
                Options[(int) Items.SelectNewChallenge].FlagMask &= ~Option.FlagMasks.Disabled;
                Options[(int) Items.SelectRoom].FlagMask &= ~Option.FlagMasks.Disabled;
                Options[(int) Items.SelectHelicopter].FlagMask &= ~Option.FlagMasks.Disabled;
                Options[(int) Items.Tips].FlagMask &= ~Option.FlagMasks.Disabled;
            }
            else if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Practice)
            {
                // Enable
                Options[(int) Items.SelectRoom].FlagMask &= ~Option.FlagMasks.Disabled;
                Options[(int) Items.SelectHelicopter].FlagMask &= ~Option.FlagMasks.Disabled;
            }
        }
        
        /// <summary>
        /// Reset runs on every call so the flags track changes to GameType. It runs before
        /// base.Update so the base page handles input against the current flags.
        /// </summary>
        public override OptionList.SoundMasks Update(int playerIndexSet)
        {
            // Update references
            referencePause.Update();
            referencePauseSettings.Update();

            // Reset disabled options
            Reset();
            
            // Do normal updates
            return base.Update(playerIndexSet);
        }

        /// <summary>
        /// Ignores both parameters and passes its own references to the base draw. The surround
        /// uses width 440 and is sized from CountOptions.
        /// </summary>
        public override void Draw(HUDReference referenceMenu, HUDReference referenceMenuSettings)
        {
            // Draw surround
            Program.Game.Menu.DrawSurround(referencePause, 440, CountOptions(), ResourceTextures.Assets.Gradient6, Menu.SurroundMasks.ThickBottom);
            
            base.Draw(referencePause, referencePauseSettings);
        }
    }
}
