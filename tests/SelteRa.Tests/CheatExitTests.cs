/*
 * Drives the shared game through GameRunner's frames to check two ways the trial and the full game
 * differ: a cheat code entered on the pad on the Select Challenge page, and the main menu's Exit
 * item. Each test runs the trial case first, then repeats it inside GameRunner.FullGame. That
 * helper puts trial mode back and turns every cheat off afterwards, so later tests start in the
 * trial with no cheat on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SelteRa;
using Xunit;

namespace SelteRa.Tests
{
    public class CheatExitTests
    {
        private static GameMain Game { get { return GameRunner.Game; } }

        /// <summary>
        /// Indexed by an input's offset from ActionInput.Inputs.MenuUp, so this order must follow
        /// the Inputs enum's order from MenuUp onward.
        /// </summary>
        private static readonly Buttons[] padButtons = {
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight, Buttons.A, Buttons.B, Buttons.X, Buttons.Y };

        /// <summary>
        /// On Select Challenge, after a pause that ends any sequence begun before, presses the
        /// code's sequence on pad one through the front end's own frames, as a player does.
        /// </summary>
        private static void Enter(CheatCode.Code code)
        {
            GameRunner.MainMenu();
            GameRunner.Choose((int)MenuPageMain.Items.PlayChallenge);
            // The first Space picks Play Challenge and the next two accept the default helicopter
            // and room, following StartGame's page order; the assert below checks that this count
            // lands on Select Challenge.
            for (int page = 0; page < 3; page++)
            {
                GameRunner.Press(Keys.Space);
            }
            Assert.Equal(Menu.MenuPages.SelectChallenge, Game.Menu.MenuPageIndex);
            // Ninety idle frames is a second and a half at GameRunner's 60 frames a second.
            GameRunner.Frames(90, GameRunner.Pad());
            foreach (ActionInput.Inputs input in code.Buttons)
            {
                // Press with a button gives one frame down and one up, so each entry in the
                // sequence counts as one separate press.
                GameRunner.Press(padButtons[input - ActionInput.Inputs.MenuUp]);
            }
            // The code's buttons are also menu input, so this checks that the sequence did not
            // start a game.
            Assert.Equal(GameState.Modes.Frontend, Game.GameState.Mode);
        }

        [Fact]
        public void CheatCodesToggleUnlocksInTheFullGameOnly()
        {
            // In the trial, entering Codes[1] leaves it off and Rooms[4] still locked.
            CheatCode.Code rooms = Game.CheatCode.Codes[1];
            Enter(rooms);
            Assert.False(rooms.Enabled);
            Assert.True(Game.Rooms[4].IsLocked());

            // In the full game the same entry toggles: the first turns the code on, unlocks the
            // room and disables saving; the second turns it off and locks the room again, and
            // CheatEnabled shows no code is left on.
            GameRunner.FullGame(() =>
            {
                Enter(rooms);
                Assert.True(rooms.Enabled);
                Assert.False(Game.Rooms[4].IsLocked());
                Assert.True(Game.SaveLoad.SavingDisabled);

                Enter(rooms);
                Assert.False(rooms.Enabled);
                Assert.False(Game.CheatCode.CheatEnabled());
                Assert.True(Game.Rooms[4].IsLocked());
            });
        }

        private static void ExitFromTheMainMenu()
        {
            GameRunner.MainMenu();
            GameRunner.ChooseAndConfirm((int)MenuPageMain.Items.Exit);
        }

        [Fact]
        public void ExitShowsTheExitScreenInTrialAndQuitsAtOnceInTheFullGame()
        {
            ExitFromTheMainMenu();
            // In the trial, Exit moves to the ExitApp mode rather than quitting.
            Assert.Equal(GameState.Modes.ExitApp, Game.GameState.Mode);

            GameRunner.FullGame(() =>
            {
                ExitFromTheMainMenu();
                Assert.Equal(GameState.Modes.Shutdown, Game.GameState.Mode);
            });
            // Puts the shared game back on the title, where GameRunner.MainMenu reaches the menu
            // with Enter.
            Game.EntryTitleScreen();
        }
    }
}
