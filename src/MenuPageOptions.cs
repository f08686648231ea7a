/*
 * Options menu page with music and sound-effect volume sliders from 0 to 10, a Controls entry and
 * Back. Reset snapshots the current values on entry, and Save compares against that snapshot,
 * moving into a save state only if something changed. Update starts the save on its next call and
 * polls until it completes before returning to ReturnMenu. Input handling and drawing are
 * suppressed in the meantime.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Xml.Serialization;

namespace SelteRa
{
    public class MenuPageOptions : MenuPage
    {
        public const int DefaultMusicVolume = 8;
        public const int DefaultSoundEffectVolume = 8;

        public enum Items
        {
            MusicVolume,
            SoundEffectVolume,
            Controls,
            Back,
        }
        public enum SaveState
        {
            None,
            Save,
            InProgress,
        }
        /// <summary>
        /// None when idle; Save means a save is requested but not yet started; InProgress means
        /// waiting for it to finish.
        /// </summary>
        public SaveState Saving;
        /// <summary>
        /// Snapshot of the control type taken at entry, compared in Save against the current
        /// GameDetails setting.
        /// </summary>
        MenuPageControls.ControlTypes controlType;

        public MenuPageOptions()
        {
            Name = "Options";
            // One Option per Items value, so (int)Items.Back + 1 = 4 entries, indexed by the enum.
            Options = new Option[(int)Items.Back + 1];
            Options[(int)Items.MusicVolume] = new Option("Music Volume", DefaultMusicVolume, 0, 10);
            Options[(int)Items.MusicVolume].FlagMask |= Option.FlagMasks.Graphic;
            Options[(int)Items.SoundEffectVolume] = new Option("Sound Effects Volume", DefaultSoundEffectVolume, 0, 10);
            Options[(int)Items.SoundEffectVolume].FlagMask |= Option.FlagMasks.Graphic;
            Options[(int)Items.Controls] = new Option("Controls");
            Options[(int)Items.Back] = new Option("Back");
            IconMask = MenuStatusbar.IconMasks.Back | MenuStatusbar.IconMasks.Select;
        }
        public void Reset(bool fromControls)
        {
            Saving = SaveState.None;
            IconMask = MenuStatusbar.IconMasks.Back | MenuStatusbar.IconMasks.Select;

            // Don't revert controlType or the stored values if you return from the controls
            // screen, so a change made before it is still saved
            if (!fromControls)
            {
                for (int o = 0; o < Options.Length; o++)
                {
                    Options[o].StoreChange();
                }
                controlType = Program.Game.GameDetails.ControlType;
            }
        }
        /// <summary>
        /// Returns false only when a save is already pending or running. With no changes it goes
        /// straight back to the return menu without writing anything.
        /// </summary>
        public bool Save()
        {
            bool hasChanged = false;
            if (Saving != SaveState.None) return false;
            for (int o = 0; o < Options.Length; o++)
            {
                hasChanged |= Options[o].HasChanged();
            }
            // A control type change counts even though no Option on this page holds it.
            if (controlType != Program.Game.GameDetails.ControlType) hasChanged = true;
            if (hasChanged)
            {
                Saving = SaveState.Save;
            }
            else
            {
                Program.Game.Menu.SetMenu(Program.Game.Menu.MenuPageOptions.ReturnMenu, -1, Menu.MenuPages.None);
            }
            return true;
        }
        public override void UpdateSelectBack(int playerIndexSet)
        {
            if (Saving != SaveState.None)
            {
                // Clearing the input flags during a save stops the player selecting or backing out
                // partway through.
                Select = Y = Back = false;
            }
            else
            {
                base.UpdateSelectBack(playerIndexSet);
            }
        }
        public override OptionList.SoundMasks Update(int playerIndexSet)
        {
            if (Saving != SaveState.None)
            {
                IconMask = MenuStatusbar.IconMasks.Background;
                // The save starts on the first Update after Save and is then polled on each call;
                // the menu is left only once SaveGameComplete reports true.
                if (Saving == SaveState.Save)
                {
                    Saving = SaveState.InProgress;
                    Program.Game.SaveLoad.SaveGame();
                }
                else
                {
                    if (Program.Game.SaveLoad.SaveGameComplete())
                    {
                        Saving = SaveState.None;
                        Program.Game.Menu.SetMenu(Program.Game.Menu.MenuPageOptions.ReturnMenu, -1, Menu.MenuPages.None);
                    }
                }
                return OptionList.SoundMasks.None;
            }
            return base.Update(playerIndexSet);
        }
        public override void Draw(HUDReference referenceMenu, HUDReference referenceMenuSettings)
        {
            // Nothing is drawn during a save, matching the background-only icon mask that Update
            // sets.
            if (Saving != SaveState.None) return;

            Program.Game.Menu.DrawSurround(referenceMenu, 678, CountOptions(), ResourceTextures.Assets.Gradient4,
                    Menu.SurroundMasks.OutlineBox);
            base.Draw(referenceMenu, referenceMenuSettings);
        }
    }
}
