/*
 * Checks the developer shortcuts on the shared game: tilde for the debug options, Tab or the pad's
 * Back button for the debug overlay, and F for the fly camera. GameMain's private debugOptions,
 * flyCamera and flyCameraOn fields are read by reflection through Field. The fly camera test first
 * starts practice and waits until the game is in play.
 */
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SelteRa;
using Xunit;

namespace SelteRa.Tests
{
    public class DeveloperTests
    {
        private static GameMain Game { get { return GameRunner.Game; } }

        private static object Field(string name)
        {
            // GetField returns null for a name it cannot find, so a renamed field fails here with
            // a NullReferenceException.
            return typeof(GameMain).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game);
        }

        [Fact]
        public void TildeKeyOpensTheDebugOptionsWhichTakeTheArrowsUntilClosed()
        {
            GameRunner.MainMenu();
            // The menu's option is kept so the test can show later that the arrow key moved the
            // debug options and not the menu.
            int menuOption = GameRunner.Page.ActiveOption;
            DebugOptions options = (DebugOptions)Field("debugOptions");

            GameRunner.Press(Keys.OemTilde);
            Assert.NotEqual(0, (int)(Game.GameState.FlagMask & GameState.FlagMasks.DebugOptions));
            GameRunner.Press(Keys.Down);
            Assert.Equal(1, options.ActiveOption);
            Assert.Equal(menuOption, GameRunner.Page.ActiveOption);
            // Space toggles the On flag of the active debug option; closing with tilde keeps that
            // setting.
            GameRunner.Press(Keys.Space);
            Assert.True((options.Options[1].FlagMask & Option.FlagMasks.On) != 0);

            GameRunner.Press(Keys.OemTilde);
            Assert.Equal(0, (int)(Game.GameState.FlagMask & GameState.FlagMasks.DebugOptions));
            Assert.True((options.Options[1].FlagMask & Option.FlagMasks.On) != 0);
        }

        [Fact]
        public void TabCyclesTheDebugOverlay()
        {
            GameRunner.MainMenu();
            // Starting from None fixes the cycle: Tab gives Messages, the pad's Back gives Stats,
            // and Tab again wraps to None.
            Game.GameState.DebugOverlay = GameState.DebugOverlays.None;
            GameRunner.Press(Keys.Tab);
            Assert.Equal(GameState.DebugOverlays.Messages, Game.GameState.DebugOverlay);
            GameRunner.Press(Buttons.Back);
            Assert.Equal(GameState.DebugOverlays.Stats, Game.GameState.DebugOverlay);
            GameRunner.Press(Keys.Tab);
            Assert.Equal(GameState.DebugOverlays.None, Game.GameState.DebugOverlay);
        }

        [Fact]
        public void FTogglesTheFlyCameraWhichMovesAndRestores()
        {
            GameRunner.StartGame(MenuPageMain.Items.Practice);
            Assert.True(GameRunner.WaitFor(() => Game.GameState.SubMode == GameState.SubModes.InPlay));
            FlyCamera flyCamera = (FlyCamera)Field("flyCamera");

            GameRunner.Press(Keys.F);
            Assert.True((bool)Field("flyCameraOn"));
            Vector3 start = flyCamera.Position;
            // On opening, the fly camera starts within 0.01 of the game camera.
            Assert.True(Vector3.Distance(Game.Camera.Position, start) < 0.01f);
            // Thirty frames with A held must raise the fly camera.
            GameRunner.Frames(30, GameRunner.Pad(), Keys.A);
            Assert.True(flyCamera.Position.Y > start.Y);
            // R returns the fly camera exactly to where it started.
            GameRunner.Press(Keys.R);
            Assert.Equal(start, flyCamera.Position);

            GameRunner.Press(Keys.F);
            Assert.False((bool)Field("flyCameraOn"));
        }
    }
}
