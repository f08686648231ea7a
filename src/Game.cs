/*
 * Runs an XNA game shell. It sets up a full-screen 1280x720 multisampled device and loads shared
 * resources. Each frame it polls four game pads and the keyboard, then steps a mode machine held
 * in GameState.Mode (boot, splash, title, front end, game, exit, shutdown), and Update and Draw
 * both switch on that mode. Modes without their own case fall to UpdateMain, which handles saving,
 * sign-out, press-start loading and pausing through a private States sub-machine. The title,
 * front-end, game, Entry* and Check* methods are empty virtual hooks for a subclass. Render states
 * for culling, stencil shadow volumes and blending are built once and shared with sprite,
 * projection and gamma helpers.
 */
#region Using Statements
using System;
using System.Diagnostics;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
#endregion

namespace SelteRa
{
	/// <summary>
	/// This is the main type for your game
	/// </summary>
	public class Game : Microsoft.Xna.Framework.Game
	{
		/// <summary>
		/// Exponent used by GammaColour: each colour channel is raised to 1/1.35, so an input of
		/// 0.5 comes out at about 0.60.
		/// </summary>
		public const float Gamma = 1.35f;
		/// <summary>
		/// Near clip distance for projMatrix. The same 0.05 is also used as the 5% inset of every
		/// widescreen SafeArea below, so changing it moves the safe area too.
		/// </summary>
		public const float NearPlane = 0.05f;
		public const float FarPlane = 50f;
		/// <summary>
		/// Vertical field of view of pi/4, which is 45 degrees.
		/// </summary>
		public const float VFOV = (float)Math.PI * 0.25f;
		/// <summary>
		/// Targets for screenFade. Draw overlays black with alpha equal to screenFade.Value, so
		/// FadeIn (0) shows the scene and FadeOut (1) covers it completely.
		/// </summary>
		public const float FadeIn = 0f;
		public const float FadeOut = 1f;
		/// <summary>
		/// Default alpha of the black full-screen quad that StencilShadowDrawPoly() lays over
		/// stencilled pixels.
		/// </summary>
		public const float ShadowAlpha = 0.4f;

		private const long TicksPerFrame = 831000;
		/// <summary>
		/// Sample count written into the presentation parameters by
		/// GraphicsPreparingDeviceSettings.
		/// </summary>
		private const int MSAACount = 2;

		// Resources
		private static GraphicsDeviceManager graphics;
		private GamerServicesComponent gamerServices;
		private SpriteBatch spriteBatch;
		private SpriteFont spriteFont;
		private bool spriteFontLarge;	// True if SpriteFont is the larger version, used on non HD displays
		/// <summary>
		/// Current pad state per player, indexed 0-3 as PlayerIndex One to Four. It is refreshed at
		/// the start of every Update that is not in shutdown.
		/// </summary>
		private GamePadState[] gamePadState;
		/// <summary>
		/// Previous frame's pad state, copied from gamePadState at the end of Update so that
		/// presses can be found by comparing the two arrays. Initialize seeds it so the first frame
		/// has a real baseline.
		/// </summary>
		private GamePadState[] oldGamePadState;
		private KeyboardState keyboardState;
		private KeyboardState oldKeyboardState;
		private SaveLoad saveload;
		private SaveLoadMessage saveloadMessage;
		private Random rand;
		private Matrix projMatrix;
		private Matrix orthoMatrix;
		private Matrix viewOrthoMatrix;
		/// <summary>
		/// Viewport size as floats, read from the device on each Update. aspectRatio is taken from
		/// displayDetails, not from the viewport.
		/// </summary>
		private float viewportWidth, viewportHeight, aspectRatio;
		private Effect effect;
		private ShaderEffects shaderEffects;
		private ResourceTextures resourceTextures;
		private ResourceMeshes resourceMeshes;
		private ResourceCollisionMeshes resourceCollisionMeshes;
		private ResourceSounds resourceSounds;
		/// <summary>
		/// Started in LoadContent and stopped in UnloadContent. Update reads ElapsedTicks from it
		/// to time itself.
		/// </summary>
		private Stopwatch watch;
		private DisplayDetails displayDetails;
		private ActionInput actionInput;
		private Helper helper;
		private Communicate communicate;
		private GameState gameState;
		private GameSplash gameSplash;
		private GameExit gameExit;
		private Fade screenFade;
		private Fonts fonts;
		private Menu menu;
		/// <summary>
		/// When true, RasterizerStateDefault and RasterizerStateCullModeCounterClockwise return the
		/// variants that cull the opposite winding. DefaultRenderState clears it at the start of
		/// every Draw.
		/// </summary>
		private bool mirrorDrawMesh;

		/// <summary>
		/// Sub-state of UpdateMain: idle, waiting for a press-start load to finish, or waiting for
		/// the sign-out message to be dismissed.
		/// </summary>
		private enum States
		{
			None,
			LoadingGame,
			SignOut,
		}
		/// <summary>
		/// Elapsed seconds of the last Update, clamped to at most 0.02. It is static so other
		/// classes can read it without a Game reference.
		/// </summary>
		public static float updateTimeScale = 1f;
		/// <summary>
		/// Counts the Updates that ran outside shutdown.
		/// </summary>
		public static int updateCount = 0;
		/// <summary>
		/// Stopwatch ticks spent in the last non-shutdown Update.
		/// </summary>
		public static long updateTicks = 0;
		private States state;
		/// <summary>
		/// Driven by UpdateSavingIcon. The fade follows saveload.Saving, and savingIconFrame steps
		/// down once every seven UpdateMain calls.
		/// </summary>
		private Fade savingIconFade;
		private int savingIconCount;
		private int savingIconFrame;

		// Properties
		public SpriteBatch SpriteBatch { get { return spriteBatch; } }
		public SpriteFont SpriteFont { get { return spriteFont; } }
		public bool SpriteFontLarge { get { return spriteFontLarge; } }	// True if SpriteFont is the larger version, used on non HD displays
		public GamePadState[] GamePadState { get { return gamePadState; } }
		public GamePadState[] OldGamePadState { get { return oldGamePadState; } }
		public KeyboardState KeyboardState { get { return keyboardState; } set { keyboardState = value; } }
		public KeyboardState OldKeyboardState { get { return oldKeyboardState; } set { oldKeyboardState = value; } }
		public SaveLoad SaveLoad { get { return saveload; } }
		public SaveLoadMessage SaveLoadMessage { get { return saveloadMessage; } }
		public Random Rand { get { return rand; } }
		public Matrix ProjMatrix { get { return projMatrix; } }
		public Matrix OrthoMatrix { get { return orthoMatrix; } }
		public Matrix ViewOrthoMatrix { get { return viewOrthoMatrix; } }
		public float ViewportWidth { get { return viewportWidth; } }
		public float ViewportHeight { get { return viewportHeight; } }
		public float AspectRatio { get { return aspectRatio; } }
		public Effect Effect { get { return effect; } }
		public ShaderEffects ShaderEffects { get { return shaderEffects; } }
		public ResourceTextures ResourceTextures { get { return resourceTextures; } }
		public ResourceMeshes ResourceMeshes { get { return resourceMeshes; } }
		public ResourceCollisionMeshes ResourceCollisionMeshes { get { return resourceCollisionMeshes; } }
		public ResourceSounds ResourceSounds { get { return resourceSounds; } }
		public Stopwatch Watch { get { return watch; } }
		public DisplayDetails DisplayDetails { get { return displayDetails; } }
		public ActionInput ActionInput { get { return actionInput; } }
		public Helper Helper { get { return helper; } }
		public Communicate Communicate { get { return communicate; } }
		public GameState GameState { get { return gameState; } }
		public Fade ScreenFade { get { return screenFade; } }
		public Fonts Fonts { get { return fonts; } }
		public Menu Menu { get { return menu; } }

		public bool MirrorDrawMesh { get { return mirrorDrawMesh; } set { mirrorDrawMesh = value; } }

		public Fade SavingIconFade { get { return savingIconFade; } }
		public int SavingIconFrame { get { return savingIconFrame; } }

		/// <summary>
		/// Chooses between two pacing modes. With sync, Update runs once per presented frame with a
		/// variable step and presentation waits for vertical retrace. Without sync, XNA's fixed
		/// time step paces Update and frames present without waiting.
		/// </summary>
		protected void SyncWithVerticalRetrace(bool sync)
		{
			if (sync)
			{
				IsFixedTimeStep = false;
				graphics.SynchronizeWithVerticalRetrace = true;
			}
			else
			{
				IsFixedTimeStep = true;
				graphics.SynchronizeWithVerticalRetrace = false;
			}
		}

		/// <summary>
		/// Sizes the back buffer to the adapter's current display mode and derives the safe and HUD
		/// rectangles from it. It only sets preferences, which take effect when ToggleFullScreen
		/// calls graphics.ToggleFullScreen.
		/// </summary>
		private void EnterFullScreen()
		{
			SyncWithVerticalRetrace(true);
			displayDetails.Width = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width;
			displayDetails.Height = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height;
			displayDetails.IsWideScreen = GraphicsAdapter.DefaultAdapter.IsWideScreen;
			displayDetails.AspectRatio = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.AspectRatio;
			// The safe area is inset 5% on each side and is 90% of the size. For example,
			// 1920x1080 gives (96, 54, 1728, 972). The HUD area is inset 10% and is 80% of the
			// size.
			displayDetails.SafeArea = new Rectangle((int)(displayDetails.Width * NearPlane), (int)(displayDetails.Height * NearPlane), (int)(displayDetails.Width * 0.90f), (int)(displayDetails.Height * 0.90f));
			displayDetails.HUDArea = new Rectangle((int)(displayDetails.Width * 0.10f), (int)(displayDetails.Height * 0.10f), (int)(displayDetails.Width * 0.80f), (int)(displayDetails.Height * 0.80f));
			graphics.PreferredBackBufferWidth = displayDetails.Width;
			graphics.PreferredBackBufferHeight = displayDetails.Height;
		}

		/// <summary>
		/// Sets a fixed 1280x720 widescreen window and a fixed time step, independent of the
		/// desktop's display mode.
		/// </summary>
		private void EnterWindow()
		{
			SyncWithVerticalRetrace(false);
			displayDetails.Width = 1280;
			displayDetails.IsWideScreen = true;

			displayDetails.Height = 720;	// Fixed regardless of IsWideScreen
			displayDetails.AspectRatio = (float)displayDetails.Width / (float)displayDetails.Height;

			if (!displayDetails.IsWideScreen)	// Non HD version now calculated off HD version of the resolution as Content was made for HD
			{
				displayDetails.SafeArea = new Rectangle((int)(displayDetails.Width * 0.075f), (int)(displayDetails.Height * 0.075f), (int)(displayDetails.Width * 0.85f), (int)(displayDetails.Height * 0.85f));
				displayDetails.HUDArea = new Rectangle((int)(displayDetails.Width * 0.125f), (int)(displayDetails.Height * 0.125f), (int)(displayDetails.Width * 0.75f), (int)(displayDetails.Height * 0.75f));
			}
			else
			{
				// At 1280x720 this gives a safe area of (64, 36, 1152, 648) and a HUD area of
				// (128, 72, 1024, 576).
				displayDetails.SafeArea = new Rectangle((int)(displayDetails.Width * NearPlane), (int)(displayDetails.Height * NearPlane), (int)(displayDetails.Width * 0.90f), (int)(displayDetails.Height * 0.90f));
				displayDetails.HUDArea = new Rectangle((int)(displayDetails.Width * 0.10f), (int)(displayDetails.Height * 0.10f), (int)(displayDetails.Width * 0.80f), (int)(displayDetails.Height * 0.80f));
			}
			graphics.PreferredBackBufferWidth = displayDetails.Width;
			graphics.PreferredBackBufferHeight = displayDetails.Height;
		}

		/// <summary>
		/// Uses the current IsFullScreen to decide which display details to apply, then flips the
		/// mode. The preferred sizes must be set before graphics.ToggleFullScreen so that the new
		/// mode picks them up.
		/// </summary>
		private void ToggleFullScreen()
		{
			if (graphics.IsFullScreen == false)
			{
				EnterFullScreen();
			}
			else
			{
				EnterWindow();
			}
			graphics.ToggleFullScreen();
		}

		/// <summary>
		/// Builds only device-independent objects. The render state objects can be created here
		/// because they are bound to a device only when assigned. The game starts full screen with
		/// a 1280x720 back buffer, vsync-paced variable steps, a 24-bit depth and 8-bit stencil
		/// buffer for the stencil states, and multisampling.
		/// </summary>
		public Game()
		{
			gamerServices = new GamerServicesComponent(this);	// For XBLA
			Components.Add(gamerServices);	// For XBLA

			graphics = new GraphicsDeviceManager(this);
			Content.RootDirectory = "Content";

			SetRasterizerStates();
			SetDepthStencilStates();
			SetBlendStateStates();

			// Hooked before the device exists, so MSAACount applies to the first device's
			// presentation parameters.
			graphics.PreparingDeviceSettings += GraphicsPreparingDeviceSettings;

			graphics.PreferredDepthStencilFormat = DepthFormat.Depth24Stencil8;
			graphics.PreferMultiSampling = true;

			displayDetails = new DisplayDetails();
			displayDetails.Width = 1280;
			displayDetails.Height = 720;
			displayDetails.AspectRatio = (float)displayDetails.Width / (float)displayDetails.Height;
			displayDetails.IsWideScreen = true;
			// Same defaults as the widescreen window: a safe area of (64, 36, 1152, 648) and a HUD
			// area of (128, 72, 1024, 576).
			displayDetails.SafeArea = new Rectangle((int)(displayDetails.Width * NearPlane), (int)(displayDetails.Height * NearPlane), (int)(displayDetails.Width * 0.90f), (int)(displayDetails.Height * 0.90f));
			displayDetails.HUDArea = new Rectangle((int)(displayDetails.Width * 0.10f), (int)(displayDetails.Height * 0.10f), (int)(displayDetails.Width * 0.80f), (int)(displayDetails.Height * 0.80f));

			SyncWithVerticalRetrace(true);
			graphics.PreferredBackBufferWidth = displayDetails.Width;
			graphics.PreferredBackBufferHeight = displayDetails.Height;

			graphics.IsFullScreen = true;
		}

		/// <summary>
		/// Replaces the sample count chosen by PreferMultiSampling with MSAACount.
		/// </summary>
		void GraphicsPreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
		{
			PresentationParameters pp = e.GraphicsDeviceInformation.PresentationParameters;
			pp.MultiSampleCount = MSAACount;
		}
		
		/// <summary>
		/// Allows the game to perform any initialization it needs to before starting to run.
		/// This is where it can query for any required services and load any non-graphic
		/// related content.  Calling base.Initialize will enumerate through any components
		/// and initialize them as well.
		/// </summary>
		protected override void Initialize()
		{
			// Four slots, for PlayerIndex One to Four. oldGamePadState is read here so that the
			// first Update compares against the pads' actual state rather than empty default
			// states.
			gamePadState = new GamePadState[4];
			oldGamePadState = new GamePadState[4];
			for (int i = 0; i <= 3; i++)
			{
				oldGamePadState[i] = GamePad.GetState((PlayerIndex)i);
			}

			// base.Initialize initialises the added components, including gamerServices, and then
			// calls LoadContent.
			base.Initialize();
		}

		/// <summary>
		/// LoadContent will be called once per game and is the place to load
		/// all of your content.
		/// </summary>
		protected override void LoadContent()
		{
			// Create a new SpriteBatch, which can be used to draw textures.
			spriteBatch = new SpriteBatch(GraphicsDevice);

			// The larger debug font is picked when the display mode has fewer than 720 lines, for
			// example a 480-line display.
			spriteFontLarge = GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Height < 720;
			spriteFont = Content.Load<SpriteFont>(spriteFontLarge ? "Fonts/debuglarge" : "Fonts/debug");

			// Shared by every SpriteBatchBegin overload, which sets its technique before each
			// batch.
			effect = Content.Load<Effect>("Effects/effects");

			shaderEffects = new ShaderEffects();

			resourceTextures = new ResourceTextures();
			resourceMeshes = new ResourceMeshes();
			resourceCollisionMeshes = new ResourceCollisionMeshes();
			resourceSounds = new ResourceSounds();

			saveload = new SaveLoad();
			saveloadMessage = new SaveLoadMessage();
			actionInput = new ActionInput();
			helper = new Helper();

			rand = new Random();

			// The saving icon fade starts hidden at 0, and IncSpeed controls how fast it rises.
			savingIconFade = new Fade(0);
			savingIconFade.IncSpeed = 4f;
			
			communicate = new Communicate();
			
			gameState = new GameState();
			// Boot is handled on the first Update, which loads the boot resources and moves to
			// SplashFadeIn.
			gameState.Mode = GameState.Modes.Boot;

			gameSplash = new GameSplash();
			// The screen starts fully covered (FadeOut = 1), so the black overlay is drawn until
			// screenFade is brought down.
			screenFade = new Fade(Game.FadeOut);
			screenFade.Speed = 2.0f;
			
			// Update reads this clock, so it must be running before the first Update.
			watch = new Stopwatch();
			watch.Start();
		}

		/// <summary>
		/// Loads the boot set of each resource class. It is called once from the Boot case, just
		/// before Mode moves to SplashFadeIn.
		/// </summary>
		private void LoadBoot()
		{
			// Load in resources required for boot exec
			resourceTextures.LoadBoot(Content);
			resourceCollisionMeshes.LoadBoot(Content);
			resourceMeshes.LoadBoot(Content);
			resourceSounds.LoadBoot(Content);
		}

		/// <summary>
		/// Called once the splash reports fully faded up, so this load happens while the splash is
		/// on screen.
		/// </summary>
		private void LoadSplash()
		{
			// Load in resources required for Splash exec
			resourceTextures.LoadSplash(Content);
			resourceCollisionMeshes.LoadSplash(Content);
			resourceMeshes.LoadSplash(Content);
			resourceSounds.LoadSplash(Content);
		}

		/// <summary>
		/// Called from the Splash case after the splash has fully faded down. It creates menu and
		/// gameExit, which EntryPressStart, UpdateMain, ExitScreen and the exit modes rely on, so
		/// an override must still run this base version.
		/// </summary>
		public virtual void LoadedMain()
		{
			fonts = new Fonts();
			menu = new Menu();
			gameExit = new GameExit();
		}

		/// <summary>
		/// UnloadContent will be called once per game and is the place to unload
		/// all content.
		/// </summary>
		protected override void UnloadContent()
		{
			watch.Stop();
		}

		//////////////////////////////////////////////////////////////////////////////////////////////////

		public virtual void EntryTitleScreen()
		{
		}

		/// <summary>
		/// Records which pad pressed start as the menu's sign-in player. UpdateMain calls this just
		/// before starting the save load for that pad.
		/// </summary>
		public virtual void EntryPressStart(PlayerIndex playerIndex)
		{
			menu.SignInPlayerIndex = playerIndex;
		}

		public virtual void EntryFrontEnd()
		{
		}

		public virtual void EntryNewGameType()
		{
		}

		public virtual void EntryStartGame()
		{
		}

		public virtual void EntryEndGame()
		{
		}

		public virtual void EntryEndGameContinue()
		{
		}

		public virtual void EntryGameOver()
		{
		}

		public virtual void EntryGameOverContinue()
		{
		}

		//////////////////////////////////////////////////////////////////////

		public virtual bool CheckPause(out PlayerIndex playerIndex)
		{
			// The default hook never reports a pause. An override returns true plus the pad that
			// asked, and UpdateMain turns that pad into a Pause or UnPause bit mask.
			playerIndex = PlayerIndex.One;
			return false;
		}

		public virtual bool CheckControllerDisconnected(out PlayerIndex playerIndex)
		{
			// The default hook never reports a disconnect. UpdateMain checks this before
			// CheckPause, so a disconnect pauses for that pad even if another pad is pressing
			// pause.
			playerIndex = PlayerIndex.One;
			return false;
		}

		public bool IsGuideVisible()
		{
			return Guide.IsVisible;
		}

		/// <summary>
		/// Debounces all input so the press that asked to exit is not seen again. In trial mode the
		/// exit screen runs first, in ExitApp mode, which calls Shutdown when it completes.
		/// Otherwise shutdown starts at once.
		/// </summary>
		public void ExitApplication()
		{
			actionInput.DebounceAll();
			if (Guide.IsTrialMode)
			{
				ExitScreen(true);
			}
			else
			{
				Shutdown();
			}
		}

		/// <summary>
		/// exitapp true ends in Shutdown through the ExitApp mode. false goes back to the title
		/// through ExitGame and EntryTitleScreen. Both cover the screen and restart gameExit.
		/// </summary>
		public void ExitScreen(bool exitapp)
		{
			gameState.Mode = exitapp ? GameState.Modes.ExitApp : GameState.Modes.ExitGame;
			screenFade.Reset(Game.FadeOut);
			gameExit.Reset();
		}

		private int shutdownTimer;

		/// <summary>
		/// While in Shutdown, Update skips input and mode handling. With the timer at 2, the next
		/// Update takes it to 1 and the one after to 0, which calls Exit. Draw clears to black
		/// meanwhile.
		/// </summary>
		public void Shutdown()
		{
			shutdownTimer = 2;	// Extending shutdown gives threads time to close.
			gameState.Mode = GameState.Modes.Shutdown;
		}

		/// <summary>
		/// Forces a full collection. Update calls it after each large load step (boot, main load,
		/// finished save load) and on every ExitApp update.
		/// </summary>
		public void GarbageCollect()
		{
			GC.Collect();
		}

		public int GarbageTotalMemory()
		{
			// Passing false reports the current total without waiting for a collection. The long
			// result is narrowed to int.
			return (int)GC.GetTotalMemory(false);
		}

		/// <summary>
		/// Returns true only when the current total equals total exactly, for example a figure
		/// taken earlier from GarbageTotalMemory. Any allocation or collection in between makes it
		/// false.
		/// </summary>
		public bool CompareGarbageTotalMemory(int total)
		{
			int gtm = GarbageTotalMemory();
			if (gtm != total)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		//////////////////////////////////////////////////////////////////////

		private void CalcFrustum(out Matrix matrix, float l, float r, float b, float t, float n, float f)
		{
			// Builds an off-centre perspective frustum in XNA's row-vector layout. x and y are
			// scaled by 2n/(r-l) and 2n/(t-b), and M34 = -1 copies -z into w. After the divide,
			// M33 and M43 send z = -n to depth -1 and z = -f to +1.
			matrix = new Matrix();
			matrix.M11 = 2.0f * n / (r - l);
			matrix.M12 = 0.0f;
			matrix.M13 = 0.0f;
			matrix.M14 = 0.0f;

			matrix.M21 = 0.0f;
			matrix.M22 = 2.0f * n / (t - b);
			matrix.M23 = 0.0f;
			matrix.M24 = 0.0f;

			// These two are zero for a symmetric frustum such as the one CalcPerspective passes
			// in.
			matrix.M31 = (r + l) / (r - l);
			matrix.M32 = (t + b) / (t - b);
			matrix.M33 = -(f + n) / (f - n);
			matrix.M34 = -1.0f;

			matrix.M41 = 0.0f;
			matrix.M42 = 0.0f;
			// With n = 0.05 and f = 50: M33 = -50.05/49.95 ≈ -1.002 and M43 = -5/49.95 ≈ -0.1001.
			matrix.M43 = -2.0f * f * n / (f - n);
			matrix.M44 = 0.0f;
		}

		private void CalcPerspective(out Matrix matrix, float fovY, float aspect, float zNear, float zFar)
		{
			float fW, fH;

			// Half-height of the near plane. With VFOV (pi/4) and NearPlane 0.05 it is
			// 0.05·tan(pi/8) ≈ 0.0207. At a 16:9 aspect the half-width is about 0.0368.
			fH = zNear * (float)(Math.Tan(fovY * 0.5f));
			fW = fH * aspect;
			CalcFrustum(out matrix, -fW, fW, -fH, fH, zNear, zFar);
		}

		public void SetCameraMatrix(Matrix cameraMatrix)
		{
			// Row-vector order: view first, then projection. It uses projMatrix from the latest
			// Update, so that matrix is still all zeros before the first Update has run.
			ShaderEffects.ParamViewProj.SetValue(cameraMatrix * ProjMatrix);
		}

		//////////////////////////////////////////////////////////////////////

		/// <summary>
		/// Allows the game to run logic such as updating the world,
		/// checking for collisions, gathering input, and playing audio.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		protected override void Update(GameTime gameTime)
		{
			// Taken before any work so that updateTicks covers the whole non-shutdown path.
			long ticks = watch.ElapsedTicks;
			if (gameState.Mode == GameState.Modes.Shutdown)
			{
				// Counts down the frames set by Shutdown; input, modes and timing stay frozen
				// until Exit.
				shutdownTimer--;
				if (shutdownTimer <= 0)
				{
					Exit();
				}
			}
			else
			{
				for (int player = 0; player <= 3; player++)
				{
					// IndependentAxes applies the dead zone to each stick axis separately.
					gamePadState[player] = GamePad.GetState((PlayerIndex)player, GamePadDeadZone.IndependentAxes);
				}
				keyboardState = Keyboard.GetState();

				// The screen fade advances on every non-shutdown update, before mode handling,
				// including during Boot and the splash.
				screenFade.Update(false);

				TimeSpan ets = gameTime.ElapsedGameTime;
				// Elapsed time in seconds, clamped at 0.02 (50 updates a second). A 33 ms frame
				// gives 0.033, which is stored as 0.02, so slow frames advance the game less
				// rather than taking one large step.
				updateTimeScale = (float)ets.TotalMilliseconds / 1000f;
				
				if (updateTimeScale > 0.02f)
				{
					updateTimeScale = 0.02f;
				}

				updateCount++;

				viewportWidth = graphics.GraphicsDevice.Viewport.Width;
				viewportHeight = graphics.GraphicsDevice.Viewport.Height;
				aspectRatio = displayDetails.AspectRatio;

				// The projection follows displayDetails.AspectRatio (1280/720 ≈ 1.78 by default),
				// not the viewport's own ratio.
				projMatrix = Matrix.CreatePerspectiveFieldOfView(Game.VFOV, aspectRatio, Game.NearPlane, Game.FarPlane);

				// Pixel space with (0,0) at the top-left and y pointing down. viewOrthoMatrix
				// looks from (0,0,1) toward the origin, so geometry at z = 0 lies 1 unit in front,
				// inside the 0-10 depth range.
				orthoMatrix = Matrix.CreateOrthographicOffCenter(0, viewportWidth, viewportHeight, 0, 0, 10);
				viewOrthoMatrix = Matrix.CreateLookAt(Vector3.Backward, Vector3.Zero, Vector3.Up);

				switch (gameState.Mode)
				{
					// Boot lasts a single Update: load, collect, then move to the fade-in.
					case GameState.Modes.Boot:
						LoadBoot();
						GarbageCollect();
						gameState.Mode = GameState.Modes.SplashFadeIn;
						break;
					case GameState.Modes.SplashFadeIn:	// Wait for title screens
						// While the guide is shown, neither the splash nor the auto-load skip
						// check is updated.
						if (!IsGuideVisible())
						{
							gameSplash.Update((float)gameTime.TotalGameTime.TotalMilliseconds);
							saveload.CheckSkipAutoLoad();
							if (gameSplash.FullyFadedUp())
							{
								LoadSplash();
								gameState.Mode = GameState.Modes.Splash;
							}
						}
						break;
					case GameState.Modes.Splash:			// Wait for title screens
						if (!IsGuideVisible())
						{
							gameSplash.Update((float)gameTime.TotalGameTime.TotalMilliseconds);
							saveload.CheckSkipAutoLoad();
							// Mode is not changed here. While Mode stays Splash and the splash
							// reports fully faded down, LoadedMain and GarbageCollect run again on
							// each Update, so the move to the next mode is left to code outside
							// this case.
							if (gameSplash.FullyFadedDown())
							{
								LoadedMain();
								GarbageCollect();
							}
						}
						break;
					case GameState.Modes.Title:
						UpdateTitle();
						break;
					case GameState.Modes.Frontend:
						UpdateFrontend();
						break;
					case GameState.Modes.Game:
						UpdateGame();
						break;
					case GameState.Modes.ExitApp:
						// Shutdown is called once the exit screen completes, and a collection runs
						// on every update of this mode while the guide is hidden.
						if (!IsGuideVisible())
						{
							gameExit.Update();
							if (gameExit.Complete())
							{
								Shutdown();
							}
							GarbageCollect();
						}
						break;
					case GameState.Modes.ExitGame:
						if (!IsGuideVisible())
						{
							gameExit.Update();
							// On completion the screen is covered again and EntryTitleScreen takes
							// over. Nothing here changes Mode, so the next mode comes from that
							// hook.
							if (gameExit.Complete())
							{
								screenFade.Reset(Game.FadeOut);
								EntryTitleScreen();
							}
						}
						break;
					default:
						// Every Mode without its own case above lands here. Shutdown never does,
						// because it is handled before this switch.
						UpdateMain();
						break;
				}

				// Done after mode handling so that handlers see both this frame's and last frame's
				// input during the same update.
				for (int player = 0; player <= 3; player++)
				{
					oldGamePadState[player] = gamePadState[player];
				}
				oldKeyboardState = keyboardState;

				updateTicks = watch.ElapsedTicks - ticks;
			}
			// Runs the components, including gamerServices, on every update, even during shutdown.
			base.Update(gameTime);
		}

		public virtual void UpdateTitle()
		{
		}

		public virtual void UpdateFrontend()
		{
		}

		public virtual void UpdateGame()
		{
		}

		/// <summary>
		/// Per-frame service for modes handled outside the named cases. Messaging, saving, the save
		/// message and the saving icon update first, then the States sub-machine runs, and sounds
		/// update last on every call.
		/// </summary>
		public virtual void UpdateMain()
		{
			communicate.Update();
			saveload.Update();
			saveloadMessage.Update();
			UpdateSavingIcon();
			switch (state)
			{
				case States.None:
					if (!IsGuideVisible())
					{
						PlayerIndex pauseplayerindex;
						if ((GameState.FlagMask & GameState.FlagMasks.TitleScreen) != 0)
						{
							// StartPlayer(0) gives the index of a pad that pressed start, or a
							// negative value when none did.
							int startplayer = ActionInput.StartPlayer(0);
							if (startplayer >= 0)
							{
								ResourceSounds.PlayPressStart();
								EntryPressStart((PlayerIndex)startplayer);
								saveload.LoadGame((PlayerIndex)startplayer);
								// While in LoadingGame, the press-start, pause, menu and sign-out
								// checks of None are skipped until the load completes.
								state = States.LoadingGame;
							}
						}
						else if ((GameState.FlagMask & (GameState.FlagMasks.GameMenu | GameState.FlagMasks.CheckPause)) == GameState.FlagMasks.CheckPause)
						{
							// This branch needs CheckPause set and GameMenu clear, so pause and
							// disconnect checks stop while a game menu is up.
							if ((GameState.FlagMask & GameState.FlagMasks.Paused) != 0)
							{
								if (CheckPause(out pauseplayerindex))
								{
									// The pad index becomes a one-bit mask. For example,
									// PlayerIndex.Three (2) gives 1 << 2 = 4.
									menu.UnPause(1 << (int)pauseplayerindex);
								}
							}
							else
							{
								// A disconnect takes priority over a pause request when both
								// happen in the same frame.
								if (CheckControllerDisconnected(out pauseplayerindex))
								{
									menu.Pause(1 << (int)pauseplayerindex);
								}
								else if (CheckPause(out pauseplayerindex))
								{
									menu.Pause(1 << (int)pauseplayerindex);
								}
							}
						}
						// Runs even on the frame that just paused, so the menu updates as soon as
						// the GameMenu flag is set.
						if ((GameState.FlagMask & GameState.FlagMasks.GameMenu) != 0)
						{
							menu.Update();
						}
					}
					// Sign-out is checked even while the guide is up. When SignIn is not flagged,
					// the sign-out record is cleared so that a sign-out during those screens is
					// not reported later.
					if ((GameState.FlagMask & GameState.FlagMasks.SignIn) != 0)
					{
						if (saveload.HasPlayerSignedOut())
						{
							saveload.SignOutMessage();
							state = States.SignOut;
						}
					}
					else
					{
						saveload.ClearPlayerSignedOut();
					}
					break;
				case States.LoadingGame:
					// Once the save load finishes, control returns to None and EntryFrontEnd takes
					// over.
					if (saveload.LoadGameComplete())
					{
						state = States.None;
						EntryFrontEnd();
						GarbageCollect();
					}
					break;
				case States.SignOut:
					// Once the sign-out message is done, the game returns to the title screen
					// through EntryTitleScreen.
					if (saveload.SignOutMessageComplete())
					{
						state = States.None;
						EntryTitleScreen();
					}
					break;
			}
			resourceSounds.Update();
		}

		/// <summary>
		/// Mirrored drawing reverses triangle winding, so the mirror variants cull the opposite
		/// winding to keep the same faces visible.
		/// </summary>
		public RasterizerState RasterizerStateDefault { get { return mirrorDrawMesh == false ? rasterizerStateDefault : rasterizerStateDefaultMirror; } }
		public RasterizerState RasterizerStateCullModeCounterClockwise { get { return mirrorDrawMesh == false ? rasterizerStateCullModeCounterClockwise : rasterizerStateCullModeCounterClockwiseMirror; } }
		/// <summary>
		/// No mirror variant is needed here because nothing is culled.
		/// </summary>
		public RasterizerState RasterizerStateCullModeNone { get { return rasterizerStateCullModeNone; } }

		private RasterizerState rasterizerStateDefault;
		private RasterizerState rasterizerStateDefaultMirror;
		private RasterizerState rasterizerStateCullModeCounterClockwise;
		private RasterizerState rasterizerStateCullModeCounterClockwiseMirror;
		private RasterizerState rasterizerStateCullModeNone;

		/// <summary>
		/// The default state culls clockwise faces, so counter-clockwise triangles are the ones
		/// that get drawn. Each mirror variant swaps the winding it culls.
		/// </summary>
		private void SetRasterizerStates()
		{
			rasterizerStateDefault = new RasterizerState();
			rasterizerStateDefault.CullMode = CullMode.CullClockwiseFace;

			rasterizerStateDefaultMirror = new RasterizerState();
			rasterizerStateDefaultMirror.CullMode = CullMode.CullCounterClockwiseFace;

			rasterizerStateCullModeCounterClockwise = new RasterizerState();
			rasterizerStateCullModeCounterClockwise.CullMode = CullMode.CullCounterClockwiseFace;

			rasterizerStateCullModeCounterClockwiseMirror = new RasterizerState();
			rasterizerStateCullModeCounterClockwiseMirror.CullMode = CullMode.CullClockwiseFace;

			rasterizerStateCullModeNone = new RasterizerState();
			rasterizerStateCullModeNone.CullMode = CullMode.None;
		}

		public DepthStencilState DepthStencilStateStencilAlwaysWrite { get { return depthStencilStateStencilAlwaysWrite; } }
		public DepthStencilState DepthStencilStateStencilDefault { get { return depthStencilStateStencilDefault; } }
		public DepthStencilState DepthStencilStateStencilSky { get { return depthStencilStateStencilSky; } }
		public DepthStencilState DepthStencilStateStencilShadowBegin { get { return depthStencilStateStencilShadowBegin; } }
		public DepthStencilState DepthStencilStateStencilShadowBeginFront { get { return depthStencilStateStencilShadowBeginFront; } }
		public DepthStencilState DepthStencilStateStencilShadowBeginBack { get { return depthStencilStateStencilShadowBeginBack; } }
		public DepthStencilState DepthStencilStateStencilShadowDrawPoly { get { return depthStencilStateStencilShadowDrawPoly; } }

		private DepthStencilState depthStencilStateStencilDefault;
		private DepthStencilState depthStencilStateStencilSky;
		private DepthStencilState depthStencilStateStencilShadowBegin;
		private DepthStencilState depthStencilStateStencilShadowBeginFront;
		private DepthStencilState depthStencilStateStencilShadowBeginBack;
		private DepthStencilState depthStencilStateStencilShadowDrawPoly;
		private DepthStencilState depthStencilStateStencilAlwaysWrite;

		private void SetDepthStencilStates()
		{
			depthStencilStateStencilDefault = new DepthStencilState();
			// Less-or-equal lets a surface drawn again at the same depth pass the test.
			depthStencilStateStencilDefault.DepthBufferFunction = CompareFunction.LessEqual;

			depthStencilStateStencilSky = new DepthStencilState();
			depthStencilStateStencilSky.DepthBufferFunction = CompareFunction.LessEqual;
			// The sky is depth tested but writes no depth, so later geometry at any distance still
			// draws over it.
			depthStencilStateStencilSky.DepthBufferWriteEnable = false;

			// Two-sided shadow-volume count. The stencil test always passes and only faces that
			// fail the depth test change the count: counter-clockwise ones increment it and
			// clockwise ones decrement it. After the volume is drawn, a pixel is nonzero where the
			// two windings behind it do not balance. Depth writes are off so volume faces hide
			// neither each other nor the scene.
			depthStencilStateStencilShadowBegin = new DepthStencilState();
			depthStencilStateStencilShadowBegin.StencilEnable = true;
			depthStencilStateStencilShadowBegin.TwoSidedStencilMode = true;
			depthStencilStateStencilShadowBegin.ReferenceStencil = 1;
			depthStencilStateStencilShadowBegin.StencilMask = int.MaxValue;
			depthStencilStateStencilShadowBegin.StencilWriteMask = int.MaxValue;
			depthStencilStateStencilShadowBegin.CounterClockwiseStencilFunction = CompareFunction.Always;
			depthStencilStateStencilShadowBegin.CounterClockwiseStencilFail = StencilOperation.Increment;
			depthStencilStateStencilShadowBegin.CounterClockwiseStencilDepthBufferFail = StencilOperation.Increment;
			depthStencilStateStencilShadowBegin.CounterClockwiseStencilPass = StencilOperation.Keep;
			depthStencilStateStencilShadowBegin.StencilFunction = CompareFunction.Always;
			depthStencilStateStencilShadowBegin.StencilFail = StencilOperation.Decrement;
			depthStencilStateStencilShadowBegin.StencilDepthBufferFail = StencilOperation.Decrement;
			depthStencilStateStencilShadowBegin.StencilPass = StencilOperation.Keep;
			depthStencilStateStencilShadowBegin.DepthBufferWriteEnable = false;

			// Single-sided halves of the same count, for drawing a volume in two passes. Which
			// faces each pass reaches comes from the rasterizer state set by
			// StencilShadowBeginFront or StencilShadowBeginBack.
			depthStencilStateStencilShadowBeginFront = new DepthStencilState();
			depthStencilStateStencilShadowBeginFront.StencilEnable = true;
			depthStencilStateStencilShadowBeginFront.TwoSidedStencilMode = false;
			depthStencilStateStencilShadowBeginFront.ReferenceStencil = 1;
			depthStencilStateStencilShadowBeginFront.StencilMask = int.MaxValue;
			depthStencilStateStencilShadowBeginFront.StencilWriteMask = int.MaxValue;
			depthStencilStateStencilShadowBeginFront.StencilFunction = CompareFunction.Always;
			depthStencilStateStencilShadowBeginFront.StencilFail = StencilOperation.Decrement;
			depthStencilStateStencilShadowBeginFront.StencilDepthBufferFail = StencilOperation.Decrement;
			depthStencilStateStencilShadowBeginFront.StencilPass = StencilOperation.Keep;
			depthStencilStateStencilShadowBeginFront.DepthBufferWriteEnable = false;

			depthStencilStateStencilShadowBeginBack = new DepthStencilState();
			depthStencilStateStencilShadowBeginBack.StencilEnable = true;
			depthStencilStateStencilShadowBeginBack.TwoSidedStencilMode = false;
			depthStencilStateStencilShadowBeginBack.ReferenceStencil = 1;
			depthStencilStateStencilShadowBeginBack.StencilMask = int.MaxValue;
			depthStencilStateStencilShadowBeginBack.StencilWriteMask = int.MaxValue;
			depthStencilStateStencilShadowBeginBack.StencilFunction = CompareFunction.Always;
			depthStencilStateStencilShadowBeginBack.StencilFail = StencilOperation.Increment;
			depthStencilStateStencilShadowBeginBack.StencilDepthBufferFail = StencilOperation.Increment;
			depthStencilStateStencilShadowBeginBack.StencilPass = StencilOperation.Keep;
			depthStencilStateStencilShadowBeginBack.DepthBufferWriteEnable = false;

			// Passes only where the stencil value is not 0 and leaves the stencil unchanged. Only
			// zero versus nonzero matters, so the sign of the count does not. With the depth
			// buffer disabled, the full-screen quad is neither depth tested nor written.
			depthStencilStateStencilShadowDrawPoly = new DepthStencilState();
			depthStencilStateStencilShadowDrawPoly.StencilEnable = true;
			depthStencilStateStencilShadowDrawPoly.StencilFunction = CompareFunction.NotEqual;
			depthStencilStateStencilShadowDrawPoly.StencilFail = StencilOperation.Keep;
			depthStencilStateStencilShadowDrawPoly.StencilDepthBufferFail = StencilOperation.Keep;
			depthStencilStateStencilShadowDrawPoly.StencilPass = StencilOperation.Keep;
			depthStencilStateStencilShadowDrawPoly.ReferenceStencil = 0;
			depthStencilStateStencilShadowDrawPoly.DepthBufferEnable = false;

			depthStencilStateStencilAlwaysWrite = new DepthStencilState();
			// The depth test always passes, while depth writes keep their default (enabled).
			depthStencilStateStencilAlwaysWrite.DepthBufferFunction = CompareFunction.Always;
		}

		public BlendState BlendStateDefault { get { return blendStateDefault; } }
		public BlendState BlendStateTransparent { get { return blendStateTransparent; } }
		public BlendState BlendStateColorWriteChannelsNone { get { return blendStateColorWriteChannelsNone; } }

		private BlendState blendStateDefault;
		private BlendState blendStateTransparent;
		private BlendState blendStateColorWriteChannelsNone;

		private void SetBlendStateStates()
		{
			// Opaque is the state used for solid drawing.
			blendStateDefault = BlendState.Opaque;

			// Used for drawing transparent objects (leaves, grass)
			blendStateTransparent = BlendState.NonPremultiplied;

			blendStateColorWriteChannelsNone = new BlendState();
			// Writes no colour, so shadow-volume geometry touches only the stencil buffer.
			blendStateColorWriteChannelsNone.ColorWriteChannels = ColorWriteChannels.None;
		}

		/// <summary>
		/// Draw calls this first on every frame, so states left by the previous frame, including
		/// mirrorDrawMesh, are reset before any drawing.
		/// </summary>
		public void DefaultRenderState()
		{
			graphics.GraphicsDevice.BlendState = blendStateDefault;
			graphics.GraphicsDevice.RasterizerState = rasterizerStateDefault;
			graphics.GraphicsDevice.DepthStencilState = depthStencilStateStencilDefault;
			mirrorDrawMesh = false;
		}

		/// <summary>
		/// This is called when the game should draw itself.
		/// </summary>
		/// <param name="gameTime">Provides a snapshot of timing values.</param>
		protected override void Draw(GameTime gameTime)
		{
			long ticks = watch.ElapsedTicks;
			DefaultRenderState();
			switch (gameState.Mode)
			{
				case GameState.Modes.SplashFadeIn:
				case GameState.Modes.Splash:
					gameSplash.Draw();
					break;
				case GameState.Modes.Title:
					DrawTitle();
					break;
				case GameState.Modes.Frontend:
					DrawFrontend();
					break;
				case GameState.Modes.Game:
					DrawGame();
					break;
				case GameState.Modes.ExitApp:
				case GameState.Modes.ExitGame:
					gameExit.Draw();
					break;
				case GameState.Modes.Shutdown:
					// During shutdown the frame is cleared to black with depth reset to 1.
					GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.Black, 1f, 0);
					break;
				case GameState.Modes.Boot:
					break;
			}

			// The threshold skips the overlay once the fade is effectively zero. The overlay is
			// drawn after the mode's drawing so it darkens everything. It stretches the white
			// texture's 1x1 texel, tinted black at alpha Value, over the full DisplayDetails size.
			if (screenFade.Value > 0.00001f)
			{
				SpriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied);
				Texture2D texture = ResourceTextures.GetTexture(ResourceTextures.Assets.White);
				Color colour1 = new Color((float)0.0, (float)0.0, (float)0.0, screenFade.Value);
				this.SpriteBatch.Draw(texture, new Rectangle(0, 0, this.DisplayDetails.Width, this.DisplayDetails.Height), new Rectangle?(new Rectangle(0, 0, 1, 1)), colour1);
				SpriteBatch.End();
			}

			base.Draw(gameTime);
		}

		public virtual void DrawTitle()
		{
		}

		public virtual void DrawFrontend()
		{
		}

		public virtual void DrawGame()
		{
		}

		/// <summary>
		/// Applies the gamma curve to r, g and b only, leaving alpha linear. For example, (0.5,
		/// 0.5, 0.5, 1) gives about (0.60, 0.60, 0.60, 1).
		/// </summary>
		public static Microsoft.Xna.Framework.Color GammaColour(float r, float g, float b, float a)
		{
			return new Microsoft.Xna.Framework.Color((float)Math.Pow(r, 1 / Gamma), (float)Math.Pow(g, 1 / Gamma), (float)Math.Pow(b, 1 / Gamma), a);
		}

		/// <summary>
		/// Single-pass shadow volumes: both windings are drawn with no culling and no colour
		/// writes, and the two-sided stencil keeps the count. Finish with StencilShadowDrawPoly or
		/// StencilShadowEnd to restore the default state.
		/// </summary>
		public void StencilShadowBegin()
		{
			graphics.GraphicsDevice.RasterizerState = rasterizerStateCullModeNone;
			graphics.GraphicsDevice.BlendState = blendStateColorWriteChannelsNone;
			graphics.GraphicsDevice.DepthStencilState = depthStencilStateStencilShadowBegin;
		}

		public void StencilShadowBeginFront()
		{
			// Culls clockwise faces, so this pass reaches only counter-clockwise faces and
			// decrements on depth fail.
			graphics.GraphicsDevice.RasterizerState = rasterizerStateDefault;

			graphics.GraphicsDevice.BlendState = blendStateColorWriteChannelsNone;

			graphics.GraphicsDevice.DepthStencilState = depthStencilStateStencilShadowBeginFront;
		}

		public void StencilShadowBeginBack()
		{
			// Goes through the property, so with mirrorDrawMesh set this pass culls clockwise
			// instead of counter-clockwise.
			graphics.GraphicsDevice.RasterizerState = RasterizerStateCullModeCounterClockwise;
			graphics.GraphicsDevice.BlendState = blendStateColorWriteChannelsNone;
			graphics.GraphicsDevice.DepthStencilState = depthStencilStateStencilShadowBeginBack;
		}

		/// <summary>
		/// Restores the default states without darkening anything.
		/// </summary>
		public void StencilShadowEnd()
		{
			graphics.GraphicsDevice.RasterizerState = rasterizerStateDefault;
			graphics.GraphicsDevice.DepthStencilState = depthStencilStateStencilDefault;
			graphics.GraphicsDevice.BlendState = blendStateDefault;
		}

		public void StencilShadowDrawPoly()
		{
			StencilShadowDrawPoly(ShadowAlpha);
		}

		/// <summary>
		/// Darkens every pixel whose stencil count is nonzero by drawing one full-screen quad
		/// through the stencil sprite technique, with fade as the alpha of the black colour. The
		/// stencil state goes to SpriteBatch.Begin so that Begin does not replace it with its own.
		/// Depth-stencil, rasterizer and blend states are reset afterwards.
		/// </summary>
		public void StencilShadowDrawPoly(float fade)
		{
			graphics.GraphicsDevice.DepthStencilState = depthStencilStateStencilShadowDrawPoly;
			graphics.GraphicsDevice.BlendState = blendStateDefault;
			ShaderEffects.ParamColour.SetValue(new Vector4(0, 0, 0, fade));

			SpriteBatchBegin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, depthStencilStateStencilShadowDrawPoly, null, ShaderEffects.TechniqueSpriteBatchStencil);
			spriteBatch.Draw(resourceTextures.GetTexture(ResourceTextures.Assets.White), new Rectangle(0, 0, displayDetails.Width, displayDetails.Height), new Rectangle(0, 0, 1, 1), Color.White);
			SpriteBatchEnd();

			graphics.GraphicsDevice.DepthStencilState = depthStencilStateStencilDefault;
			graphics.GraphicsDevice.RasterizerState = rasterizerStateDefault;
			graphics.GraphicsDevice.BlendState = blendStateDefault;
		}

		/// <summary>
		/// Must be called between SpriteBatchBegin and SpriteBatchEnd. When GetTexture returns
		/// null, nothing is drawn.
		/// </summary>
		public void DrawSprite(ResourceTextures.Assets asset, Vector2 pos, Color colour)
		{
			Texture2D texture = resourceTextures.GetTexture(asset);
			if (texture != null)
			{
				spriteBatch.Draw(texture, pos, colour);
			}
		}

		public void SpriteBatchBegin()
		{
			SpriteBatchBegin(ShaderEffects.TechniqueSpriteBatch);
		}

		/// <summary>
		/// In immediate mode Effect is applied, with the technique set here, as each draw is
		/// issued, so the technique has to be chosen before Begin. Sprites use non-premultiplied
		/// alpha.
		/// </summary>
		public void SpriteBatchBegin(EffectTechnique technique)
		{
			Effect.CurrentTechnique = technique;
			spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, null, null, null, Effect);
		}

		public void SpriteBatchBegin(SpriteSortMode sortMode, BlendState blendState, SamplerState samplerState, DepthStencilState depthStencilState, RasterizerState rasterizerState, EffectTechnique technique)
		{
			// The sampler, depth-stencil and rasterizer states are passed through to Begin; a null
			// value leaves SpriteBatch's own default in place.
			Effect.CurrentTechnique = technique;
			spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.NonPremultiplied, samplerState, depthStencilState, rasterizerState, Effect);
		}

		public void SpriteBatchEnd()
		{
			SpriteBatch.End();
		}

		/// <summary>
		/// Draws at the texture's own size through a destination rectangle so that spriteEffects
		/// can flip it. The position is truncated to whole pixels.
		/// </summary>
		public void DrawSprite(ResourceTextures.Assets asset, Vector2 pos, Color colour, SpriteEffects spriteEffects)
		{
			Texture2D texture = resourceTextures.GetTexture(asset);
			if (texture != null)
			{
				spriteBatch.Draw(texture, new Rectangle((int)pos.X, (int)pos.Y, texture.Width, texture.Height), null, colour, 0, Vector2.Zero, spriteEffects, 0.0f);
			}
		}

		/// <summary>
		/// Draws an image split across two consecutive Assets entries. The asset after asset in the
		/// enum is drawn 1024 pixels to the right of pos. If either texture is missing, neither is
		/// drawn.
		/// </summary>
		public void DrawSprite1280(ResourceTextures.Assets asset, Vector2 pos, Color colour)
		{
			Texture2D texture1 = resourceTextures.GetTexture(asset);
			Texture2D texture2 = resourceTextures.GetTexture(asset + 1);
			if (texture1 != null && texture2 != null)
			{
				spriteBatch.Draw(texture1, pos, colour);
				spriteBatch.Draw(texture2, pos + new Vector2(1024, 0), colour);
			}
		}

		/// <summary>
		/// A black copy is drawn 2 pixels down and right first, so the coloured text lands on top
		/// of its own shadow.
		/// </summary>
		public void DrawDebugText(String text, Vector2 pos, Color colour)
		{
			spriteBatch.DrawString(spriteFont, text, pos + new Vector2(2f, 2f), Color.Black);
			spriteBatch.DrawString(spriteFont, text, pos, colour);
		}

		/// <summary>
		/// Called from UpdateMain. savingIconCount runs 1 to 7 and then resets, so savingIconFrame
		/// steps down once every seven calls.
		/// </summary>
		private void UpdateSavingIcon()
		{
			// Sets the fade to 1 while a save is in progress and 0 otherwise, before Fade.Update
			// runs.
			savingIconFade.Value = this.saveload.Saving ? 1 : 0;
			savingIconFade.Update(false);
			savingIconCount++;
			if (savingIconCount > 6)
			{
				savingIconCount = 0;
				savingIconFrame--;
			}
		}

		public virtual void DrawSavingIcon()
		{
			
		}

		/// <summary>
		/// Join(0) returns at once, and it returns true when the thread has already ended. A null
		/// thread counts as not alive. The thread must have been started, because Join on an
		/// unstarted thread throws.
		/// </summary>
		public bool IsThreadAlive(Thread thread)
		{
			if (thread == null)
			{
				return false;
			}
			else
			{
				if (thread.Join(0) == true)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}
	}
}
