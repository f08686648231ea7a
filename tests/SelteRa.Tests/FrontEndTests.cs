/*
 * These tests drive the game from GameRunner.Game through the title screen and the front-end menus
 * using simulated key and pad presses. They assert the resulting game mode, menu page, player
 * index, option values, input bindings and save file. Most tests first return to the main menu
 * with GameRunner.MainMenu and pick entries by index with GameRunner.Choose. Because every test
 * reaches the game through the same GameRunner.Game property, several of them put pages or
 * bindings back before they finish.
 */
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using SelteRa;
using Xunit;

namespace SelteRa.Tests
{
    public class FrontEndTests
    {
        /// <summary>
        /// The game is read through GameRunner.Game on each access, so menu state, bindings and
        /// options left by one test stay set for the next.
        /// </summary>
        private static GameMain Game { get { return GameRunner.Game; } }

        [Fact]
        public void EnterOnTheTitleLoadsAndOpensTheMainMenuAndBackReturnsToIt()
        {
            GameRunner.MainMenu();
            Game.EntryTitleScreen();
            // One frame runs with a pad that has no buttons held before Enter is pressed on the
            // title screen.
            GameRunner.Frame(GameRunner.Pad());

            GameRunner.Press(Keys.Enter);
            // WaitFor is asserted true, so the test fails if the mode never reaches Frontend.
            Assert.True(GameRunner.WaitFor(() => Game.GameState.Mode == GameState.Modes.Frontend));
            Assert.Equal(Menu.MenuPages.Main, Game.Menu.MenuPageIndex);
            // Starting from the keyboard leaves the player on pad index 0.
            Assert.Equal(0, Game.Player.PlayerIndex);

            GameRunner.Press(Keys.Back);
            Assert.Equal(GameState.Modes.Title, Game.GameState.Mode);

            // Any pad may press Start on the title; it becomes the player's pad.
            Game.GamePadState[2] = GameRunner.Pad(Buttons.Start);
            // Start is written straight into pad slot 2 and the title is updated once. The slot is
            // then cleared and all input debounced so that the held Start is not read again on the
            // menu.
            Game.UpdateTitle();
            Game.GamePadState[2] = new GamePadState();
            Game.ActionInput.DebounceAll();
            Assert.True(GameRunner.WaitFor(() => Game.GameState.Mode == GameState.Modes.Frontend));
            Assert.Equal(2, Game.Player.PlayerIndex);
            // The test returns to the title and then the main menu so that later tests begin from
            // Main.
            Game.EntryTitleScreen();
            GameRunner.MainMenu();
        }

        [Fact]
        public void OptionsApplyTheVolumeLiveAndSaveItOnLeaving()
        {
            // The save file is deleted first, so the File.Exists check at the end proves that
            // leaving Options wrote it.
            string save = Path.Combine(GameRunner.SaveFolder, SaveLoadData.ContainerName, SaveLoadData.SaveFilename());
            if (File.Exists(save))
            {
                File.Delete(save);
            }
            GameRunner.MainMenu();
            GameRunner.Choose((int)MenuPageMain.Items.Options);
            GameRunner.Press(Keys.Space);
            Assert.Equal(Menu.MenuPages.Options, Game.Menu.MenuPageIndex);
            Option music = Game.Menu.MenuPageOptions.Options[(int)MenuPageOptions.Items.MusicVolume];
            int before = music.VarInt;

            // Left is pressed when the volume is above zero and Right otherwise, so the value
            // changes whatever it started at; for example, 0 goes up with Right.
            GameRunner.Press(before > 0 ? Keys.Left : Keys.Right);
            Assert.NotEqual(before, music.VarInt);
            // The live music volume is VarInt divided by ten; for example, 7 gives 0.7.
            Assert.Equal(music.VarInt / 10.0f, Game.ResourceSounds.MasterMusicVolume);

            // Controls in between keeps the volume change to be saved.
            GameRunner.Choose((int)MenuPageOptions.Items.Controls);
            GameRunner.Press(Keys.Space);
            Assert.Equal(Menu.MenuPages.Controls, Game.Menu.MenuPageIndex);
            GameRunner.Press(Keys.Back);
            Assert.Equal(Menu.MenuPages.Options, Game.Menu.MenuPageIndex);

            GameRunner.Press(Keys.Back);
            // Leaving Options is polled with WaitFor before the save file is checked.
            Assert.True(GameRunner.WaitFor(() => Game.Menu.MenuPageIndex == Menu.MenuPages.Main));
            Assert.True(File.Exists(save));
        }

        [Fact]
        public void ControlsLayoutRebindsTheFlightAxesAndIsKept()
        {
            GameRunner.MainMenu();
            // SetMenu opens Options directly with item 0 selected and Main passed as its third
            // argument.
            Game.Menu.SetMenu(Menu.MenuPages.Options, 0, Menu.MenuPages.Main);
            GameRunner.Choose((int)MenuPageOptions.Items.Controls);
            GameRunner.Press(Keys.Space);
            // The control type is picked with Left and Right rather than the default keys Choose
            // uses.
            GameRunner.Choose((int)MenuPageControls.ControlTypes.RCControl, Keys.Left, Keys.Right);
            GameRunner.Press(Keys.Space);

            Assert.Equal(MenuPageControls.ControlTypes.RCControl, Game.GameDetails.ControlType);
            // The RC layout puts throttle on left stick down and turning on left stick left.
            Assert.Equal(Buttons.LeftThumbstickDown, Game.ActionInput.Actions[(int)ActionInput.Inputs.PlayerThrottle].Button1);
            Assert.Equal(Buttons.LeftThumbstickLeft, Game.ActionInput.Actions[(int)ActionInput.Inputs.PlayerTurnLeftRight].Button1);

            // Switching back to Standard puts throttle on right stick down again, and it also
            // resets the bindings for other tests.
            Game.Menu.MenuPageControls.SetConfiguration((int)MenuPageControls.ControlTypes.Standard);
            Assert.Equal(Buttons.RightThumbstickDown, Game.ActionInput.Actions[(int)ActionInput.Inputs.PlayerThrottle].Button1);
        }

        [Fact]
        public void TipsStepWithSelectAndLeaveWithBack()
        {
            GameRunner.MainMenu();
            GameRunner.Choose((int)MenuPageMain.Items.Tips);
            GameRunner.Press(Keys.Space);
            Assert.Equal(Menu.MenuPages.ShowTips, Game.Menu.MenuPageIndex);
            int lines = Game.Menu.MenuPageShowTips.Lines.Count;
            // The tip lines are joined into one string so the page text can be compared before and
            // after Select.
            string first = string.Join(" ", Game.Menu.MenuPageShowTips.Lines);

            GameRunner.Press(Keys.Space);
            Assert.NotEqual(first, string.Join(" ", Game.Menu.MenuPageShowTips.Lines));
            GameRunner.Press(Keys.Back);
            Assert.Equal(Menu.MenuPages.Main, Game.Menu.MenuPageIndex);
        }

        [Fact]
        public void ChallengeSelectShowsRoomsAndLocksUntilEarned()
        {
            GameRunner.MainMenu();
            GameRunner.Choose((int)MenuPageMain.Items.PlayChallenge);
            GameRunner.Press(Keys.Space);
            Assert.Equal(Menu.MenuPages.SelectHeli, Game.Menu.MenuPageIndex);

            // Helicopter 3 is locked: Select stays on the page.
            GameRunner.Choose(2, Keys.Left, Keys.Right);
            GameRunner.Press(Keys.Space);
            Assert.Equal(Menu.MenuPages.SelectHeli, Game.Menu.MenuPageIndex);

            GameRunner.Choose(0, Keys.Left, Keys.Right);
            GameRunner.Press(Keys.Space);
            Assert.Equal(Menu.MenuPages.SelectRoom, Game.Menu.MenuPageIndex);
            // Room 1 is locked, so Select leaves the page unchanged.
            GameRunner.Choose(1, Keys.Left, Keys.Right);
            GameRunner.Press(Keys.Space);
            Assert.Equal(Menu.MenuPages.SelectRoom, Game.Menu.MenuPageIndex);

            GameRunner.Choose(0, Keys.Left, Keys.Right);
            GameRunner.Press(Keys.Space);
            Assert.Equal(Menu.MenuPages.SelectChallenge, Game.Menu.MenuPageIndex);
            // The first room lists six challenges, and the first is named "Challenge 1-1".
            Assert.Equal(6, Game.Menu.MenuPageSelectChallenge.Options.Length);
            Assert.Equal("Challenge 1-1", Game.Menu.MenuPageSelectChallenge.Options[0].Name);
            // Challenge 3 is not yet earned, so Select stays on the page.
            GameRunner.Choose(3);
            GameRunner.Press(Keys.Space);
            Assert.Equal(Menu.MenuPages.SelectChallenge, Game.Menu.MenuPageIndex);

            // Three Backs walk from challenge to room to helicopter select and then to Main.
            GameRunner.Press(Keys.Back);
            GameRunner.Press(Keys.Back);
            GameRunner.Press(Keys.Back);
            Assert.Equal(Menu.MenuPages.Main, Game.Menu.MenuPageIndex);
        }

        [Fact]
        public void StatBarsReachTheNewChoiceWhenItChangesWhileTheyMove()
        {
            GameRunner.FullGame(() =>
            {
                // The cheat unlocks every helicopter, so moving right is never blocked by a lock.
                Game.CheatCode.Codes[(int)CheatCode.Cheats.UnlockAllHelicopters].Enabled = true;
                GameRunner.MainMenu();
                GameRunner.Choose((int)MenuPageMain.Items.PlayChallenge);
                GameRunner.Press(Keys.Space);
                GameRunner.Choose(0, Keys.Left, Keys.Right);
                // Thirty idle frames let the stat bars settle before the choice changes.
                GameRunner.Frames(30, GameRunner.Pad());

                // Control goes 4, 3, 3: the second step starts while the bar still moves to 3.
                GameRunner.Press(Keys.Right);
                GameRunner.Press(Keys.Right);
                GameRunner.Frames(30, GameRunner.Pad());

                // Reflection reads the private displayControl field of the helicopter page and
                // then its public Value field.
                object control = typeof(MenuPageSelectHeli).GetField("displayControl", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game.Menu.MenuPageSelectHeli);
                // After two Rights from 0 the choice is helicopter 2, and the bar must reach its
                // Control times 30; for example, a Control of 3 gives 90.
                Assert.Equal(Game.Helicopters[2].Details.Control * 30, (float)control.GetType().GetField("Value").GetValue(control));
                GameRunner.Choose(0, Keys.Left, Keys.Right);
            });
        }

        [Fact]
        public void BuyGameCallsTheMarketplaceAndTheGameStaysATrial()
        {
            GameRunner.MainMenu();
            GameRunner.Choose((int)MenuPageMain.Items.PlayChallenge);
            GameRunner.Press(Keys.Space);
            // The console is captured while X is pressed so the marketplace call can be seen in
            // its output.
            StringWriter console = new StringWriter();
            System.Console.SetOut(console);
            GameRunner.Press(Buttons.X);
            // Standard output is restored with AutoFlush on so that later writes are not lost.
            System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });

            Assert.Contains("Marketplace", console.ToString());
            // The game is still in trial mode after the purchase call.
            Assert.True(Guide.IsTrialMode);
        }
    }
}
