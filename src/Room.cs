/*
 * Groups a room's challenges and derives its lock state and progress from them. The completion
 * percentage adds points for each unlocked challenge's award plus points for each bonus letter
 * collected in any unlocked challenge, capped at 100. Challenges starts null and must be assigned
 * before any of the aggregate methods run.
 */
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
    public class Room
    {
        /// <summary>
        /// These are points, not states: bronze 2, silver 5 and gold 10 per challenge, plus 8 per
        /// bonus letter.
        /// </summary>
        public enum Percentage
        {
            Bronze = 2,
            Silver = 5,
            Gold = 10,
            BonusLetter = 8,
        }
        public ResourceTextures.Assets NameAsset;
        public Bitlist.Bits BitlistLocked;
        public Challenge[] Challenges;

        public Room(ResourceTextures.Assets nameAsset, Bitlist.Bits bitlistLocked)
        {
            NameAsset = nameAsset;
            BitlistLocked = bitlistLocked;
            Challenges = null;
        }
        public bool IsLocked()
        {
            // The lock state is read from the bit named by BitlistLocked.
            bool locked = Program.Game.CheatCode.GetBits(BitlistLocked);
            return locked;
        }
        public Challenge.TaskMasks CompletedTaskMask()
        {
            // OR-ing across unlocked challenges means a letter counts once even if it was
            // collected in several challenges.
            Challenge.TaskMasks completedTaskMask = Challenge.TaskMasks.None;
            for (int c = 0; c < Challenges.Length; c++)
            {
                if (!Challenges[c].IsLocked())
                {
                    completedTaskMask |= Challenges[c].CompletedTaskMask;
                }
            }
            return completedTaskMask;
        }
        /// <summary>
        /// Locked challenges are excluded even if they hold a matching award.
        /// </summary>
        public int CountAwards(Challenge.Awards award)
        {
            int count = 0;
            for (int c = 0; c < Challenges.Length; c++)
            {
                if (!Challenges[c].IsLocked() && Challenges[c].Award() == award) count++;
            }
            return count;
        }
        /// <summary>
        /// Returns false at the first locked challenge, or at one whose award compares below the
        /// requested one. The comparison uses the enum's underlying values, so the award order must
        /// follow them.
        /// </summary>
        public bool AchieveAwardOrHigher(Challenge.Awards award)
        {
            for (int c = 0; c < Challenges.Length - 1; c++)
            {
                if (Challenges[c].IsLocked()) return false;
                if (Challenges[c].Award() < award) return false;
            }
            return true;
        }
        public int CalcPercentageComplete()
        {
            int percent = 0;
            for (int c = 0; c < Challenges.Length; c++)
            {
                Challenge challenge = Challenges[c];
                if (!challenge.IsLocked())
                {
                    Challenge.Awards award = challenge.Award();
                    if (award == Challenge.Awards.Bronze)
                    {
                        percent += (int)Room.Percentage.Bronze;
                    }
                    else if (award == Challenge.Awards.Silver)
                    {
                        percent += (int)Room.Percentage.Silver;
                    }
                    else if (award == Challenge.Awards.Gold)
                    {
                        percent += (int)Room.Percentage.Gold;
                    }
                }
            }
            // Example: three golds, one silver and the letters B and S give 30 + 5 + 16 = 51.
            Challenge.TaskMasks taskMask = CompletedTaskMask();
            int letterCount = 0;
            if ((taskMask & Challenge.TaskMasks.BonusB) != 0) letterCount++;
            if ((taskMask & Challenge.TaskMasks.BonusO) != 0) letterCount++;
            if ((taskMask & Challenge.TaskMasks.BonusN) != 0) letterCount++;
            if ((taskMask & Challenge.TaskMasks.BonusU) != 0) letterCount++;
            if ((taskMask & Challenge.TaskMasks.BonusS) != 0) letterCount++;
            percent += (int)Room.Percentage.BonusLetter * letterCount;
            
            // The clamp is needed because enough golds and letters together can exceed 100.
            return Helper.Limit(percent, 0, 100);
        }
    }
}
