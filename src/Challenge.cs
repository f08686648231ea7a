/*
 * Challenge holds one challenge's rules and the player's standing in it. The constructor fixes the
 * score thresholds and the task and tip masks, builds the "next award" texts, and starts with no
 * best time and no score. Award compares the score with the gold, silver and bronze thresholds in
 * that order, and NextAward uses that result to choose the text for the next tier up. IsLocked
 * reads the game's cheat code bit list, and BonusSelectAsset ties challenge Index 0 to 4 to one
 * bonus bit each in CompletedTaskMask.
 */
using System;
using Microsoft.Xna.Framework;

namespace SelteRa
{
	/// <summary>
	/// A CHallenge instance holds the rules for a type of game play.
	/// </summary>
	public class Challenge
	{
		#region Type Declarations
		public enum Awards
		{
			None = -1,
			Bronze,
			Silver,
			Gold,
		}

		[Flags]
		public enum TaskMasks
		{
			None =			0x00000000,
			Stars =			0x00000001,	// Bit Mask
			Hoops =			0x00000002,	// Bit Mask
			Targets =		0x00000004,	// Bit Mask

			TouchPads =		0x00000008,	// Bit Mask
			HoverPads =		0x00000010, // Onscreen text for hover pads
			BonusB =		0x00000020,	// Flying Start
			BonusO =		0x00000040,	// Landing
			BonusN =		0x00000080,	// Night Time
			BonusU =		0x00000100,	// Under Landing Pad
			BonusS =		0x00000200,	// Sweet Spot
			/// <summary>
			/// AllBonus is the OR of BonusB through BonusS (0x20+0x40+0x80+0x100+0x200 = 0x3e0),
			/// and All adds the low five bits 0x1f.
			/// </summary>
			AllBonus =		0x000003e0,
			All = 			0x000003ff,
		}

		[Flags]
		public enum TipMasks
		{
			None = 			0x00000000,	// This is a nice pretty start to the game
			Stars =			0x00000001,	// Bit Mask
			Hoops =			0x00000002,	// Bit Mask
			Targets =		0x00000004,	// Bit Mask

			TouchPads =		0x00000008,	// Bit Mask
			HoverPads =		0x00000010, // Hover on Touch-down
			LandingPads =	0x00000020, // Landing speed limit
			Bonus =			0x00000040, // Cool. Gold.
			OrderHoops =	0x00000080, // Goes in order
			SmallHoops =	0x00000100, // They're small
			OrderTargets =	0x00000200, // Go in order
			SmallTargets =	0x00000400,	// They're small
			MovingTargets =	0x00000800, // Shoot as they fly by
		}
		#endregion

		#region Public Variables
		public int Index;
		public string Name;
		public Bitlist.Bits BitlistLocked;
		public TaskMasks TaskMask;
		/// <summary>
		/// Starts as None in the constructor and is only read here by BonusSelectAsset, which shows
		/// a bonus asset only once its bit is set.
		/// </summary>
		public TaskMasks CompletedTaskMask;
		public TipMasks TipMask;
		public int ScoreGold;
		public int ScoreSilver;
		public int ScoreBronze;
		public float TimeGold;
		public int ScoreLoss;
		/// <summary>
		/// Marks that no best time has been recorded yet; the constructor gives bestTime this
		/// value.
		/// </summary>
		public const float InvalidBestTime = 9999999.0f;
		public const int InvalidScore = 0;
		#endregion

		#region Private Variables
		private DisplayTime bestTime;
		private int score;
		private string nextAwardGold;
		private string nextAwardSilver;
		private string nextAwardBronze;
		#endregion

		#region Public Read/Write Properties
		public DisplayTime BestTime
		{
			get { return bestTime; }
			set { bestTime = value; }
		}

		public int Score
		{
			get { return score; }
			set { score = value; }
		}
		#endregion

		#region Constructors
		public Challenge(
			int index,
			string name,
			Bitlist.Bits bitlistLocked,
			TaskMasks taskMask,
			TipMasks tipMask,
			int scoreGold,
			int scoreSilver,
			int scoreBronze,
			float timeGold,
			int scoreLoss)
		{
			Index = index;
			Name = name;
			BitlistLocked = bitlistLocked;
			TaskMask = taskMask;
			CompletedTaskMask = TaskMasks.None;
			TipMask = tipMask;
			bestTime = new DisplayTime();
			bestTime.Time = InvalidBestTime;
			score = InvalidScore;
			ScoreGold = scoreGold;
			ScoreSilver = scoreSilver;
			ScoreBronze = scoreBronze;
			TimeGold = timeGold;
			ScoreLoss = scoreLoss;
			// The texts are built once from the constructor arguments, so changing ScoreGold,
			// ScoreSilver or ScoreBronze later does not update them.
			nextAwardGold = "Gold at " + scoreGold + " pts";
			nextAwardSilver = "Silver at " + scoreSilver + " pts";
			nextAwardBronze = "Bronze at " + scoreBronze + " pts";
		}
		#endregion

		#region Public Methods
		public bool IsLocked()
		{
			// The lock state is looked up through BitlistLocked on every call rather than cached.
			return Program.Game.CheatCode.GetBits(BitlistLocked);
		}

		public Awards Award()
		{
			// Tiers are checked highest first, which assumes gold >= silver >= bronze; with
			// 300/200/100, a score of 250 gives Silver and a score of 50 gives None.
			if (score >= ScoreGold)
			{
				return Awards.Gold;
			}
			if (score >= ScoreSilver)
			{
				return Awards.Silver;
			}
			if (score >= ScoreBronze)
			{
				return Awards.Bronze;
			}
			return Awards.None;
		}

		public ResourceMeshes.Assets BonusSelectAsset()
		{
			// An Index outside 0 to 4 falls through to None, as does a challenge whose bonus bit
			// is not yet completed.
			switch (Index)
			{
			case 0:
				return ((CompletedTaskMask & TaskMasks.BonusB) == TaskMasks.None) ?
					ResourceMeshes.Assets.None : ResourceMeshes.Assets.SelectBonusB;
			case 1:
				return ((CompletedTaskMask & TaskMasks.BonusO) == TaskMasks.None) ?
					ResourceMeshes.Assets.None : ResourceMeshes.Assets.SelectBonusO;
			case 2:
				return ((CompletedTaskMask & TaskMasks.BonusN) == TaskMasks.None) ?
					ResourceMeshes.Assets.None : ResourceMeshes.Assets.SelectBonusN;
			case 3:
				return ((CompletedTaskMask & TaskMasks.BonusU) == TaskMasks.None) ?
					ResourceMeshes.Assets.None : ResourceMeshes.Assets.SelectBonusU;
			case 4:
				return ((CompletedTaskMask & TaskMasks.BonusS) == TaskMasks.None) ?
					ResourceMeshes.Assets.None : ResourceMeshes.Assets.SelectBonusS;
			}

			return ResourceMeshes.Assets.None;
		}

		public string NextAward()
		{
			switch(Award())
			{
			case Awards.None:
				return nextAwardBronze;
			case Awards.Bronze:
				return nextAwardSilver;
			case Awards.Silver:
				return nextAwardGold;
			}

			// Reached when the award is already Gold, since there is no higher tier, so callers
			// must handle a null result.
			return null;
		}
		#endregion
	}
}
