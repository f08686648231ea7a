/*
 * Drives the helicopter game on top of the base Game's title, front-end and in-game screens.
 * LoadedMain builds the five rooms of six challenges, the helicopters, cameras and helpers, lets
 * the base class build the menus, then enters the title screen. Each Update method first lets
 * BeginFrame take the developer keys, then runs the shared UpdateMain. In the game, UpdateSubMode
 * steps a state machine from Init through tips and the Ready-Go countdown into play, then on to
 * landing and results or to a crash; ResetLevel and the Entry methods move between these states.
 * The Draw methods render the current mode's scene with stencil shadows and an optional mirror
 * pass, then the menus, HUD and debug text, through shared mesh helpers that pick a mesh slot and
 * shader technique.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    /// <summary>
    /// The game itself: it builds the rooms, challenges and helicopters, and joins the screens of
    /// the base Game (title, front end, game) to the menu, the level, the player and the HUD.
    /// </summary>
    public class GameMain : Game
    {
        /// <summary>
        /// Retry restarts in the Init sub-mode, which shows the tutorial tip or the challenge's
        /// tips again. Crashed restarts in InitAfterCrash, which skips the tips and, in a normal
        /// game, goes straight to the Ready-Go.
        /// </summary>
        public enum LevelResets
        {
            Retry,
            Crashed,
        }

        // Read by Bitlist during its static initialisation, so it is filled here.
        public static string[] RoomNames = new string[] { "Lounge", "Kitchen", "Bedroom", "Playroom", "Attic" };

        // Score thresholds of every challenge. Level.CalcLevelScore gives ScoreGold at the gold
        // time and ScoreLoss more or less for each second slower or faster.
        public const int ScoreGold = 20000;
        public const int ScoreSilver = 15000;
        /// <summary>
        /// ChallengeOver checks this run's score against these three thresholds, highest first, to
        /// pick the award shown on the results page.
        /// </summary>
        public const int ScoreBronze = 10000;
        public const int ScoreLoss = 200;

        /// <summary>
        /// StartReadyGo loads this into readyTime, both before a normal challenge's first attempt
        /// and again after each crash.
        /// </summary>
        private const float ReadyTime = 3.0f;       // Seconds of Ready before Go
        /// <summary>
        /// In play, readyTime keeps counting down past zero until it drops to -GoTime, so Go stays
        /// up for about this long after the run timer starts.
        /// </summary>
        private const float GoTime = 1.0f;          // Seconds that Go stays up in play
        /// <summary>
        /// Loaded into crashingTime when the player crashes; the helicopter keeps being simulated
        /// until it runs out.
        /// </summary>
        private const float CrashingTime = 3.0f;    // Seconds from a crash to the Crashed page
        /// <summary>
        /// The chase camera sits CameraDistance behind and CameraHeight above the smoothed look-at
        /// point. The offset (0, 0.2, 0.8 along the back direction) has length sqrt(0.04 + 0.64),
        /// about 0.825.
        /// </summary>
        private const float CameraDistance = 0.8f;
        private const float CameraHeight = 0.2f;
        /// <summary>
        /// The camera is held this far in front of any room surface that its ray hits.
        /// </summary>
        private const float CameraNearWall = 0.05f;
        private const float ArrowTurnRate = 6.0f;   // Part of the way the guide arrow turns each second

        private GameDetails gameDetails;
        /// <summary>
        /// Four helicopters, each built with its own array index.
        /// </summary>
        private Helicopter[] helicopters;
        private Room[] rooms;
        private ReplayBuffer replayBuffer;
        private Camera camera;
        private Camera cameraFrontend;
        private Camera cameraArrow;
        private Collision collision;
        private CheatCode cheatCode;
        private Bitlist bitlist;
        private Slide slide;
        private HUD hud;
        private Player player;
        /// <summary>
        /// Replaced by a new Level subclass, chosen by room index, on every start and every reset.
        /// </summary>
        private Level level;

        /// <summary>
        /// Counts down from ReadyTime to zero during the Ready-Go, then on into negative values
        /// while Go is shown in play. Only StartReadyGo sets it back.
        /// </summary>
        private float readyTime;
        private float crashingTime;
        /// <summary>
        /// ResetGame clears this, so the next UpdateCamera snaps to the helicopter instead of
        /// blending from where the last run ended.
        /// </summary>
        private bool cameraValid;
        /// <summary>
        /// The smoothed look-at point and the smoothed heading the camera sits behind. Both lag the
        /// helicopter.
        /// </summary>
        private Vector3 cameraLookAt;
        private Vector3 cameraForward;
        /// <summary>
        /// The challenge tip on screen. NextTip resumes the search one past it, and Help1 or beyond
        /// means no tip is left.
        /// </summary>
        private MenuPageShowTips.Tips challengeTip;

        // Developer pages: the debug option list (the key left of 1), the overlay (Tab) and the
        // fly camera (F).
        private DebugOptions debugOptions;
        private DebugOverlay debugOverlay;
        private DebugStats debugStats;
        private FlyCamera flyCamera;
        /// <summary>
        /// While this is true, DrawGame renders from the fly camera's matrix instead of the chase
        /// camera's.
        /// </summary>
        private bool flyCameraOn;

        public GameDetails GameDetails { get { return gameDetails; } }
        public Helicopter[] Helicopters { get { return helicopters; } }
        public Room[] Rooms { get { return rooms; } }
        public ReplayBuffer ReplayBuffer { get { return replayBuffer; } }
        public Camera Camera { get { return camera; } }
        public Camera CameraFrontend { get { return cameraFrontend; } }
        public Collision Collision { get { return collision; } }
        public CheatCode CheatCode { get { return cheatCode; } }
        public Bitlist Bitlist { get { return bitlist; } }
        public Slide Slide { get { return slide; } }
        public HUD Hud { get { return hud; } }
        public Player Player { get { return player; } }
        public Level Level { get { return level; } }

        /// <summary>
        /// The menu pages' constructors, run by base.LoadedMain, already use the game details,
        /// helicopters, replay and front-end camera, so everything is built first.
        /// </summary>
        public override void LoadedMain()
        {
            // Starts from the GameDetails defaults: a tutorial game with standard controls and no
            // saved progress.
            gameDetails = new GameDetails();
            helicopters = new Helicopter[4];
            for (int i = 0; i < helicopters.Length; i++)
            {
                helicopters[i] = new Helicopter(i);
            }
            // Five rooms of six challenges each, with their locks, tasks, tips and gold times.
            rooms = CreateRooms();
            replayBuffer = new ReplayBuffer();
            camera = new Camera();
            cameraFrontend = new Camera();
            // The guide arrow's own fixed camera looks at the origin; the arrow sits below it, at
            // the bottom centre of the screen.
            cameraArrow = new Camera();
            cameraArrow.Position = new Vector3(0.0f, 0.0f, 1.0f);
            cameraArrow.LookAt = Vector3.Zero;
            // Updated once here. Nothing in this class moves the arrow camera afterwards.
            cameraArrow.Update(false);
            collision = new Collision();
            cheatCode = new CheatCode();
            bitlist = new Bitlist();
            slide = new Slide(10.0f);
            hud = new HUD();
            player = new Player(0, -1);
            debugOptions = new DebugOptions();
            debugOverlay = new DebugOverlay();
            debugStats = new DebugStats();
            flyCamera = new FlyCamera();

            base.LoadedMain();

            // Entered only after base.LoadedMain, because it sets a menu page and enables the
            // menu.
            EntryTitleScreen();
        }

        /// <summary>
        /// Room r uses the name texture NamesRoom1 + r and the lock roomLocks[r]. Challenges 0 to 2
        /// of every room have no lock, while challenges 3, 4 and the bonus (5) take their locks
        /// from row r of challengeLocks.
        /// </summary>
        private static Room[] CreateRooms()
        {
            Room[] rooms = new Room[GameDetails.NumRooms];
            // Indexed by room; the first room has no lock bit.
            Bitlist.Bits[] roomLocks = { Bitlist.Bits.None, Bitlist.Bits.UnlockedRoom1, Bitlist.Bits.UnlockedRoom2, Bitlist.Bits.UnlockedRoom3, Bitlist.Bits.UnlockedRoom4 };
            // Row r holds the locks of challenges 3, 4 and 5 of room r.
            Bitlist.Bits[,] challengeLocks = {
                { Bitlist.Bits.UnlockedChallenge14, Bitlist.Bits.UnlockedChallenge15, Bitlist.Bits.UnlockedChallenge1Bonus },
                { Bitlist.Bits.UnlockedChallenge24, Bitlist.Bits.UnlockedChallenge25, Bitlist.Bits.UnlockedChallenge2Bonus },
                { Bitlist.Bits.UnlockedChallenge34, Bitlist.Bits.UnlockedChallenge35, Bitlist.Bits.UnlockedChallenge3Bonus },
                { Bitlist.Bits.UnlockedChallenge44, Bitlist.Bits.UnlockedChallenge45, Bitlist.Bits.UnlockedChallenge4Bonus },
                { Bitlist.Bits.UnlockedChallenge54, Bitlist.Bits.UnlockedChallenge55, Bitlist.Bits.UnlockedChallenge5Bonus } };
            // Gold times: one row per room and one column per challenge, with the bonus last.
            float[,] times = {
                { Level1.ChallengeTime1, Level1.ChallengeTime2, Level1.ChallengeTime3, Level1.ChallengeTime4, Level1.ChallengeTime5, Level1.ChallengeTimeBonus },
                { Level2.ChallengeTime1, Level2.ChallengeTime2, Level2.ChallengeTime3, Level2.ChallengeTime4, Level2.ChallengeTime5, Level2.ChallengeTimeBonus },
                { Level3.ChallengeTime1, Level3.ChallengeTime2, Level3.ChallengeTime3, Level3.ChallengeTime4, Level3.ChallengeTime5, Level3.ChallengeTimeBonus },
                { Level4.ChallengeTime1, Level4.ChallengeTime2, Level4.ChallengeTime3, Level4.ChallengeTime4, Level4.ChallengeTime5, Level4.ChallengeTimeBonus },
                { Level5.ChallengeTime1, Level5.ChallengeTime2, Level5.ChallengeTime3, Level5.ChallengeTime4, Level5.ChallengeTime5, Level5.ChallengeTimeBonus } };

            for (int r = 0; r < rooms.Length; r++)
            {
                // Relies on the room name textures following NamesRoom1 in order in the Assets
                // enum.
                rooms[r] = new Room(ResourceTextures.Assets.NamesRoom1 + r, roomLocks[r]);
                rooms[r].Challenges = new Challenge[GameDetails.NumChallenges];
                for (int c = 0; c < GameDetails.NumChallenges; c++)
                {
                    // For r = 1 and c = 3 the name is "Challenge 2-4". The last challenge (c = 5)
                    // is always named Bonus.
                    string name = c < GameDetails.NumChallenges - 1 ? "Challenge " + (r + 1) + "-" + (c + 1) : "Bonus";
                    // For c = 3 this picks challengeLocks[r, 0]; with r = 1 that is
                    // UnlockedChallenge24.
                    Bitlist.Bits locked = c < 3 ? Bitlist.Bits.None : challengeLocks[r, c - 3];
                    rooms[r].Challenges[c] = new Challenge(c, name, locked, ChallengeTasks(r, c), ChallengeTips(r, c),
                        ScoreGold, ScoreSilver, ScoreBronze, times[r, c], ScoreLoss);
                }
            }
            return rooms;
        }

        /// <summary>
        /// Any room index above 3, or below 0, falls to Level5, as in ChallengeTips and
        /// CreateLevel.
        /// </summary>
        private static Challenge.TaskMasks ChallengeTasks(int room, int challenge)
        {
            switch (room)
            {
                case 0: return Level1.ChallengeTasks(challenge);
                case 1: return Level2.ChallengeTasks(challenge);
                case 2: return Level3.ChallengeTasks(challenge);
                case 3: return Level4.ChallengeTasks(challenge);
                default: return Level5.ChallengeTasks(challenge);
            }
        }

        private static Challenge.TipMasks ChallengeTips(int room, int challenge)
        {
            switch (room)
            {
                case 0: return Level1.ChallengeTips(challenge);
                case 1: return Level2.ChallengeTips(challenge);
                case 2: return Level3.ChallengeTips(challenge);
                case 3: return Level4.ChallengeTips(challenge);
                default: return Level5.ChallengeTips(challenge);
            }
        }

        /// <summary>
        /// Every call builds a fresh level, which is how a reset puts the room back to its starting
        /// state.
        /// </summary>
        private Level CreateLevel(int roomIndex)
        {
            switch (roomIndex)
            {
                case 0: return new Level1();
                case 1: return new Level2();
                case 2: return new Level3();
                case 3: return new Level4();
                default: return new Level5();
            }
        }

        //////////////////////////////////////////////////////////////////////

        public override void EntryTitleScreen()
        {
            GameState.Mode = GameState.Modes.Title;
            // Assigning the mask instead of OR-ing it drops every other flag, including InGame and
            // SignIn.
            GameState.FlagMask = GameState.FlagMasks.TitleScreen;
            Menu.SetMenu(Menu.MenuPages.PressStart, 0, Menu.MenuPages.None);
            Menu.Enable();
            // Player sounds are stopped before the title music starts.
            ResourceSounds.StopAllPlayerSounds();
            ResourceSounds.PlayTitleMusic();
        }

        public override void EntryPressStart(PlayerIndex playerIndex)
        {
            // The base class runs first. Then the pad that pressed Start becomes the player's pad,
            // and the player's name is updated for it.
            base.EntryPressStart(playerIndex);
            player.PlayerIndex = (int)playerIndex;
            player.UpdatePlayerName();
        }

        /// <summary>
        /// Reached when the load after Press Start completes, and from the game. The unlocks are
        /// recomputed from the progress held now, which a load may have changed.
        /// </summary>
        public override void EntryFrontEnd()
        {
            // Swaps the title flag for SignIn. EntryFrontEndPage below clears the in-game flags.
            GameState.FlagMask &= ~GameState.FlagMasks.TitleScreen;
            GameState.FlagMask |= GameState.FlagMasks.SignIn;
            // ClearNewBits runs after UnlockBits, so it acts on the unlocks just recomputed.
            bitlist.UnlockBits();
            bitlist.ClearNewBits();
            // Opens the main page with option 0 active.
            EntryFrontEndPage(Menu.MenuPages.Main, 0);
        }

        public override void EntryStartGame()
        {
            GameState.Mode = GameState.Modes.Game;
            // A new game starts unpaused, and CheckPause is enabled so that Start can pause it.
            GameState.FlagMask &= ~GameState.FlagMasks.Paused;
            GameState.FlagMask |= GameState.FlagMasks.InGame | GameState.FlagMasks.CheckPause | GameState.FlagMasks.SignIn;
            // The level must exist before ResetGame, whose pickup counts read it.
            level = CreateLevel(gameDetails.RoomIndex);
            player.StartGame();
            ResetGame();
            // Set after ResetGame, so the next UpdateSubMode runs the Init case.
            GameState.SubMode = GameState.SubModes.Init;
            ResourceSounds.PlayInGameMusic(ResourceSounds.GetInGameMusic());
            // Collection runs after the new level and music are set up, before play begins.
            GarbageCollect();
        }

        /// <summary>
        /// Restarts the challenge in place: a new level puts back the pickups and the room objects
        /// that touch pads switched off.
        /// </summary>
        public void ResetLevel(LevelResets reset)
        {
            // The level is replaced before the player and game are reset, as in EntryStartGame.
            level = CreateLevel(gameDetails.RoomIndex);
            player.Reset();
            ResetGame();
            // Retry goes back through the tips; Crashed skips them.
            GameState.SubMode = reset == LevelResets.Retry ? GameState.SubModes.Init : GameState.SubModes.InitAfterCrash;
        }

        private void ResetGame()
        {
            Communicate.Reset();
            // Only a normal game has tasks. The tutorial and practice run with TaskMasks.None.
            Communicate.TaskMask = gameDetails.GameType == GameDetails.GameTypes.Normal ? CurrentChallenge().TaskMask : Challenge.TaskMasks.None;
            // The run timer restarts at zero and stays stopped. In this class it is enabled only
            // when a Ready-Go countdown ends, and only normal games start one.
            Communicate.Time.Time = 0.0f;
            Communicate.Time.Enabled = false;
            UpdatePickupCounts();
            hud.Reset();
            hud.Fade.Value = 1.0f;
            cameraValid = false;
        }

        public void EntrySelectNewChallenge()
        {
            // The three selection pages open with -1 as the active option, whereas the main page
            // gets 0.
            EntryFrontEndPage(Menu.MenuPages.SelectChallenge, -1);
        }

        public void EntrySelectRoom()
        {
            EntryFrontEndPage(Menu.MenuPages.SelectRoom, -1);
        }

        public void EntrySelectHelicopter()
        {
            EntryFrontEndPage(Menu.MenuPages.SelectHeli, -1);
        }

        /// <summary>
        /// Leaves the game (if one is on) for a page of the front end, with the menu enabled.
        /// </summary>
        private void EntryFrontEndPage(Menu.MenuPages page, int activeOption)
        {
            GameState.Mode = GameState.Modes.Frontend;
            // InGame, CheckPause and Paused are dropped together, so a paused game does not leave
            // Paused set in the front end.
            GameState.FlagMask &= ~(GameState.FlagMasks.InGame | GameState.FlagMasks.CheckPause | GameState.FlagMasks.Paused);
            // The HUD is turned off whether or not a game was running.
            hud.TurnOff();
            Menu.SetMenu(page, activeOption, Menu.MenuPages.None);
            Menu.Enable();
        }

        private Challenge CurrentChallenge()
        {
            // RoomIndex and ChallengeIndex are used as array indices directly, so they must lie in
            // 0..4 and 0..5.
            return rooms[gameDetails.RoomIndex].Challenges[gameDetails.ChallengeIndex];
        }

        //////////////////////////////////////////////////////////////////////
        // Tips

        private static bool IsTutorialPageBreak(MenuPageShowTips.Tips tip)
        {
            // These five values split the tutorial into sections. NextTip returns to flying when
            // it reaches one.
            return tip == MenuPageShowTips.Tips.Tutorial1PageBreak || tip == MenuPageShowTips.Tips.Tutorial2PageBreak ||
                tip == MenuPageShowTips.Tips.Tutorial3PageBreak || tip == MenuPageShowTips.Tips.Tutorial4PageBreak ||
                tip == MenuPageShowTips.Tips.Tutorial5PageBreak;
        }

        /// <summary>
        /// The value from which NextTip shows the last real tip before the given one.
        /// </summary>
        public static MenuPageShowTips.Tips FindPreviousTutorialTip(MenuPageShowTips.Tips tip)
        {
            // Steps back past any page breaks to the last real tip, then one more, because NextTip
            // increments before it shows. Example: if T - 1 is a page break and T - 2 is a tip,
            // previous becomes T - 2 and T - 3 is returned; NextTip then shows T - 2.
            MenuPageShowTips.Tips previous = tip - 1;
            while (IsTutorialPageBreak(previous))
            {
                previous--;
            }
            return previous - 1;
        }

        /// <summary>
        /// Opens a page over the game, which waits in the given sub-mode.
        /// </summary>
        private void OpenPage(Menu.MenuPages page, GameState.SubModes subMode)
        {
            // The page opens with its first option active, and the game then waits in the given
            // sub-mode.
            Menu.SetMenu(page, 0, Menu.MenuPages.None);
            Menu.Enable();
            GameState.SubMode = subMode;
        }

        private void ShowTip(MenuPageShowTips.Tips tip)
        {
            // The tip's text is set on the tip page before that page is opened.
            Menu.MenuPageShowTips.SetText(tip);
            OpenPage(Menu.MenuPages.ShowTutorialTips, GameState.SubModes.GameTips);
        }

        /// <summary>
        /// The tutorial steps to the next tip and shows it, or goes back to flying on a page break.
        /// A challenge shows the next of its tips, then starts the Ready-Go.
        /// </summary>
        public void NextTip()
        {
            if (gameDetails.GameType == GameDetails.GameTypes.Tutorial)
            {
                // TutorialTip stops at Num (TutorialComplete). Once it is there, each further call
                // just returns to play.
                if (gameDetails.TutorialTip < MenuPageShowTips.Tips.Num)
                {
                    gameDetails.TutorialTip++;
                }
                // A page break or the end of the tips returns to flying, and TutorialTip is left
                // on the break.
                if (IsTutorialPageBreak(gameDetails.TutorialTip) || gameDetails.TutorialTip >= MenuPageShowTips.Tips.Num)
                {
                    GameState.SubMode = GameState.SubModes.InPlay;
                }
                else
                {
                    ShowTip(gameDetails.TutorialTip);
                }
            }
            else
            {
                // The search goes on from the tip after the one just shown.
                ShowChallengeTip(challengeTip + 1);
            }
        }

        /// <summary>
        /// Shows the challenge's first tip from the given one on, or starts the Ready-Go when none
        /// is left.
        /// </summary>
        private void ShowChallengeTip(MenuPageShowTips.Tips from)
        {
            challengeTip = NextChallengeTip(from);
            // Values from Help1 on lie past the challenge tips, so the tips are done.
            if (challengeTip < MenuPageShowTips.Tips.Help1)
            {
                ShowTip(challengeTip);
            }
            else
            {
                StartReadyGo();
            }
        }

        /// <summary>
        /// The challenge's tip bits are the tips Stars to MovingTargets, one for one. Help1 means
        /// none is left.
        /// </summary>
        private MenuPageShowTips.Tips NextChallengeTip(MenuPageShowTips.Tips tip)
        {
            // Bit n of the tip mask stands for tip value n, so the search walks the enum. Example:
            // if only the bits of Stars and Stars + 2 are set, a search from Stars returns Stars,
            // one from Stars + 1 returns Stars + 2, and one from Stars + 3 runs on to Help1.
            Challenge.TipMasks tipMask = CurrentChallenge().TipMask;
            // The loop stops at Help1 whatever the mask holds, so a search started at or before
            // Help1 never returns a value past it.
            while (tip < MenuPageShowTips.Tips.Help1 && ((int)tipMask & (1 << (int)tip)) == 0)
            {
                tip++;
            }
            return tip;
        }

        private void StartReadyGo()
        {
            // Also called after a crash in a normal game, so every attempt gets the full
            // countdown.
            readyTime = ReadyTime;
            GameState.SubMode = GameState.SubModes.ReadyGo;
        }

        //////////////////////////////////////////////////////////////////////
        // Update

        /// <summary>
        /// Clears this frame's debug lines, then takes the developer keys. While the debug option
        /// list is open it takes the input and the rest of the frame waits; true then.
        /// </summary>
        public bool BeginFrame()
        {
            // Debug text is cleared at the start of every frame, including frames the option list
            // takes over, so last frame's lines do not stay.
            debugOverlay.Reset();
            debugStats.Reset();
            if (ActionInput.Debounce(PlayerIndex.One, ActionInput.Inputs.DebugOptions))
            {
                // XOR turns the option list flag over on each press.
                GameState.FlagMask ^= GameState.FlagMasks.DebugOptions;
            }
            if (ActionInput.Debounce(PlayerIndex.One, ActionInput.Inputs.DebugOverlay))
            {
                GameState.ToggleDebug();
            }
            if ((GameState.FlagMask & GameState.FlagMasks.DebugOptions) != 0)
            {
                // 1 << PlayerIndex.One is 1, a mask naming only the first pad.
                debugOptions.Update(1 << (int)PlayerIndex.One);
                // The caller returns at once, so no menu or game update runs while the list is
                // open.
                return true;
            }
            return false;
        }

        public override void UpdateTitle()
        {
            // Same early return as the other updates. The title has no slide to advance.
            if (BeginFrame())
            {
                return;
            }
            UpdateMain();
        }

        public override void UpdateFrontend()
        {
            if (BeginFrame())
            {
                return;
            }
            // The cheat code reads this frame's press before the menu acts on it: a page change
            // debounces every input.
            cheatCode.Update();
            UpdateMain();
            // The slide is advanced after the menu update, in both front-end and game frames.
            slide.Update();
        }

        public override bool CheckPause(out PlayerIndex playerIndex)
        {
            // A negative player index is reported as PlayerIndex.One, so the out value is always a
            // valid pad.
            playerIndex = (PlayerIndex)Math.Max(player.PlayerIndex, 0);
            // Only the player's own Start press pauses, and the press is debounced.
            return player.Debounce(ActionInput.Inputs.Start);
        }

        /// <summary>
        /// The player's pad has just been disconnected (it was connected the frame before), so a
        /// player on the keyboard with no pad is not paused.
        /// </summary>
        public override bool CheckControllerDisconnected(out PlayerIndex playerIndex)
        {
            playerIndex = (PlayerIndex)Math.Max(player.PlayerIndex, 0);
            return player.ControllerDisconnected() && OldGamePadState[(int)playerIndex].IsConnected;
        }

        private void UpdatePickupCounts()
        {
            // Each count is asked of the level afresh, on every play frame and on every reset.
            Communicate.StarsRemaining = level.CountPickupsRemaining(Pickup.Types.Star);
            Communicate.HoopsRemaining = level.CountPickupsRemaining(Pickup.Types.Hoop);
            Communicate.TargetsRemaining = level.CountPickupsRemaining(Pickup.Types.Target);
            Communicate.TouchPadsRemaining = level.CountPickupsRemaining(Pickup.Types.TouchPad);
            Communicate.HoverPadsRemaining = level.CountPickupsRemaining(Pickup.Types.HoverPad);
        }

        public override void UpdateGame()
        {
            if (BeginFrame())
            {
                return;
            }
            // The fly camera toggle is read before the menu update.
            UpdateFlyCamera();
            UpdateMain();
            slide.Update();
            // UpdateMain may have moved out of the game mode; if so, nothing game-side runs this
            // frame.
            if (GameState.Mode != GameState.Modes.Game)
            {
                return;
            }
            // While the game is paused, the sub-mode state machine stands still, and with it the
            // player and the level.
            if ((GameState.FlagMask & GameState.FlagMasks.Paused) == 0)
            {
                UpdateSubMode();
            }
            // The mode is checked again after the sub-mode update. The HUD updates even while the
            // game is paused.
            if (GameState.Mode == GameState.Modes.Game)
            {
                hud.Update();
            }
        }

        private void UpdatePlay(Player.Freezes freeze)
        {
            // The player moves first, then the level updates against the player's physics body for
            // this frame.
            player.Update(freeze);
            level.Update(player.VerletObject);
            // The guide arrow eases toward its target angles. With ArrowTurnRate 6 and an update
            // scale of 1/60, the easing factor is 0.1 per frame.
            float turn = ArrowTurnRate * Game.updateTimeScale;
            Communicate.CurrArrowAngle = Helper.InterpAngle(Communicate.CurrArrowAngle, Communicate.ArrowAngle, turn);
            Communicate.CurrArrowUpDownAngle = Helper.InterpAngle(Communicate.CurrArrowUpDownAngle, Communicate.ArrowUpDownAngle, turn);
            UpdatePickupCounts();
        }

        private void UpdateSubMode()
        {
            bool normal = gameDetails.GameType == GameDetails.GameTypes.Normal;
            switch (GameState.SubMode)
            {
                // The first frame after a start or retry holds the helicopter still and picks how
                // play begins. The tutorial shows its current tip, a normal game shows its first
                // challenge tip (or goes to the Ready-Go if it has none), and practice flies at
                // once.
                case GameState.SubModes.Init:
                    player.Update(Player.Freezes.Freeze);
                    if (gameDetails.GameType == GameDetails.GameTypes.Tutorial)
                    {
                        ShowTip(gameDetails.TutorialTip);
                    }
                    else if (normal)
                    {
                        ShowChallengeTip(MenuPageShowTips.Tips.Stars);
                    }
                    else
                    {
                        GameState.SubMode = GameState.SubModes.InPlay;
                    }
                    break;
                // After a crash the tips are skipped, and a normal game repeats the Ready-Go.
                case GameState.SubModes.InitAfterCrash:
                    player.Update(Player.Freezes.Freeze);
                    if (normal)
                    {
                        StartReadyGo();
                    }
                    else
                    {
                        GameState.SubMode = GameState.SubModes.InPlay;
                    }
                    break;
                case GameState.SubModes.GameTips:
                    // The tip page is up; Select on it calls NextTip.
                    player.Update(Player.Freezes.Freeze);
                    break;
                case GameState.SubModes.NextGameTip:
                    player.Update(Player.Freezes.Freeze);
                    NextTip();
                    break;
                case GameState.SubModes.ReadyGo:
                    // With ReadyTime 3, this takes three seconds' worth of updates. The countdown
                    // and the Ready flag are published through Communicate.
                    readyTime -= Game.updateTimeScale;
                    Communicate.ShowReady = true;
                    Communicate.ReadyTime = readyTime;
                    player.Update(Player.Freezes.ReadyGo);
                    // The run timer starts as soon as the countdown reaches zero. The Go part
                    // carries on in InPlay.
                    if (readyTime <= 0.0f)
                    {
                        Communicate.Time.Enabled = true;
                        GameState.SubMode = GameState.SubModes.InPlay;
                    }
                    break;
                case GameState.SubModes.InPlay:
                    // readyTime runs on from about 0 to -GoTime. The published value is kept at or
                    // below -0.001, so it is negative from the first play frame, even when
                    // readyTime landed exactly on 0.
                    if (normal && readyTime > -GoTime)
                    {
                        readyTime -= Game.updateTimeScale;
                        Communicate.ShowReady = true;
                        Communicate.ReadyTime = Math.Min(readyTime, -0.001f);
                    }
                    // The run timer is updated before the player moves.
                    Communicate.Time.Update();
                    UpdatePlay(Player.Freezes.InPlay);
                    // The crash test comes before the landing test, so a crash wins when both
                    // happen in one frame.
                    if (player.Crashed())
                    {
                        crashingTime = CrashingTime;
                        GameState.SubMode = GameState.SubModes.Crashing;
                    }
                    else if (normal && player.Landed)
                    {
                        // Landing ends a normal challenge only once every pickup is collected.
                        // Otherwise a not-complete notice is raised and play goes on. Tutorial and
                        // practice landings never end the run here.
                        if (level.NoPickupsLeft())
                        {
                            GameState.SubMode = GameState.SubModes.Landed;
                        }
                        else
                        {
                            Communicate.ShowNotComplete = true;
                        }
                    }
                    break;
                case GameState.SubModes.Landed:
                    // Landed lasts one frame: the player is told the challenge is over and one
                    // frozen update runs. The results are worked out on the next frame.
                    player.ChallengeOver();
                    UpdatePlay(Player.Freezes.Freeze);
                    GameState.SubMode = GameState.SubModes.ChallengeOver;
                    break;
                case GameState.SubModes.ChallengeOver:
                    UpdatePlay(Player.Freezes.Freeze);
                    // The challenge's progress is updated before the save is requested and the
                    // results page opens.
                    ChallengeOver();
                    Menu.MenuPageResults.RequestSave = true;
                    OpenPage(Menu.MenuPages.Results, GameState.SubModes.Results);
                    break;
                case GameState.SubModes.Results:
                    UpdatePlay(Player.Freezes.Freeze);
                    break;
                case GameState.SubModes.Crashing:
                    // While crashing, the helicopter is still simulated as in play, and
                    // CrashingTime (3 seconds) passes before the Crashed page opens.
                    UpdatePlay(Player.Freezes.InPlay);
                    crashingTime -= Game.updateTimeScale;
                    if (crashingTime <= 0.0f)
                    {
                        OpenPage(Menu.MenuPages.Crashed, GameState.SubModes.Crashed);
                    }
                    break;
                case GameState.SubModes.Crashed:
                    // The world keeps running behind the Crashed page.
                    UpdatePlay(Player.Freezes.InPlay);
                    break;
            }
        }

        /// <summary>
        /// Works out the result of a completed challenge into Communicate.Result and keeps the
        /// challenge's best time, high score and completed tasks.
        /// </summary>
        public void ChallengeOver()
        {
            Challenge challenge = CurrentChallenge();
            Communicate.Results result = Communicate.Result;
            float time = Communicate.Time.Time;
            int bonus = level.ScoreBonus();
            // This run's score is the level score for its time measured against the gold score,
            // plus the level's bonus.
            int score = Level.CalcLevelScore(time, challenge, challenge.ScoreGold) + bonus;
            // The award is read before the bests can change, for the NewAward test below.
            Challenge.Awards oldAward = challenge.Award();

            result.ResultMask = Communicate.ResultMasks.None;
            result.Time.Time = time;
            // Landing accuracy in percent. A landing a quarter of the pad radius from the centre
            // gives 100 * (1 - 0.25) = 75; anything at or past the radius gives 0; the cast
            // truncates.
            result.Landing = (int)(100.0f * Helper.Limit(1.0f - player.LandedDistToCentre / PickupLandingPad.Radius, 0.0f, 1.0f));
            result.Score = score;
            // The previous bests are recorded before they may be replaced.
            result.PrevBestTime.Time = challenge.BestTime.Time;
            result.PrevHighScore = challenge.Score;

            // The comparison is strict, so an equal time is not a new best; likewise an equal
            // score is not a new high score.
            if (time < challenge.BestTime.Time)
            {
                challenge.BestTime.Time = time;
                result.ResultMask |= Communicate.ResultMasks.NewBestTime;
            }
            if (score > challenge.Score)
            {
                challenge.Score = score;
                result.ResultMask |= Communicate.ResultMasks.NewHighScore;
            }
            // NewAward compares Challenge.Award() after the update with its value before. The
            // award shown below comes from this run's score alone.
            if (challenge.Award() > oldAward)
            {
                result.ResultMask |= Communicate.ResultMasks.NewAward;
            }
            result.NewBestTime.Time = challenge.BestTime.Time;
            result.NewHighScore = challenge.Score;
            // Example: a score of 16000 is below ScoreGold (20000) but at least ScoreSilver
            // (15000), so it earns Silver.
            result.Award = score >= challenge.ScoreGold ? Challenge.Awards.Gold :
                score >= challenge.ScoreSilver ? Challenge.Awards.Silver :
                score >= challenge.ScoreBronze ? Challenge.Awards.Bronze : Challenge.Awards.None;

            // Finishing marks every non-bonus task of the challenge as done. The bonus tasks count
            // only when the level scored a bonus.
            Challenge.TaskMasks completed = challenge.TaskMask & ~Challenge.TaskMasks.AllBonus;
            if (bonus > 0)
            {
                completed |= challenge.TaskMask & Challenge.TaskMasks.AllBonus;
            }
            // OR keeps the tasks from earlier runs; nothing here clears a completed task.
            challenge.CompletedTaskMask |= completed;
        }

        //////////////////////////////////////////////////////////////////////
        // Camera

        /// <summary>
        /// The chase camera behind the helicopter, kept inside the room by the camera collision.
        /// </summary>
        public void UpdateCamera(Helicopter.HelicopterDetails details)
        {
            Vector3 pos = player.VerletObjectOrigin();
            Vector3 forward = player.VerletObjectForward();
            // The vertical part of the heading is cut to a quarter, so climbing or diving tilts
            // the camera less.
            forward.Y *= 0.25f;
            // The first call after a reset snaps to the helicopter.
            if (!cameraValid)
            {
                cameraLookAt = pos;
                cameraForward = forward;
                cameraValid = true;
            }
            else
            {
                // The look-at point blends at the helicopter's own rate. The heading eases per
                // axis, faster in Y (6) than in X and Z (4), each scaled by the update time.
                cameraLookAt = Helper.Blend(cameraLookAt, pos, details.CameraLookAtBlend * Game.updateTimeScale);
                cameraForward = Helper.Interp(cameraForward, forward, new Vector3(4, 6, 4) * Game.updateTimeScale);
            }

            // The camera sits behind the smoothed heading, flattened onto the ground plane.
            Vector3 back = new Vector3(-cameraForward.X, 0.0f, -cameraForward.Z);
            // When the heading is nearly vertical, the flat back vector is close to zero and
            // cannot be normalised, so Vector3.Backward (0, 0, 1) is used instead.
            if (back.LengthSquared() < 0.0001f)
            {
                back = Vector3.Backward;
            }
            back.Normalize();
            // With back (0, 0, 1), the offset is (0, 0.2, 0.8) and its length is about 0.825.
            Vector3 offset = new Vector3(0.0f, CameraHeight, 0.0f) + back * CameraDistance;
            float length = offset.Length();
            Vector3 direction = offset / length;
            float dist;
            // A ray is cast from the look-at point along the offset. A hit nearer than length +
            // 0.05 pulls the camera in to 0.05 short of the surface. Example: a hit at 0.5 gives
            // length 0.45, and a hit at 0.03 gives 0, which puts the camera on the look-at point.
            if (level.CollideCameraRay(cameraLookAt, direction, out dist) && dist < length + CameraNearWall)
            {
                length = Math.Max(dist - CameraNearWall, 0.0f);
            }

            camera.LookAt = cameraLookAt;
            camera.Position = cameraLookAt + direction * length;
            camera.Update(false);
            // Sound is heard from the chase camera's matrix.
            camera.AudioMatrix = camera.CameraMatrix;
        }

        /// <summary>
        /// F switches the game's view to the fly camera, starting where the game camera is, and
        /// back; while it is on, its keys move it and R puts it back where it started.
        /// </summary>
        private void UpdateFlyCamera()
        {
            if (ActionInput.Debounce(PlayerIndex.One, ActionInput.Inputs.FlyCameraToggle))
            {
                flyCameraOn = !flyCameraOn;
                if (flyCameraOn)
                {
                    // The fly camera takes over the game camera's position and heading. Pitch is
                    // asin of the view direction's Y, and yaw is atan2(-X, -Z), so looking along
                    // -Z gives yaw 0.
                    Vector3 direction = Vector3.Normalize(camera.LookAt - camera.Position);
                    flyCamera.Position = camera.Position;
                    flyCamera.Angle = new Vector2((float)Math.Asin(direction.Y), (float)Math.Atan2(-direction.X, -direction.Z));
                    flyCamera.Store();
                }
            }
            if (flyCameraOn)
            {
                // The fly camera's keys move it before its matrix is rebuilt for DrawGame.
                flyCamera.Update();
                flyCamera.UpdateMatrix();
            }
        }

        /// <summary>
        /// A world position in screen pixels, as seen by the game camera.
        /// </summary>
        public Vector2 ProjectTo2D(Vector3 pos)
        {
            // Uses the chase camera even while the fly camera is on, and drops the projected
            // depth.
            Vector3 screen = GraphicsDevice.Viewport.Project(pos, ProjMatrix, camera.CameraMatrix, Matrix.Identity);
            return new Vector2(screen.X, screen.Y);
        }

        //////////////////////////////////////////////////////////////////////
        // Draw

        private void SetLighting(Vector3 lightPos, Vector3 shadowPos, Vector3 cameraPos)
        {
            ShaderEffects.ParamLightPos.SetValue(lightPos);
            ShaderEffects.ParamShadowPos.SetValue(shadowPos);
            // Shadows are cast straight down.
            ShaderEffects.ParamShadowDir.SetValue(Vector3.Down);
            ShaderEffects.ParamCameraPos.SetValue(cameraPos);
            // The colour is reset to opaque white for every scene. DrawOverlayLogo changes it and
            // puts it back.
            ShaderEffects.ParamColour.SetValue(Vector4.One);
            ShaderEffects.ParamTexture.SetValue(ResourceTextures.GetTexture(ResourceTextures.Assets.Toon));
        }

        private void BeginScene(Camera sceneCamera)
        {
            // Colour, depth and stencil are all cleared to black, depth 1 and stencil 0.
            GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer | ClearOptions.Stencil, Color.Black, 1.0f, 0);
            SetCameraMatrix(sceneCamera.CameraMatrix);
            // Front-end scenes are lit from (0, 2, 0), and their shadows come from the same point.
            SetLighting(new Vector3(0.0f, 2.0f, 0.0f), new Vector3(0.0f, 2.0f, 0.0f), sceneCamera.Position);
        }

        private void DrawLevelStatic(LevelStatic levelStatic)
        {
            // Opaque geometry is drawn first, then its shadow volumes into the stencil, then the
            // shadow polygon, and the transparent parts last so they blend over the shadowed
            // scene. The rasterizer state is reset afterwards.
            levelStatic.Draw();
            StencilShadowBegin();
            levelStatic.DrawShadow();
            StencilShadowEnd();
            StencilShadowDrawPoly();
            levelStatic.DrawTransparent();
            GraphicsDevice.RasterizerState = RasterizerStateDefault;
        }

        public override void DrawTitle()
        {
            // The title's 3-D scene comes first, then the press-start overlay meshes, then the
            // sprite menu, with the saving icon and debug text on top.
            BeginScene(cameraFrontend);
            DrawLevelStatic(Menu.MenuPageTitle.LevelStatic);
            Menu.MenuPagePressStart.DrawOverlay();
            SpriteBatchBegin();
            Menu.Draw();
            SpriteBatchEnd();
            DrawSavingIcon();
            DrawDebug();
        }

        public override void DrawFrontend()
        {
            BeginScene(cameraFrontend);
            // The room-select and challenge-select pages both show the room view. Every other
            // page, including the main one, shows the main page's scene.
            switch (Menu.MenuPageIndex)
            {
                case Menu.MenuPages.SelectHeli:
                    DrawLevelStatic(Menu.MenuPageSelectHeli.LevelStatic);
                    break;
                case Menu.MenuPages.SelectRoom:
                case Menu.MenuPages.SelectChallenge:
                    Menu.MenuPageSelectRoom.DrawView(cameraFrontend.Position);
                    Menu.MenuPageSelectRoom.DrawViewSurround();
                    break;
                default:
                    DrawLevelStatic(Menu.MenuPageMain.LevelStatic);
                    break;
            }
            if (Menu.MenuPageIndex == Menu.MenuPages.SelectChallenge)
            {
                Menu.MenuPageSelectChallenge.DrawOverlay();
            }
            DrawPageOverlay();
            SpriteBatchBegin();
            Menu.Draw();
            cheatCode.Draw();
            SpriteBatchEnd();
            DrawSavingIcon();
            DrawDebug();
        }

        /// <summary>
        /// The debug option list while it is open, else the overlay that Tab has chosen.
        /// </summary>
        private void DrawDebug()
        {
            // Only one of the three debug displays is drawn, and the option list takes priority
            // over the overlays.
            SpriteBatchBegin();
            if ((GameState.FlagMask & GameState.FlagMasks.DebugOptions) != 0)
            {
                debugOptions.Draw();
            }
            else if (GameState.DebugOverlay == GameState.DebugOverlays.Messages)
            {
                debugOverlay.Draw();
            }
            else if (GameState.DebugOverlay == GameState.DebugOverlays.Stats)
            {
                debugStats.Draw();
            }
            SpriteBatchEnd();
        }

        private void DrawPageOverlay()
        {
            if (Menu.MenuPageIndex == Menu.MenuPages.ShowTips || Menu.MenuPageIndex == Menu.MenuPages.ShowTutorialTips)
            {
                Menu.MenuPageShowTips.DrawOverlay();
            }
            else if (Menu.MenuPageIndex == Menu.MenuPages.Results)
            {
                Menu.MenuPageResults.DrawOverlay();
            }
        }

        public override void DrawGame()
        {
            GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer | ClearOptions.Stencil, Color.Black, 1.0f, 0);
            // Only the view matrix follows the fly camera. The lighting keeps the chase camera's
            // position.
            Matrix view = flyCameraOn ? flyCamera.CameraMatrix : camera.CameraMatrix;
            SetLighting(level.GetLightPos(), level.GetShadowPos(), camera.Position);

            if (level.MirrorEffect)
            {
                // The room seen in the mirror first: reflected in the glass's plane, drawn with the
                // culling flipped (and Level.Draw's mask); the scene and the glass, at 40%, go over.
                foreach (Level.RoomObject glass in level.RoomObjects)
                {
                    if (glass != null && (glass.FlagMask & Level.FlagMasks.Mirror) != 0)
                    {
                        // The glass faces along its local -X. The plane with that normal through
                        // glass.Pos has distance -dot(normal, Pos).
                        Vector3 normal = Vector3.TransformNormal(-Vector3.UnitX, glass.Matrix);
                        // The reflection is applied before the view, so the world is mirrored and
                        // then viewed.
                        SetCameraMatrix(Matrix.CreateReflection(new Microsoft.Xna.Framework.Plane(normal, -Vector3.Dot(normal, glass.Pos))) * view);
                        MirrorDrawMesh = true;
                        level.Draw();
                        player.Draw();
                        MirrorDrawMesh = false;
                        // Depth and stencil are cleared after each mirror, so the real scene draws
                        // over the reflected colour without being blocked by its depth.
                        GraphicsDevice.Clear(ClearOptions.DepthBuffer | ClearOptions.Stencil, Color.Black, 1.0f, 0);
                    }
                }
                GraphicsDevice.RasterizerState = RasterizerStateDefault;
            }
            SetCameraMatrix(view);

            // Same order as DrawLevelStatic: opaque level, pickups and player first, then shadow
            // volumes and the shadow polygon, then the transparent pickups blended over them.
            level.Draw();
            level.DrawPickupsOutline(Pickup.DrawMasks.NonTransparent);
            level.DrawPickups(Pickup.DrawMasks.NonTransparent);
            player.Draw();
            player.DrawBullets();

            StencilShadowBegin();
            level.DrawShadow();
            level.DrawPickupsShadow();
            player.DrawShadow();
            player.DrawBulletsShadow();
            StencilShadowEnd();
            StencilShadowDrawPoly();

            // Transparent pickups and collected outlines draw with transparent blending; then both
            // blend and rasterizer states go back to their defaults.
            GraphicsDevice.BlendState = BlendStateTransparent;
            level.DrawPickupsOutline(Pickup.DrawMasks.Transparent);
            level.DrawPickups(Pickup.DrawMasks.Transparent);
            level.DrawPickupsCollectedOutline();
            GraphicsDevice.BlendState = BlendStateDefault;
            GraphicsDevice.RasterizerState = RasterizerStateDefault;

            // While a game menu is up, its page overlay is drawn in place of the guide arrow.
            if ((GameState.FlagMask & GameState.FlagMasks.GameMenu) != 0)
            {
                DrawPageOverlay();
            }
            else if (Communicate.ArrowEnabled)
            {
                // The arrow is pitched about X first, then turned to its heading about Y. Its
                // translation is lowered by 0.32 in the arrow camera's space.
                Matrix arrow = Matrix.CreateRotationX(Communicate.CurrArrowUpDownAngle) * Matrix.CreateRotationY(Communicate.CurrArrowAngle);
                arrow.M42 -= 0.32f;
                // DrawOverlayMesh clears depth first, so the room never hides the arrow.
                DrawOverlayMesh(cameraArrow, arrow, ResourceMeshes.Assets.Arrow, Vector3.One);
            }

            // HUD and menu share one sprite batch, and the menu draws over the HUD.
            SpriteBatchBegin();
            hud.Draw();
            if ((GameState.FlagMask & GameState.FlagMasks.GameMenu) != 0)
            {
                Menu.Draw();
            }
            SpriteBatchEnd();
            DrawSavingIcon();
            DrawDebug();
        }

        /// <summary>
        /// Draws one slot of a mesh with a technique. Assets.None, an unloaded asset and an empty
        /// slot draw nothing. The colour parameters set by the caller are kept.
        /// </summary>
        private void DrawMesh(ResourceMeshes.Assets asset, int slot, EffectTechnique technique, Matrix matrix)
        {
            if (asset == ResourceMeshes.Assets.None)
            {
                return;
            }
            // The asset's enum value indexes ResourceMeshes.Meshes.
            ResourceMesh resourceMesh = ResourceMeshes.Meshes[(int)asset];
            if (resourceMesh == null || resourceMesh.Meshes == null)
            {
                return;
            }
            // Going by the helpers below, slot 0 holds the cel-shaded mesh, slot 1 the outline and
            // slot 2 the shadow volume.
            ModelMesh mesh = resourceMesh.Meshes[slot];
            if (mesh == null || mesh.Surfaces == null)
            {
                return;
            }
            // Only the point-light shadow technique needs the mesh's extrude distance.
            if (technique == ShaderEffects.TechniqueShadowDynamicPos)
            {
                ShaderEffects.ParamShadowExtrudeDist.SetValue(mesh.ShadowExtrudeDist);
            }
            // The technique is chosen before the model matrix is set and the mesh is drawn.
            Effect.CurrentTechnique = technique;
            ShaderEffects.ParamModel.SetValue(matrix);
            mesh.SetDeclaration(GraphicsDevice, mesh.Declaration);
            mesh.Draw(GraphicsDevice);
        }

        public void DrawMeshOutline(ResourceMeshes.Assets asset, Matrix matrix)
        {
            // Plain outlines are fully opaque. DrawMeshCollectedOutline passes its own alpha
            // instead.
            ShaderEffects.ParamOutlineAlpha.SetValue(1.0f);
            DrawMesh(asset, 1, ShaderEffects.TechniqueOutline, matrix);
        }

        public void DrawMeshCollectedOutline(ResourceMeshes.Assets asset, Matrix matrix, float alpha)
        {
            ShaderEffects.ParamOutlineAlpha.SetValue(alpha);
            DrawMesh(asset, 1, ShaderEffects.TechniqueCollectedOutline, matrix);
        }

        public void DrawMeshCelShade(ResourceMeshes.Assets asset, Matrix matrix)
        {
            DrawMesh(asset, 0, ShaderEffects.TechniqueCelShadeVertex, matrix);
        }

        public void DrawMeshCelShadeColour(ResourceMeshes.Assets asset, Matrix matrix)
        {
            DrawMesh(asset, 0, ShaderEffects.TechniqueCelShadeColourVertex, matrix);
        }

        public void DrawMeshShadowDynamicDir(ResourceMeshes.Assets asset, Matrix matrix)
        {
            DrawMesh(asset, 2, ShaderEffects.TechniqueShadowDynamicDir, matrix);
        }

        public void DrawMeshShadowDynamicPos(ResourceMeshes.Assets asset, Matrix matrix)
        {
            DrawMesh(asset, 2, ShaderEffects.TechniqueShadowDynamicPos, matrix);
        }

        /// <summary>
        /// A 3-D item drawn over the page with the page's own camera.
        /// </summary>
        private void DrawOverlayMesh(Camera overlayCamera, Matrix matrix, ResourceMeshes.Assets asset, Vector3 colour)
        {
            // Depth and stencil are cleared, so the overlay draws over everything drawn before it.
            GraphicsDevice.Clear(ClearOptions.DepthBuffer | ClearOptions.Stencil, Color.Black, 1.0f, 0);
            SetCameraMatrix(overlayCamera.CameraMatrix);
            // The outline pass uses counter-clockwise culling. The cel pass then draws with
            // default culling in the given colour.
            GraphicsDevice.RasterizerState = RasterizerStateCullModeCounterClockwise;
            DrawMeshOutline(asset, matrix);
            GraphicsDevice.RasterizerState = RasterizerStateDefault;
            ShaderEffects.ParamColour0.SetValue(colour);
            DrawMeshCelShadeColour(asset, matrix);
        }

        private static Vector3 AwardColour(Challenge.Awards award)
        {
            switch (award)
            {
                case Challenge.Awards.Gold: return new Vector3(1.0f, 0.8f, 0.2f);
                case Challenge.Awards.Silver: return new Vector3(0.8f, 0.8f, 0.85f);
                // Bronze, and any other award value, gets the bronze colour.
                default: return new Vector3(0.8f, 0.5f, 0.25f);
            }
        }

        public void DrawOverlayTip(Camera overlayCamera, Matrix matrix, ResourceMeshes.Assets asset, bool colourRed)
        {
            // As the pickups draw them: the next ordered hoop green, the next target blue, others red.
            Vector3 colour = asset == ResourceMeshes.Assets.TipHoopOrder ? new Vector3(0.0f, 1.0f, 0.0f) : new Vector3(0.0f, 0.0f, 1.0f);
            // Red takes priority over both the green and the blue.
            DrawOverlayMesh(overlayCamera, matrix, asset, colourRed ? new Vector3(1.0f, 0.0f, 0.0f) : colour);
        }

        public void DrawOverlayAward(Camera overlayCamera, Matrix matrix, ResourceMeshes.Assets asset, Challenge.Awards award)
        {
            DrawOverlayMesh(overlayCamera, matrix, asset, AwardColour(award));
        }

        public void DrawOverlayAwardBonus(Camera overlayCamera, Matrix matrix, ResourceMeshes.Assets trophy, Challenge.Awards award, ResourceMeshes.Assets bonus)
        {
            DrawOverlayMesh(overlayCamera, matrix, trophy, AwardColour(award));
            // The bonus mesh is drawn white after the trophy. Its own depth clear puts it in
            // front.
            DrawOverlayMesh(overlayCamera, matrix, bonus, Vector3.One);
        }

        /// <summary>
        /// The title logo: the helicopter logo and its wings, then the small letters, which turn
        /// with the timer. Nothing is drawn until the logo has started to fade in.
        /// </summary>
        public void DrawOverlayLogo(Camera overlayCamera, Matrix matrix, float timer, float fade)
        {
            // A fade at or below 0.00001 skips the logo.
            if (fade <= 0.00001f)
            {
                return;
            }
            GraphicsDevice.BlendState = BlendStateTransparent;
            // The fade goes into the alpha of the shader colour.
            ShaderEffects.ParamColour.SetValue(new Vector4(1.0f, 1.0f, 1.0f, fade));
            DrawOverlayMesh(overlayCamera, matrix, ResourceMeshes.Assets.Logo, Vector3.One);
            DrawOverlayMesh(overlayCamera, matrix, ResourceMeshes.Assets.LogoWings, Vector3.One);
            // The letters sway by sin(timer) * 0.1, at most 0.1 radian either way, about the
            // model's Y axis before the logo's matrix is applied.
            Matrix letters = Matrix.CreateRotationY((float)Math.Sin(timer) * 0.1f) * matrix;
            // Relies on LogoSmallA to LogoSmallN being consecutive in the Assets enum.
            for (ResourceMeshes.Assets letter = ResourceMeshes.Assets.LogoSmallA; letter <= ResourceMeshes.Assets.LogoSmallN; letter++)
            {
                DrawOverlayMesh(overlayCamera, letters, letter, Vector3.One);
            }
            // Colour and blend state are put back for the draws that follow.
            ShaderEffects.ParamColour.SetValue(Vector4.One);
            GraphicsDevice.BlendState = BlendStateDefault;
        }

        /// <summary>
        /// One 48x40 cell of the small awards sheet, inside the caller's sprite batch; no award
        /// draws nothing.
        /// </summary>
        public void DrawAwardSmall(Point pos, Challenge.Awards award)
        {
            if (award == Challenge.Awards.None)
            {
                return;
            }
            // The source column is the award's enum value, so value 2 with 48-pixel cells starts
            // at x = 96. Column 0 would belong to None, which is never drawn.
            SpriteBatch.Draw(ResourceTextures.GetTexture(ResourceTextures.Assets.AwardsSmall),
                new Rectangle(pos.X, pos.Y, ResourceTextures.AwardsSmallWidth, ResourceTextures.AwardsSmallHeight),
                new Rectangle((int)award * ResourceTextures.AwardsSmallWidth, 0, ResourceTextures.AwardsSmallWidth, ResourceTextures.AwardsSmallHeight),
                Color.White);
        }
    }
}
