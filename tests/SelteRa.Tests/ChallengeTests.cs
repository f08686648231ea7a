/*
 * Plays challenges end to end on the one shared GameMain from GameRunner, with Pilot moving the
 * helicopter. Start sets the room and challenge in GameDetails, enters play and steps past the
 * tips into InPlay. The tests then check GameState sub-modes, the menu page and what Communicate
 * reports. The last test calls Level.CalcLevelScore and Challenge.Award directly, without running
 * any frames.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SelteRa;
using Xunit;

namespace SelteRa.Tests
{
    public class ChallengeTests
    {
        private static GameMain Game { get { return GameRunner.Game; } }

        /// <summary>
        /// Starts a challenge as the challenge page does, past its tips and the Ready-Go.
        /// </summary>
        private static void Start(int room, int challenge)
        {
            // Start begins from the main menu each time, the way the challenge page would be
            // reached.
            GameRunner.MainMenu();
            Game.GameDetails.GameType = GameDetails.GameTypes.Normal;
            Game.GameDetails.HelicopterIndex = 0;
            Game.GameDetails.RoomIndex = room;
            Game.GameDetails.ChallengeIndex = challenge;
            Game.EntryStartGame();
            Game.Menu.Disable();
            // WaitFor's result is asserted, so a sub-mode that never comes fails the test here and
            // not at a later step.
            Assert.True(GameRunner.WaitFor(() => !GameRunner.InSubMode(GameState.SubModes.Init)));
            // Space is pressed once per loop while the tips show, so any number of tip pages
            // works, including none.
            while (GameRunner.InSubMode(GameState.SubModes.GameTips))
            {
                GameRunner.Press(Keys.Space);
            }
            Assert.True(GameRunner.WaitFor(() => GameRunner.InSubMode(GameState.SubModes.InPlay)));
            GameRunner.Draw();
        }

        /// <summary>
        /// Each row gives a room, a challenge index and a pickup type that challenge must contain.
        /// </summary>
        [Theory]
        [InlineData(0, 0, Pickup.Types.Star)]
        [InlineData(0, 2, Pickup.Types.Hoop)]
        [InlineData(2, 0, Pickup.Types.Hoop)]
        [InlineData(1, 2, Pickup.Types.HoopOrder)]
        [InlineData(1, 0, Pickup.Types.Target)]
        [InlineData(3, 0, Pickup.Types.Target)]
        [InlineData(2, 4, Pickup.Types.TargetOrder)]
        [InlineData(4, 1, Pickup.Types.TargetMoving)]
        [InlineData(2, 2, Pickup.Types.TouchPad)]
        [InlineData(3, 2, Pickup.Types.HoverPad)]
        public void EachPickupTypeCompletesAChallengeWithResults(int room, int challenge, Pickup.Types type)
        {
            Start(room, challenge);
            // This check stops a row passing without collecting anything when its challenge has no
            // pickup of that type.
            Assert.True(Game.Level.CountPickupsRemaining(type) > 0);
            Assert.True(Pilot.CollectAll());
            Assert.Equal(0, Game.Level.CountPickupsRemaining(type));

            // Once every pickup is collected, landing on the pad ends the challenge and moves play
            // on to Results.
            Pilot.SetDown(Pilot.LandingPad().Pos);
            Assert.True(GameRunner.WaitFor(() => GameRunner.InSubMode(GameState.SubModes.Results)));
            Assert.Equal(Menu.MenuPages.Results, Game.Menu.MenuPageIndex);
            GameRunner.Draw();
            Challenge played = Game.Rooms[room].Challenges[challenge];
            // The room's own Challenge must hold the same time and score that the result page
            // received.
            Assert.Equal(Game.Communicate.Result.Time.Time, played.BestTime.Time);
            Assert.Equal(Game.Communicate.Result.Score, played.Score);
            Assert.True(Game.Communicate.Result.Score > 0);
        }

        [Fact]
        public void LandingWithPickupsLeftIsNotComplete()
        {
            Start(0, 0);
            Pilot.SetDown(Pilot.LandingPad().Pos);
            // After 120 frames on the pad with the star still there, play stays in InPlay and the
            // not-complete notice shows.
            GameRunner.Frames(120, GameRunner.Pad());
            Assert.True(Game.Player.Landed);
            Assert.True(GameRunner.InSubMode(GameState.SubModes.InPlay));
            Assert.True(Game.Communicate.ShowNotComplete);
        }

        [Fact]
        public void ATouchPadCountsAfterThreeSecondsAtRest()
        {
            Start(2, 2);
            Pickup pad = System.Array.Find(Game.Level.Pickups, p => p.Type == Pickup.Types.TouchPad);
            Pilot.SetDown(pad.Pos);
            // The two waits bracket the three seconds in the test's name: the pad is not counted
            // after 150 frames while the count shows, and is counted by 240.
            GameRunner.Frames(150, GameRunner.Pad());
            Assert.False(pad.PickedUp());
            Assert.True(Game.Communicate.ShowCount);
            GameRunner.Frames(90, GameRunner.Pad());
            Assert.True(pad.PickedUp());
        }

        [Fact]
        public void BladesStrikingTheCeilingCrashAndBackRetries()
        {
            Start(0, 0);
            // Full throttle with the rotor carried slowly up into the ceiling of the room.
            for (int i = 0; i < 300 && !Game.Player.Crashed(); i++)
            {
                // The height starts at 2.45 and rises 0.0005 each frame, so it reaches at most
                // 2.5995 over 300 frames. The loop stops at the first crash.
                Pilot.Carry(new Vector3(0.0f, 2.45f + i * 0.0005f, 0.0f), Vector3.Forward);
                GameRunner.Frame(GameRunner.Sticks(Vector2.Zero, new Vector2(0.0f, 1.0f)));
            }
            Assert.True(Game.Player.Crashed());
            Assert.True(GameRunner.WaitFor(() => GameRunner.InSubMode(GameState.SubModes.Crashed)));
            Assert.Equal(Menu.MenuPages.Crashed, Game.Menu.MenuPageIndex);

            // Back on the crashed page retries: the crash clears, Ready-Go returns and the clock
            // is back at zero.
            GameRunner.Press(Keys.Back);
            Assert.False(Game.Player.Crashed());
            Assert.True(GameRunner.WaitFor(() => GameRunner.InSubMode(GameState.SubModes.ReadyGo)));
            Assert.Equal(0.0f, Game.Communicate.Time.Time);
        }

        [Fact]
        public void ScoreFallsWithTimeAndTheAwardFollowsTheThresholds()
        {
            Challenge challenge = new Challenge(0, "Challenge 1-1", Bitlist.Bits.None, Challenge.TaskMasks.Stars, Challenge.TipMasks.None,
                GameMain.ScoreGold, GameMain.ScoreSilver, GameMain.ScoreBronze, 20.0f, GameMain.ScoreLoss);
            // At the 20-second target the score is exactly gold, 10 seconds faster adds 2000, and
            // at 500 seconds it is 0, not negative.
            Assert.Equal(GameMain.ScoreGold, Level.CalcLevelScore(20.0f, challenge, challenge.ScoreGold));
            Assert.Equal(GameMain.ScoreGold + 2000, Level.CalcLevelScore(10.0f, challenge, challenge.ScoreGold));
            Assert.Equal(0, Level.CalcLevelScore(500.0f, challenge, challenge.ScoreGold));

            // 45 seconds scores within the silver band and 70 seconds within the bronze band.
            challenge.Score = Level.CalcLevelScore(45.0f, challenge, challenge.ScoreGold);
            Assert.Equal(Challenge.Awards.Silver, challenge.Award());
            challenge.Score = Level.CalcLevelScore(70.0f, challenge, challenge.ScoreGold);
            Assert.Equal(Challenge.Awards.Bronze, challenge.Award());
        }
    }
}
