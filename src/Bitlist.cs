/*
 * Keeps the game's unlock flags as one bit per Bits entry, packed into 32-bit words, and works out
 * which unlocks the player has earned. UnlockBits reads each room's challenge results from
 * Program.Game and writes each flag through SetNewBit. SetNewBit also marks, in a second word
 * array, every flag whose value flipped during that pass, so callers can ask GetNewBit which
 * unlocks just appeared or disappeared. GetStrings and GetStringUnlock return the requirement text
 * and the unlocked message for the 21 unlock flags from two tables indexed by flag value minus
 * one. The constructor runs ScanBitLengths, because GetBits and SetBits need each entry's field
 * width.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Storage;
using System;

namespace SelteRa
{
    public class Bitlist
    {
        #region Constants
        /// <summary>
        /// Number of words needed for one bit per entry: with Num at 27, (27 + 31) / 32 gives 1, so
        /// every current flag lives in word 0, and growing past 32 entries adds a second word.
        /// </summary>
        private const int NumUInts = ((int)Bits.Num + 31) / 32;

        /// <summary>
        /// Each value is a bit position: value &gt;&gt; 5 picks the word and value &amp; 31 picks
        /// the bit inside it. Strings and StringsUnlocked are indexed by value minus one, so a new
        /// entry needs rows added to both tables in the same order.
        /// </summary>
        public enum Bits
        {
            /// <summary>
            /// Position 0 has no text row; GetStrings returns false and GetStringUnlock returns
            /// null for it.
            /// </summary>
            None,
            UnlockedHelicopter2,
            UnlockedHelicopter3,
            UnlockedRoom1,
            UnlockedRoom2,
            UnlockedRoom3,
            UnlockedRoom4,
            UnlockedChallenge14,
            UnlockedChallenge15,
            UnlockedChallenge1Bonus,
            UnlockedChallenge24,
            UnlockedChallenge25,
            UnlockedChallenge2Bonus,
            UnlockedChallenge34,
            UnlockedChallenge35,
            UnlockedChallenge3Bonus,
            UnlockedChallenge44,
            UnlockedChallenge45,
            UnlockedChallenge4Bonus,
            UnlockedChallenge54,
            UnlockedChallenge55,
            UnlockedChallenge5Bonus,
            /// <summary>
            /// The Spare entries have empty text rows but lie outside the range the string lookups
            /// accept, so those rows are never returned.
            /// </summary>
            Spare1,
            Spare2,
            Spare3,
            Spare4,
            Spare5,
            /// <summary>
            /// Num is the count of real entries and sizes bitCounts and the word arrays; it is not
            /// itself a flag.
            /// </summary>
            Num
        }

        /// <summary>
        /// Requirement text for each unlock, two display lines per row, with row = flag value minus
        /// one. The helicopter and room rows leave the second line null, so callers must handle a
        /// null line2.
        /// </summary>
        private static string[,] Strings = new string[,]
        {
            { "Achieve Gold on Room 3 bonus challenge to unlock", null },
            { "Beat 2 minutes 45 seconds on Room 4 bonus to unlock", null },
            { "Achieve Bronze on all 1-x challenges to unlock", null },
            { "Achieve Bronze on all 2-x challenges to unlock", null },
            { "Achieve Silver on all 3-x challenges to unlock", null },
            { "Achieve Silver on all 4-x challenges to unlock", null },
            { "Beat 10 seconds on", "challenge 1-1 to unlock" },
            { "Achieve Gold on", "challenge 1-3 to unlock" },
            { "Collect all challenge", "Bonus letters to unlock" },
            { "Achieve Silver on", "challenge 2-2 to unlock" },
            { "Beat 50 seconds on", "challenge 2-3 to unlock" },
            { "Collect all challenge", "Bonus letters to unlock" },
            { "Beat 50 seconds on", "challenge 3-2 to unlock" },
            { "Beat 22,000 points on", "challenge 3-3 to unlock" },
            { "Collect all challenge", "Bonus letters to unlock" },
            { "Beat 26,000 points on", "challenge 4-1 to unlock" },
            { "Achieve Silver on", "challenge 4-2 to unlock" },
            { "Collect all challenge", "Bonus letters to unlock" },
            { "Beat 2 minutes on", "challenge 5-1 to unlock" },
            { "Beat 2 minutes 10 seconds on", "challenge 5-3 to unlock" },
            { "Collect all challenge", "Bonus letters to unlock" },
            { "", "" },
            { "", "" },
            { "", "" },
            { "", "" },
            { "", "" }
        };

        /// <summary>
        /// Message shown once an unlock is earned, indexed the same way as Strings. The room
        /// entries are built from GameMain.RoomNames[1] to [4] when this class's static fields are
        /// initialized.
        /// </summary>
        private static string[] StringsUnlocked = new string[]
        {
            "New Helicopter Unlocked",
            "New Helicopter Unlocked",
            GameMain.RoomNames[1] + " Unlocked",
            GameMain.RoomNames[2] + " Unlocked",
            GameMain.RoomNames[3] + " Unlocked",
            GameMain.RoomNames[4] + " Unlocked",
            "Challenge 1-4 unlocked",
            "Challenge 1-5 unlocked",
            "Bonus Challenge unlocked",
            "Challenge 2-4 unlocked",
            "Challenge 2-5 unlocked",
            "Bonus Challenge unlocked",
            "Challenge 3-4 unlocked",
            "Challenge 3-5 unlocked",
            "Bonus Challenge unlocked",
            "Challenge 4-4 unlocked",
            "Challenge 4-5 unlocked",
            "Bonus Challenge unlocked",
            "Challenge 5-4 unlocked",
            "Challenge 5-5 unlocked",
            "Bonus Challenge unlocked",
            "",
            "",
            "",
            "",
            ""
        };
        #endregion

        #region Fields
        /// <summary>
        /// Current value of every flag, one bit each, 32 per word.
        /// </summary>
        private UInt32[] bits;
        /// <summary>
        /// Change marks: a bit here is set when SetNewBit flipped the matching bit in bits, in
        /// either direction, since the last ClearNewBits.
        /// </summary>
        private UInt32[] newbits;
        /// <summary>
        /// Field width per entry from ScanBitLengths: 1 or more for an entry that starts a field, 0
        /// for an entry that only continues the previous one.
        /// </summary>
        private int[] bitCounts;
        #endregion

        #region Constructors
        /// <summary>
        /// Starts with all flags and change marks cleared, then computes field widths, which
        /// GetBits and SetBits read on every call.
        /// </summary>
        public Bitlist()
        {
            bits = new UInt32[NumUInts];
            newbits = new UInt32[NumUInts];
            ClearBits();
            ClearNewBits();
            ScanBitLengths();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Derives field widths from the enum names. An entry whose name does not end in an
        /// underscore plus one character starts a field, and each directly following entry whose
        /// name does end that way widens it by one bit. None of the current names has an
        /// underscore, so LastIndexOf returns -1. For UnlockedRoom1 that is not 13 - 2 = 11, so its
        /// count starts at 1; the next name fails the same test and breaks the loop, which leaves
        /// every width at 1.
        /// </summary>
        void ScanBitLengths()
        {
            bitCounts = new int[(int)Bits.Num];
            for (int i = 0; i < (int)Bits.Num; i++)
            {
                int numBits = 1;
                string name = ((Bits)i).ToString();
                if (name.LastIndexOf('_') != name.Length - 2)
                {
                    for (int j = i + 1; j < (int)Bits.Num; j++)
                    {
                        name = ((Bits)j).ToString();
                        if (name.LastIndexOf('_') != name.Length - 2)
                            break;
                        numBits++;
                    }
                    bitCounts[i] = numBits;
                }
                else
                {
                    // Entries that only continue a field get width 0, and GetBits and SetBits then
                    // take the single-bit path for them.
                    bitCounts[i] = 0;
                }
            }
        }

        /// <summary>
        /// Clears every flag but leaves the change marks untouched.
        /// </summary>
        public void ClearBits()
        {
            for (int i = 0; i < NumUInts; i++)
                bits[i] = 0;
        }

        /// <summary>
        /// Clears every change mark; UnlockBits calls this first so that the marks describe only
        /// its own pass.
        /// </summary>
        public void ClearNewBits()
        {
            for (int i = 0; i < NumUInts; i++)
                newbits[i] = 0;
        }

        /// <summary>
        /// Reads a flag or a multi-bit field: a width above 1 is read as an unsigned number
        /// starting at this entry's bit, otherwise the result is 0 or 1.
        /// </summary>
        public int GetBits(Bits bit)
        {
            int count = bitCounts[(int)bit];
            if (count > 1)
                return GetBits(bit, count);
            return GetBit(bit);
        }

        /// <summary>
        /// Writes a flag or field according to its width; on the single-bit path any nonzero value
        /// sets the bit and 0 clears it. Neither path records a change mark.
        /// </summary>
        public void SetBits(Bits bit, int value)
        {
            int count = bitCounts[(int)bit];
            if (count > 1)
                SetBits(bit, count, value);
            else
                SetBit(bit, value);
        }

        /// <summary>
        /// Flips one flag in bits only; the change marks are left alone.
        /// </summary>
        public void ToggleBit(Bits bit)
        {
            int i, b;
            // Example: Spare1 is 22, so 22 >> 5 = 0 selects word 0 and 22 & 31 = 22 selects bit
            // 22.
            i = (int)bit >> 5;
            b = (int)bit & 31;
            if ((bits[i] & (1 << b)) == 0)
                bits[i] |= ((UInt32)1) << b;
            else
                bits[i] &= ~(((UInt32)1) << b);
        }

        /// <summary>
        /// Returns 1 when the flag's bit is set, otherwise 0.
        /// </summary>
        private int GetBit(Bits bit)
        {
            int i, b;
            i = (int)bit >> 5;
            b = (int)bit & 31;
            if ((bits[i] & (1 << b)) != 0)
                return 1;
            return 0;
        }

        private void SetBit(Bits bit, int value)
        {
            int i, b;
            i = (int)bit >> 5;
            b = (int)bit & 31;
            if (value == 0)
                bits[i] &= ~(((UInt32)1) << b);
            else
                bits[i] |= ((UInt32)1) << b;
        }

        /// <summary>
        /// Returns 1 when SetNewBit changed this flag since the last ClearNewBits, whether the flag
        /// was turned on or off.
        /// </summary>
        public int GetNewBit(Bits bit)
        {
            int i, b;
            i = (int)bit >> 5;
            b = (int)bit & 31;
            if ((newbits[i] & (1 << b)) != 0)
                return 1;
            return 0;
        }

        /// <summary>
        /// Compares with the old value before overwriting, so a change mark is added only when the
        /// bit actually flips. Writing the same value again leaves the mark as it was.
        /// </summary>
        private void SetNewBit(Bits bit, int value)
        {
            int i, b;
            i = (int)bit >> 5;
            b = (int)bit & 31;
            if (value == 0)
            {
                if ((bits[i] & (1 << b)) != 0)  // new bit cleared
                {
                    newbits[i] |= ((UInt32)1) << b;
                }
                bits[i] &= ~(((UInt32)1) << b);
            }
            else
            {
                if ((bits[i] & (1 << b)) == 0)  // new bit set
                {
                    newbits[i] |= ((UInt32)1) << b;
                }
                bits[i] |= ((UInt32)1) << b;
            }
        }

        /// <summary>
        /// Reads count bits starting at the entry's position, taking the high part from the
        /// following word when the field runs past bit 31.
        /// </summary>
        private int GetBits(Bits bit, int count)
        {
            int i, b;
            i = (int)bit >> 5;
            b = (int)bit & 31;
            // Mask with the low count bits set: for count 3, MaxValue << 3 ends in ...11111000,
            // and its complement is 7.
            UInt32 mask = ~(UInt32.MaxValue << count);
            UInt32 value = bits[i] >> b;
            value &= mask;
            // Number of bits that spill into the next word. Example: b = 30 and count = 4 give
            // extra = 2, so bits 30-31 of this word form the low two bits, and bits 0-1 of the
            // next word are shifted up by 4 - 2 = 2.
            int extra = b + count - 32;
            if (extra > 0)
            {
                mask = ~(UInt32.MaxValue << extra);
                UInt32 nextValue = bits[i + 1] & mask;
                value |= nextValue << (count - extra);
            }
            return (int)value;
        }

        /// <summary>
        /// Writes the low count bits of value into the field at the entry's position. The old
        /// contents are cleared first so stale 1 bits do not survive, and higher bits of value are
        /// dropped.
        /// </summary>
        private void SetBits(Bits bit, int count, int value)
        {
            int i, b;
            i = (int)bit >> 5;
            b = (int)bit & 31;

            UInt32 buildValue = (UInt32)value;      // get the value and 0 all the non-used bits
            UInt32 mask = ~(UInt32.MaxValue << count);
            buildValue &= mask;

            // Shifting the mask to the field's position limits the clearing to the field's own
            // bits; for a field crossing the word end, the upper mask bits fall off in this shift
            // and are handled below.
            mask <<= b;                             // remove the old bits
            bits[i] &= ~mask;

            bits[i] |= buildValue << b;             // set the new bits

            // Example: b = 30, count = 4, value 1011 binary. The shift above kept value bits 0-1
            // (11) in bits 30-31, and below, value >> 2 = 10 goes into bits 0-1 of the next word.
            int extra = b + count - 32;
            if (extra > 0)
            {
                mask = ~(UInt32.MaxValue << extra);
                bits[i + 1] &= ~mask;               // remove the rest of the old bits

                bits[i + 1] |= buildValue >> (count - extra);  // set the last of the new bits
            }
        }

        /// <summary>
        /// Returns the two-line requirement text and true for UnlockedHelicopter2 through
        /// UnlockedChallenge5Bonus, which are values 1 to 21 and rows 0 to 20.
        /// </summary>
        public static bool GetStrings(Bits bit, out string line1, out string line2)
        {
            if (bit >= Bits.UnlockedHelicopter2 && bit <= Bits.UnlockedChallenge5Bonus)
            {
                line1 = Strings[(int)bit-1, 0];
                line2 = Strings[(int)bit-1, 1];
                return true;
            }
            // None, the Spare entries and Num end up here, with both lines null and a false
            // result.
            line1 = line2 = null;
            return false;
        }

        /// <summary>
        /// Uses the same range rule as GetStrings and returns null for entries that have no unlock
        /// message.
        /// </summary>
        public static string GetStringUnlock(Bits bit)
        {
            if (bit >= Bits.UnlockedHelicopter2 && bit <= Bits.UnlockedChallenge5Bonus)
            {
                return StringsUnlocked[(int)bit - 1];
            }
            return null;
        }

        /// <summary>
        /// Recomputes every unlock from current challenge results, so an unlock whose condition no
        /// longer holds is cleared again and marked as changed. Rooms and challenges are
        /// zero-based: the comments' Challenge n-m reads Rooms[n-1].Challenges[m-1], and the bonus
        /// challenge is index 5.
        /// </summary>
        public void UnlockBits()
        {
            // Clearing first means that afterwards GetNewBit reports only the flags this pass
            // changed.
            ClearNewBits();
            // room and challenges are reused: each SetNewBit reads whichever room was assigned
            // last, until the next reassignment.
            Room room;
            Challenge[] challenges;

            // Helicopter 2 - Must get a gold in the Room 3 bonus challenge
            room = Program.Game.Rooms[2];
            challenges = room.Challenges;
            // Award is compared by enum order, so Gold or anything ordered after it passes.
            SetNewBit(Bits.UnlockedHelicopter2, challenges[5].Award() >= Challenge.Awards.Gold ? 1 : 0);

            // Helicopter 3 - Must achieve < 2 minutes 45 seconds on the Room 4 bonus challenge
            room = Program.Game.Rooms[3];
            challenges = room.Challenges;
            // Best times are in seconds: 2 minutes 45 seconds is 2 * 60 + 45 = 165, and the test
            // is strict, so exactly 165 fails.
            SetNewBit(Bits.UnlockedHelicopter3,
                challenges[5].BestTime.Time < 165 ? 1 : 0);

            // Challenge 1-4 - Must achieve < 10 seconds on 1-1
            room = Program.Game.Rooms[0];
            challenges = room.Challenges;
            // challenges now refers to the first room and serves this check and the next two.
            SetNewBit(Bits.UnlockedChallenge14,
                challenges[0].BestTime.Time < 10 ? 1 : 0);

            // Challenge 1-5 - Must get a gold in 1-3
            SetNewBit(Bits.UnlockedChallenge15,
                challenges[2].Award() >= Challenge.Awards.Gold ? 1 : 0);

            // Bonus 1 - All bonus challenges in Room 1 have been collected
            SetNewBit(Bits.UnlockedChallenge1Bonus,
                (room.CompletedTaskMask() & Challenge.TaskMasks.AllBonus) == Challenge.TaskMasks.AllBonus ? 1 : 0);

            // Room 2 - Get at least a bronze in all 1-x challenges
            room = Program.Game.Rooms[1];
            challenges = room.Challenges;
            // Room unlocks test the previous room, read directly from the Rooms array rather than
            // from room; UnlockedRoom1 is the flag for the second room.
            SetNewBit(Bits.UnlockedRoom1,
                Program.Game.Rooms[0].AchieveAwardOrHigher(Challenge.Awards.Bronze) ? 1 : 0);

            // Challenge 2-4 - Must get at least a silver in 2-2
            SetNewBit(Bits.UnlockedChallenge24,
                challenges[1].Award() >= Challenge.Awards.Silver ? 1 : 0);

            // Challenge 2-5 - Must achieve < 50 seconds on 2-3
            SetNewBit(Bits.UnlockedChallenge25,
                challenges[2].BestTime.Time < 50 ? 1 : 0);

            // Bonus 2 - All bonus challenges in Room 2 have been collected
            SetNewBit(Bits.UnlockedChallenge2Bonus,
                (room.CompletedTaskMask() & Challenge.TaskMasks.AllBonus) == Challenge.TaskMasks.AllBonus ? 1 : 0);

            // Room 3 - Must get at least a bronze in all 2-x challenges
            room = Program.Game.Rooms[2];
            // The third room's challenges now feed 3-4, 3-5 and its bonus check. Score checks use
            // a strict greater-than, so exactly 22,000 points does not unlock 3-5.
            challenges = room.Challenges;
            SetNewBit(Bits.UnlockedRoom2,
                Program.Game.Rooms[1].AchieveAwardOrHigher(Challenge.Awards.Bronze) ? 1 : 0);

            // Challenge 3-4 - Must achieve < 50 seconds on 3-2
            SetNewBit(Bits.UnlockedChallenge34,
                challenges[1].BestTime.Time < 50 ? 1 : 0);

            // Challenge 3-5 - Must beat 22,000 points on 3-3
            SetNewBit(Bits.UnlockedChallenge35,
                challenges[2].Score > 22000 ? 1 : 0);

            // Bonus 3 - All bonus challenges in Room 3 have been collected
            SetNewBit(Bits.UnlockedChallenge3Bonus,
                (room.CompletedTaskMask() & Challenge.TaskMasks.AllBonus) == Challenge.TaskMasks.AllBonus ? 1 : 0);

            // Room 4 - Must get at least a silver in all 3-x challenges
            room = Program.Game.Rooms[3];
            challenges = room.Challenges;
            // The third and fourth rooms need Silver or better on every challenge, where the first
            // two rooms needed only Bronze.
            SetNewBit(Bits.UnlockedRoom3,
                Program.Game.Rooms[2].AchieveAwardOrHigher(Challenge.Awards.Silver) ? 1 : 0);

            // Challenge 4-4 - Must beat 26,000 points on 4-1
            SetNewBit(Bits.UnlockedChallenge44,
                challenges[0].Score > 26000 ? 1 : 0);

            // Challenge 4-5 - Must get at least a silver on 4-2
            SetNewBit(Bits.UnlockedChallenge45,
                challenges[1].Award() >= Challenge.Awards.Silver ? 1 : 0);

            // Bonus 4 - All bonus challenges in Room 4 have been collected
            SetNewBit(Bits.UnlockedChallenge4Bonus,
                (room.CompletedTaskMask() & Challenge.TaskMasks.AllBonus) == Challenge.TaskMasks.AllBonus ? 1 : 0);

            // Room 5 - Must get at least a silver in all 4-x challenges
            room = Program.Game.Rooms[4];
            // Bonus unlocks AND the room's completed-task mask with AllBonus and require the
            // result to equal AllBonus, so every bonus bit must be set, not just one.
            challenges = room.Challenges;
            // The time thresholds below are in seconds: 120 for 2 minutes and 130 for 2 minutes 10
            // seconds.
            SetNewBit(Bits.UnlockedRoom4,
                Program.Game.Rooms[3].AchieveAwardOrHigher(Challenge.Awards.Silver) ? 1 : 0);

            // Challenge 5-4 - Must achieve < 2 minutes on 5-1
            SetNewBit(Bits.UnlockedChallenge54,
                challenges[0].BestTime.Time < 120 ? 1 : 0);

            // Challenge 5-5 - Must achieve < 2 minutes 10 seconds on 5-3
            SetNewBit(Bits.UnlockedChallenge55,
                challenges[2].BestTime.Time < 130 ? 1 : 0);

            // Bonus 5 - All bonus challenges in Room 5 have been collected
            SetNewBit(Bits.UnlockedChallenge5Bonus,
                (room.CompletedTaskMask() & Challenge.TaskMasks.AllBonus) == Challenge.TaskMasks.AllBonus ? 1 : 0);
        }

        public void Debug()
        {
        }

        public void DebugBitCounts()
        {
        }

        public void DebugBits(Bits bit)
        {
        }
        #endregion
    }
}
