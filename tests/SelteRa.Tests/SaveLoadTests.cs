/*
 * Drives the running game through GameRunner to test saving and loading end to end: progress is
 * set in memory, saved, wiped, then loaded back through the title screen and checked. The
 * full-game tests expect scores, times and room locks to come back, the trial test expects its own
 * file and no restored progress, and the pad chord test expects a fresh start. The full-game tests
 * wipe progress again at their end so later tests start clean.
 */
using System.IO;
using Microsoft.Xna.Framework.Input;
using SelteRa;
using Xunit;

namespace SelteRa.Tests
{
    public class SaveLoadTests
    {
        private static GameMain Game { get { return GameRunner.Game; } }

        private static void Save()
        {
            Game.SaveLoad.SaveGame();
            // The save is polled until SaveGameComplete reports true; a false from WaitFor fails
            // the test.
            Assert.True(GameRunner.WaitFor(() => Game.SaveLoad.SaveGameComplete()));
        }

        private static void LoadFromTheTitle()
        {
            Game.EntryTitleScreen();
            GameRunner.Press(Keys.Enter);
            // A load counts as finished once the game's mode reaches Frontend.
            Assert.True(GameRunner.WaitFor(() => Game.GameState.Mode == GameState.Modes.Frontend));
        }

        /// <summary>
        /// Room 1 done at Bronze, with 1-1 under 10 seconds and Gold on 1-3, which opens Room 2.
        /// </summary>
        private static void EarnRoom2()
        {
            foreach (Challenge challenge in Game.Rooms[0].Challenges)
            {
                challenge.Score = GameMain.ScoreBronze;
                challenge.BestTime.Time = 30.0f;
            }
            Game.Rooms[0].Challenges[0].BestTime.Time = 9.0f;
            Game.Rooms[0].Challenges[2].Score = GameMain.ScoreGold;
        }

        private static void ForgetProgress()
        {
            // Reading the challenges from a new, blank GameDetails wipes the in-memory scores and
            // times, and the unlock bits are refreshed so the lock checks follow the wiped
            // progress.
            new GameDetails().ReadChallenges();
            Game.Bitlist.UnlockBits();
        }

        [Fact]
        public void ProgressSurvivesARestartAndUnlocksAfterTheLoad()
        {
            GameRunner.FullGame(() =>
            {
                GameRunner.MainMenu();
                EarnRoom2();
                Save();
                ForgetProgress();
                Assert.True(Game.Rooms[1].IsLocked());

                LoadFromTheTitle();

                Assert.Equal(9.0f, Game.Rooms[0].Challenges[0].BestTime.Time);
                Assert.Equal(GameMain.ScoreGold, Game.Rooms[0].Challenges[2].Score);
                Assert.False(Game.Rooms[1].IsLocked());
                Assert.False(Game.Rooms[0].Challenges[3].IsLocked());
                // Room 2 opens but Room 3 must stay locked, as only Room 1's challenges carry
                // progress.
                Assert.True(Game.Rooms[2].IsLocked());
                ForgetProgress();
            });
        }

        [Fact]
        public void TrialKeepsItsOwnFileWithNoProgress()
        {
            GameRunner.MainMenu();
            EarnRoom2();
            Save();
            Assert.True(File.Exists(Path.Combine(GameRunner.SaveFolder, SaveLoadData.ContainerName, "helichaltrial.xml")));

            LoadFromTheTitle();

            Assert.Equal(Challenge.InvalidBestTime, Game.Rooms[0].Challenges[0].BestTime.Time);
            Assert.True(Game.Rooms[1].IsLocked());
        }

        [Fact]
        public void SkipAutoLoadChordStartsFresh()
        {
            GameRunner.FullGame(() =>
            {
                GameRunner.MainMenu();
                EarnRoom2();
                Save();
                ForgetProgress();

                // Both shoulders and Back held on the first pad while CheckSkipAutoLoad runs set
                // the flag; the pad is released again before the title screen.
                Game.GamePadState[0] = GameRunner.Pad(Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.Back);
                Game.SaveLoad.CheckSkipAutoLoad();
                Assert.True(Game.SaveLoad.SkipAutoLoad);
                Game.GamePadState[0] = GameRunner.Pad();
                LoadFromTheTitle();

                Assert.Equal(Challenge.InvalidBestTime, Game.Rooms[0].Challenges[0].BestTime.Time);
                // The flag lives on the shared game, so it is cleared for the tests that follow.
                Game.SaveLoad.SkipAutoLoad = false;
            });
        }
    }
}
