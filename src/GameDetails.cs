using System;
using Microsoft.Xna.Framework;

namespace SelteRa
{
    /// <summary>
    /// The choices of the current game and the progress that is saved. It is written by
    /// XmlSerializer inside SaveLoadData.Data, on the save thread, so the constructor and the
    /// fields never touch Program.Game; only the challenge methods do, on the game thread.
    /// </summary>
    public class GameDetails
    {
        public const int NumRooms = 5;
        public const int NumChallenges = 6;

        /// <summary>
        /// In the order of the main menu's items.
        /// </summary>
        public enum GameTypes
        {
            Tutorial,
            Normal,
            Practice,
        }

        /// <summary>
        /// Tutorial tips are MenuPageShowTips.Tips values, so these are constants of that type.
        /// </summary>
        public static class TutorialTips
        {
            public const MenuPageShowTips.Tips PreviousDirections = MenuPageShowTips.Tips.Tutorial1;
            public const MenuPageShowTips.Tips TutorialComplete = MenuPageShowTips.Tips.Num;
        }

        public GameTypes GameType;
        public int HelicopterIndex;
        public int RoomIndex;
        public int ChallengeIndex;
        public MenuPageControls.ControlTypes ControlType;
        public MenuPageShowTips.Tips TutorialTip;

        // Progress of every challenge, room by room (index room * NumChallenges + challenge).
        public float[] BestTimes;
        public int[] Scores;
        public int[] CompletedTaskMasks;

        public GameDetails()
        {
            GameType = GameTypes.Tutorial;
            ControlType = MenuPageControls.ControlTypes.Standard;
            TutorialTip = MenuPageShowTips.Tips.Tutorial1;
            BestTimes = new float[NumRooms * NumChallenges];
            Scores = new int[NumRooms * NumChallenges];
            CompletedTaskMasks = new int[NumRooms * NumChallenges];
            ClearChallenges();
        }

        /// <summary>
        /// Clears only the saved progress held here; the rooms are left as they are.
        /// </summary>
        public void ClearChallenges()
        {
            for (int i = 0; i < BestTimes.Length; i++)
            {
                BestTimes[i] = Challenge.InvalidBestTime;
                Scores[i] = Challenge.InvalidScore;
                CompletedTaskMasks[i] = (int)Challenge.TaskMasks.None;
            }
        }

        /// <summary>
        /// Copies the progress of every challenge in Program.Game.Rooms into the saved arrays.
        /// </summary>
        public void WriteChallenges()
        {
            Room[] rooms = Program.Game.Rooms;
            for (int r = 0; r < rooms.Length; r++)
            {
                for (int c = 0; c < rooms[r].Challenges.Length; c++)
                {
                    Challenge challenge = rooms[r].Challenges[c];
                    int i = r * NumChallenges + c;
                    BestTimes[i] = challenge.BestTime.Time;
                    Scores[i] = challenge.Score;
                    CompletedTaskMasks[i] = (int)challenge.CompletedTaskMask;
                }
            }
        }

        /// <summary>
        /// Copies the saved arrays back into Program.Game.Rooms. A save with shorter arrays leaves
        /// the remaining challenges with no progress.
        /// </summary>
        public void ReadChallenges()
        {
            Room[] rooms = Program.Game.Rooms;
            for (int r = 0; r < rooms.Length; r++)
            {
                for (int c = 0; c < rooms[r].Challenges.Length; c++)
                {
                    Challenge challenge = rooms[r].Challenges[c];
                    int i = r * NumChallenges + c;
                    bool saved = i < BestTimes.Length && i < Scores.Length && i < CompletedTaskMasks.Length;
                    challenge.BestTime.Time = saved ? BestTimes[i] : Challenge.InvalidBestTime;
                    challenge.Score = saved ? Scores[i] : Challenge.InvalidScore;
                    challenge.CompletedTaskMask = saved ? (Challenge.TaskMasks)CompletedTaskMasks[i] : Challenge.TaskMasks.None;
                }
            }
        }

        /// <summary>
        /// Copies every saved field into an existing instance, the arrays as new copies, so the
        /// save thread never shares an array with the game.
        /// </summary>
        public void CopyTo(GameDetails gameDetails)
        {
            gameDetails.GameType = GameType;
            gameDetails.HelicopterIndex = HelicopterIndex;
            gameDetails.RoomIndex = RoomIndex;
            gameDetails.ChallengeIndex = ChallengeIndex;
            gameDetails.ControlType = ControlType;
            gameDetails.TutorialTip = TutorialTip;
            gameDetails.BestTimes = (float[])BestTimes.Clone();
            gameDetails.Scores = (int[])Scores.Clone();
            gameDetails.CompletedTaskMasks = (int[])CompletedTaskMasks.Clone();
        }
    }
}
