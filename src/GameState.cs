using System;
using Microsoft.Xna.Framework;

namespace SelteRa
{
	/// <summary>
	/// Manages the flow of the Game.Modes and SubModes of the game.
	/// </summary>
	public class GameState
	{
		#region Type Declarations
		/// <summary>
		/// Order matters: ToggleDebug cycles by numeric value, so Stats must stay the last entry.
		/// </summary>
		public enum DebugOverlays
		{
			None = 0,
			Messages,
			Stats,
		}

		/// <summary>
		/// Bits are combined in FlagMask, and Paused is not meant to be set together with GameMenu.
		/// </summary>
		[Flags]
		public enum FlagMasks
		{
			DebugOptions =	0x00000001,
			GameMenu =		0x00000002,
			InGame =		0x00000004,
			CheckPause =	0x00000008,
			Paused =		0x00000010,	// Should not be set with GameMenu
			TitleScreen =	0x00000020,
			SignIn =		0x00000040,
			Black =			0x00000080,	// Transition from black
		}

		public enum Modes
		{
			Boot = 0,			// Show boot menu
			SplashFadeIn,		// Transition to splash screen
			Splash,				// Show Cyroria Splash screen
			Title,				// Show Cyroria Title screen
			Frontend,			// Go to game menu
			Game,				// Play game
			ExitApp,			// Exit app
			ExitGame,			// Exit game to menus
			Shutdown,			// Exit
		}

		public enum SubModes
		{
			None = 0,
			Init,			// Game Mode init
			InitAfterCrash,	// Restarting after crash
			GameTips,		// Game Tip/loading screen after hitting start
			NextGameTip,	// Show next game tip after 3 seconds
			ReadyGo,		// Ready Go tutorial after load camera Move-In to player
			InPlay,			// Play the game
			Landed,			// Landed on the pad
			ChallengeOver,	// End challenge
			Results,		// Challenge Results
			Crashing,		// Player crashed, still facing camera, explosion continues.
			Crashed,		// Player sunk to ground, still facing camera.
		}
		#endregion

		#region Private Variables
		private Modes mode;
		private SubModes subMode;
		private DebugOverlays debugOverlay;
		private FlagMasks flagMask;
		#endregion

		#region Public Read/Write Properties
		public Modes Mode
		{
			get { return mode; }
			set
			{
				// Setting Mode always clears SubMode to None, so a caller that needs a sub mode
				// must set it after Mode, not before.
				mode = value;
				subMode = SubModes.None;
			}
		}

		public SubModes SubMode
		{
			get { return subMode; }
			set { subMode = value; }
		}

		public DebugOverlays DebugOverlay
		{
			get { return debugOverlay; }
			set { debugOverlay = value; }
		}

		public FlagMasks FlagMask
		{
			get { return flagMask; }
			set { flagMask = value; }
		}

		#endregion

		#region Public Read/Write Methods
		/// <summary>
		/// Toggle debug overlay modes
		/// </summary>
		public void ToggleDebug()
		{
			// Pre-increment steps None to Messages to Stats, and past the last value wraps to
			// None. Adding an overlay after Stats means updating this bound or it will never be
			// reached.
			if (++debugOverlay > DebugOverlays.Stats)
			{
				debugOverlay = DebugOverlays.None;
			}
		}
		#endregion
	}
}
