/*
 * Plays the game end to end through GameRunner as a player would. The tests cover practice flight
 * and leaving it, a challenge's tips, Ready-Go and timer, the guide arrow, the pause menu, a
 * disconnected pad and the tutorial's tip sequence. All but the last test start with StartGame,
 * then wait for or press through the sub modes. Each Frame is one update at 1/60 s, so 60 frames
 * are one second of game time. The last test calls the static search for the previous tutorial tip
 * directly, with no frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SelteRa;
using Xunit;

namespace SelteRa.Tests
{
    public class GameTests
    {
        private static GameMain Game { get { return GameRunner.Game; } }

        [Fact]
        public void PracticeFliesWithThePadAndLeavesWithX()
        {
            GameRunner.StartGame(MenuPageMain.Items.Practice);
            Assert.Equal(GameState.Modes.Game, Game.GameState.Mode);
            Assert.True(GameRunner.WaitFor(() => GameRunner.InSubMode(GameState.SubModes.InPlay)));
            // M42 is the translation's Y, so this is the helicopter's starting height.
            float ground = Game.Player.Matrix.M42;

            // Standard layout: the right stick's up is the throttle.
            GameRunner.Frames(240, GameRunner.Sticks(Vector2.Zero, new Vector2(0.0f, 1.0f)));
            // 240 frames, four seconds of throttle, must lift it more than 0.2 above that height.
            Assert.True(Game.Player.Matrix.M42 > ground + 0.2f);
            // Practice has no pickups, so Pickups is null rather than empty.
            Assert.Null(Game.Level.Pickups);

            GameRunner.Frames(120, GameRunner.Pad());
            // In practice, X leaves straight to the main menu.
            GameRunner.Press(Buttons.X);
            Assert.Equal(GameState.Modes.Frontend, Game.GameState.Mode);
            Assert.Equal(Menu.MenuPages.Main, Game.Menu.MenuPageIndex);
        }

        [Fact]
        public void ChallengeShowsItsTipsThenReadyGoThenRunsTheTimer()
        {
            GameRunner.StartGame(MenuPageMain.Items.PlayChallenge, 0, 0);
            // A challenge opens on either its tips or Ready-Go; the loop below presses Space
            // through each tip page until Ready-Go.
            Assert.True(GameRunner.WaitFor(() => GameRunner.InSubMode(GameState.SubModes.GameTips) || GameRunner.InSubMode(GameState.SubModes.ReadyGo)));
            while (GameRunner.InSubMode(GameState.SubModes.GameTips))
            {
                Assert.Equal(Menu.MenuPages.ShowTutorialTips, Game.Menu.MenuPageIndex);
                GameRunner.Press(Keys.Space);
            }
            Assert.True(GameRunner.InSubMode(GameState.SubModes.ReadyGo));
            // One frame into Ready-Go, Ready is shown and the timer is still 0, so the clock does
            // not run before play.
            GameRunner.Frame(GameRunner.Pad());
            Assert.True(Game.Communicate.ShowReady);
            Assert.Equal(0.0f, Game.Communicate.Time.Time);

            Assert.True(GameRunner.WaitFor(() => GameRunner.InSubMode(GameState.SubModes.InPlay)));
            GameRunner.Frames(60, GameRunner.Pad());
            // Sixty frames at 1/60 s give about 1.0 s; the range allows a frame or so either way.
            Assert.InRange(Game.Communicate.Time.Time, 0.9f, 1.1f);
            // The HUD's star count must match the level's own count of remaining stars.
            Assert.Equal(Game.Level.CountPickupsRemaining(Pickup.Types.Star), Game.Communicate.StarsRemaining);
            Assert.True(Game.Hud.Fade.Value > 0.0f);
        }

        [Fact]
        public void TheGuideArrowTurnsTowardTheNextPickup()
        {
            GameRunner.StartGame(MenuPageMain.Items.PlayChallenge, 0, 0);
            while (!GameRunner.InSubMode(GameState.SubModes.InPlay))
            {
                GameRunner.Press(Keys.Space);
            }
            GameRunner.Frame(GameRunner.Pad());
            Assert.True(Game.Communicate.ArrowEnabled);
            // Turns the shown arrow 1.0 away from its target, to watch it turn back.
            Game.Communicate.CurrArrowAngle = Game.Communicate.ArrowAngle + 1.0f;
            GameRunner.Frames(5, GameRunner.Pad());
            // After five frames it has only partly turned, so it turns smoothly rather than
            // snapping; Abs makes the side it comes from irrelevant.
            Assert.InRange(System.Math.Abs(Helper.MinAngle(Game.Communicate.CurrArrowAngle, Game.Communicate.ArrowAngle)), 0.1f, 0.9f);
            GameRunner.Frames(120, GameRunner.Pad());
            // After two more seconds it has settled within 0.01.
            Assert.InRange(System.Math.Abs(Helper.MinAngle(Game.Communicate.CurrArrowAngle, Game.Communicate.ArrowAngle)), 0.0f, 0.01f);
            // Drawing after this exercises the arrow's draw path; any exception fails the test.
            GameRunner.Draw();
        }

        [Fact]
        public void PauseFromTheKeyboardOffersItsItems()
        {
            GameRunner.StartGame(MenuPageMain.Items.PlayChallenge, 0, 0);
            while (!GameRunner.InSubMode(GameState.SubModes.InPlay))
            {
                GameRunner.Press(Keys.Space);
            }
            // Enter is Start for player one, and Start opens the pause page.
            GameRunner.Press(Keys.Enter);
            Assert.Equal(Menu.MenuPages.Pause, Game.Menu.MenuPageIndex);
            float time = Game.Communicate.Time.Time;
            GameRunner.Frames(30, GameRunner.Pad());
            // Thirty paused frames leave the timer where it stopped.
            Assert.Equal(time, Game.Communicate.Time.Time);

            // Continue.
            GameRunner.Press(Keys.Space);
            // Space on the first item, Continue, clears the Paused flag, and the timer then runs
            // again.
            Assert.Equal(0, (int)(Game.GameState.FlagMask & GameState.FlagMasks.Paused));
            GameRunner.Frames(30, GameRunner.Pad());
            Assert.True(Game.Communicate.Time.Time > time);

            // Restart, Yes: the challenge starts again.
            GameRunner.Press(Keys.Enter);
            // Item 1 with Yes restarts the challenge: still in Game mode, with the timer back at
            // 0.
            GameRunner.ChooseAndConfirm(1);
            Assert.Equal(GameState.Modes.Game, Game.GameState.Mode);
            Assert.Equal(0.0f, Game.Communicate.Time.Time);

            // New room, Yes: the room page.
            while (!GameRunner.InSubMode(GameState.SubModes.InPlay))
            {
                GameRunner.Press(Keys.Space);
            }
            GameRunner.Press(Keys.Enter);
            // Item 3 with Yes leaves to the front end on the room page.
            GameRunner.ChooseAndConfirm(3);
            Assert.Equal(GameState.Modes.Frontend, Game.GameState.Mode);
            Assert.Equal(Menu.MenuPages.SelectRoom, Game.Menu.MenuPageIndex);
        }

        [Fact]
        public void ADisconnectedPadPausesTheGame()
        {
            GameRunner.StartGame(MenuPageMain.Items.Practice);
            Assert.True(GameRunner.WaitFor(() => GameRunner.InSubMode(GameState.SubModes.InPlay)));
            // A default GamePadState reports no pad connected, unlike those that GameRunner.Pad
            // builds, and one such frame is enough to pause.
            GameRunner.Frame(new GamePadState());
            Assert.Equal(Menu.MenuPages.Pause, Game.Menu.MenuPageIndex);
            Assert.NotEqual(0, (int)(Game.GameState.FlagMask & GameState.FlagMasks.Paused));
        }

        [Fact]
        public void TutorialStepsThroughItsTips()
        {
            GameRunner.StartGame(MenuPageMain.Items.Tutorial);
            Assert.True(GameRunner.WaitFor(() => GameRunner.InSubMode(GameState.SubModes.GameTips)));
            // The tutorial opens on Tutorial1's tips before any flying.
            Assert.Equal(MenuPageShowTips.Tips.Tutorial1, Game.GameDetails.TutorialTip);

            // Space closes the tip page and flight begins at once.
            GameRunner.Press(Keys.Space);
            Assert.True(GameRunner.InSubMode(GameState.SubModes.InPlay));
            GameRunner.Frames(60, GameRunner.Pad());

            // Select in flight: the next tip. Back in flight: the tip before.
            GameRunner.Press(Keys.Space);
            // One extra frame lets the tip page open after the press.
            GameRunner.Frame(GameRunner.Pad());
            Assert.Equal(MenuPageShowTips.Tips.Tutorial2, Game.GameDetails.TutorialTip);
            Assert.Equal(Menu.MenuPages.ShowTutorialTips, Game.Menu.MenuPageIndex);
            GameRunner.Press(Keys.Space);
            GameRunner.Frames(60, GameRunner.Pad());
            GameRunner.Press(Keys.Back);
            GameRunner.Frame(GameRunner.Pad());
            // Back in flight leaves TutorialTip at Tutorial2, the tip last shown.
            Assert.Equal(MenuPageShowTips.Tips.Tutorial2, Game.GameDetails.TutorialTip);

            // On to Tutorial7, where Back on the page shows Tutorial6.
            while (Game.GameDetails.TutorialTip < MenuPageShowTips.Tips.Tutorial7)
            {
                GameRunner.Press(Keys.Space);
                GameRunner.Frames(60, GameRunner.Pad());
            }
            Assert.Equal(Menu.MenuPages.ShowTutorialTips, Game.Menu.MenuPageIndex);
            GameRunner.Press(Keys.Back);
            Assert.Equal(MenuPageShowTips.Tips.Tutorial6, Game.GameDetails.TutorialTip);

            GameRunner.Press(Keys.Space);
            GameRunner.Press(Keys.Space);
            GameRunner.Press(Keys.Space);
            GameRunner.Press(Keys.Space);
            // The last four Spaces finish the tips and leave the player flying with the tutorial
            // complete.
            Assert.Equal(GameDetails.TutorialTips.TutorialComplete, Game.GameDetails.TutorialTip);
            Assert.True(GameRunner.InSubMode(GameState.SubModes.InPlay));
        }

        [Fact]
        public void PreviousTutorialTipSkipsThePageBreaks()
        {
            // Three fixed cases of the static search, needing no frames: from a page break, from a
            // tip, and from Num, one past the end.
            Assert.Equal(MenuPageShowTips.Tips.Help3, GameMain.FindPreviousTutorialTip(MenuPageShowTips.Tips.Tutorial1PageBreak));
            Assert.Equal(MenuPageShowTips.Tips.Tutorial1PageBreak, GameMain.FindPreviousTutorialTip(MenuPageShowTips.Tips.Tutorial3));
            Assert.Equal(MenuPageShowTips.Tips.Tutorial8, GameMain.FindPreviousTutorialTip(MenuPageShowTips.Tips.Num));
        }
    }
}
