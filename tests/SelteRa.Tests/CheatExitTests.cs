using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SelteRa;
using Xunit;

namespace SelteRa.Tests
{
    public class CheatExitTests
    {
        private static GameMain Game { get { return GameRunner.Game; } }

        private static readonly Buttons[] padButtons = {
            Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight, Buttons.A, Buttons.B, Buttons.X, Buttons.Y };

        /// <summary>
        /// Presses the code's sequence on pad one, each press read by CheatCode.Update, after a
        /// pause that ends any sequence begun before.
        /// </summary>
        private static void Enter(CheatCode.Code code)
        {
            for (int i = 0; i < 90; i++)
            {
                Game.CheatCode.Update();
            }
            foreach (ActionInput.Inputs input in code.Buttons)
            {
                Game.GamePadState[0] = GameRunner.Pad(padButtons[input - ActionInput.Inputs.MenuUp]);
                Game.CheatCode.Update();
                Game.ActionInput.DebounceAll();
                Game.GamePadState[0] = GameRunner.Pad();
                Game.CheatCode.Update();
                Game.ActionInput.DebounceAll();
            }
        }

        [Fact]
        public void CheatCodesToggleUnlocksInTheFullGameOnly()
        {
            GameRunner.MainMenu();
            CheatCode.Code rooms = Game.CheatCode.Codes[1];
            Enter(rooms);
            Assert.False(rooms.Enabled);
            Assert.True(Game.Rooms[4].IsLocked());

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
            Assert.Equal(GameState.Modes.ExitApp, Game.GameState.Mode);

            GameRunner.FullGame(() =>
            {
                ExitFromTheMainMenu();
                Assert.Equal(GameState.Modes.Shutdown, Game.GameState.Mode);
            });
            Game.EntryTitleScreen();
        }
    }
}
