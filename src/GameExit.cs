namespace SelteRa
{
	using Microsoft.Xna.Framework;
	using Microsoft.Xna.Framework.Graphics;
	using System.Collections.Generic;

	/// <summary>
	/// Final screen shown after game complete, goodbye text etcetera
	/// </summary>
	public class GameExit
	{
		#region Constants

		/// <summary>
		/// The maximum amount of time the exit screen is shown for
		/// </summary>
		private const float HoldTime = 20.0f;

		#endregion

		#region Variables

		/// <summary>
		/// Background image positioning
		/// </summary>
		private HUDReference referenceBackground;

		/// <summary>
		/// Scrolling text positioning
		/// </summary>
		private HUDReference referenceText;

		/// <summary>
		/// Support indie games positioning
		/// </summary>
		private HUDReference referenceSupport;

		/// <summary>
		/// Left hand button icons positioning
		/// </summary>
		private HUDReference referenceButtonLeft;

		/// <summary>
		/// Right hand button icons positioning
		/// </summary>
		private HUDReference referenceButtonRight;

		/// <summary>
		/// Fades in background image
		/// </summary>
		private Fade fade;

		/// <summary>
		/// Appears then fades in (to max value) text
		/// </summary>
		private Fade fadeText;

		/// <summary>
		/// Scrolling text lines
		/// </summary>
		private List<string> lines;

		/// <summary>
		/// Internal timer
		/// </summary>
		private float timer;

		/// <summary>
		/// Scrolling text to be shown
		/// </summary>
		private string text = "Thank you for playing Cyroria Helicopter " +
			"Challenge!\n\n" +

			"Purchase the full game to play 30 challenges over 5 rooms with 4 " +
			"helicopters.\n\n" +

			"Or, why not download the Cyroria Snooker & Pool trial? Play " +
			"single player, competition and multiplayer games of Snooker, UK " +
			"Pool,\nUS 8-Ball and 9-Ball.\n\n" +

			"Look out for more Cyroria releases soon at " +
			"indiestudio.example and follow us on Twitter @indiestudio";

		#endregion

		#region Constructor

		/// <summary>
		/// Setup values
		/// </summary>
		public GameExit()
		{
			referenceBackground = new HUDReference(
				-640,
				-360,
				HUDReference.PointMasks.ScreenCentreX |
				HUDReference.PointMasks.ScreenCentreY);

			referenceText = new HUDReference(
				0,
				22,
				HUDReference.PointMasks.HUDLeft |
				HUDReference.PointMasks.HUDTop);

			referenceSupport = new HUDReference(
				0,
				0,
				HUDReference.PointMasks.HUDCentreX |
				HUDReference.PointMasks.HUDCentreY);

			referenceButtonLeft = new HUDReference(
				0,
				-8,
				HUDReference.PointMasks.HUDLeft |
				HUDReference.PointMasks.HUDBottom);

			referenceButtonRight = new HUDReference(
				0,
				-8,
				HUDReference.PointMasks.HUDRight |
				HUDReference.PointMasks.HUDBottom);

			fade = new Fade(1.0f);
			fade.Speed = 4.0f;

			fadeText = new Fade(0.0f);
			fadeText.Speed = 4.0f;

			lines = new List<string>();

			// Wraps the text once, to the display width less the text offset on both sides; with
			// an X offset of 0 the full width is used.
			Program.Game.Fonts.FontMainSmall.SplitText(
				text,
				lines,
				Program.Game.DisplayDetails.Width -
					referenceText.Offset.X * 2);
		}

		#endregion

		#region Functions

		/// <summary>
		/// Initial setup, called each time class is activated
		/// </summary>
		public void Reset()
		{
			timer = 0.0f;
			// Fades restart from their initial values so a repeated visit plays the same fade-in.
			fade.Reset(1.0f);
			fadeText.Reset(0.0f);
		}

		/// <summary>
		/// Has the screen is complete?
		/// </summary>
		/// <returns>True if screen complete, move to next
		/// screen</returns>
		public bool Complete()
		{
			// Polls all four player slots so whichever controller pressed select can leave the
			// screen.
			for (int i = 0; i <= 3; i++)
			{
				if (Program.Game.ActionInput.Debounce(
					(PlayerIndex)i,
					ActionInput.Inputs.MenuSelect))
				{
					return true;
				}
			}

			// Only reached when no pad pressed select this frame; the screen ends on its own once
			// more than HoldTime (20) time units have accumulated.
			return (timer > HoldTime);
		}

		/// <summary>
		/// Call each frame to update values etc
		/// </summary>
		public void Update()
		{
			referenceBackground.Update();
			referenceText.Update();
			referenceSupport.Update();
			referenceButtonLeft.Update();
			referenceButtonRight.Update();

			// These checks run every frame past their threshold, so the targets are reassigned
			// repeatedly rather than once.
			if (timer > 0.25f)
			{
				Program.Game.ScreenFade.Value = 0.0f;
			}

			if (timer > 2.0f)
			{
				// Background fade starts at 1 and is sent to 0.5 after two units, so the picture
				// settles at half brightness.
				fade.Value = 0.5f;
			}

			if (timer > 2.2f)
			{
				// Text fade starts at 0 and only begins rising at 2.2, just after the background
				// target is set.
				fadeText.Value = 1.0f;
			}

			fade.Update(false);
			fadeText.Update(false);

			// Advances by the per-update time scale after the thresholds are checked, so the first
			// frame after Reset always sees timer 0 and nothing is triggered yet.
			timer += Game.updateTimeScale;
		}

		/// <summary>
		/// Call each frame to draw stuff
		/// </summary>
		public void Draw()
		{
			Program.Game.GraphicsDevice.Clear(
				ClearOptions.DepthBuffer | ClearOptions.Target,
				Color.Black,
				1.0f,
				0);

			#region Sprites

			Program.Game.SpriteBatchBegin();

			// Fade value drives RGB only, darkening the background while alpha stays at 1.
			Color colour = new Color(
				fade.Value,
				fade.Value,
				fade.Value,
				1.0f);

			Program.Game.DrawSprite1280(
				ResourceTextures.Assets.ExitLeft,
				new Vector2(
					referenceBackground.Offset.X,
					referenceBackground.Offset.Y),
				colour);

			// Skips all text drawing while the text fade is effectively zero, avoiding drawing
			// fully transparent lines.
			if (fadeText.Value > 0.00001f)
			{
				colour = new Color(1.0f, 1.0f, 1.0f, fadeText.Value);

				int scrollOffset = 20;

				Font mainSmall = Program.Game.Fonts.FontMainSmall;
				Font mainSmallOutline = Program.Game.Fonts.FontMainSmallOutline;

				// The shared font colour is set for this screen and put back to white afterwards,
				// since the same font objects are used elsewhere.
				mainSmall.Colour = mainSmallOutline.Colour = colour;

				// Outline is drawn before the plain font so the fill sits on top of it.
				mainSmallOutline.DrawLines(
					Program.Game.SpriteBatch,
					lines,
					new Point(0, scrollOffset),
					30,
					referenceText);

				mainSmall.DrawLines(
					Program.Game.SpriteBatch,
					lines,
					new Point(0, scrollOffset),
					30,
					referenceText);

				mainSmall.Colour = mainSmallOutline.Colour = Color.White;

				Font main = Program.Game.Fonts.FontMain;
				Font mainOutline = Program.Game.Fonts.FontMainOutline;

				main.Colour = mainOutline.Colour = colour;

				mainOutline.DrawString(
					Program.Game.SpriteBatch,
					"Support XBox Live Indie Games!",
					new Point(0, scrollOffset + 120),
					Font.JustifyMasks.CentreX,
					referenceSupport);

				main.DrawString(
					Program.Game.SpriteBatch,
					"Support XBox Live Indie Games!",
					new Point(0, scrollOffset + 120),
					Font.JustifyMasks.CentreX,
					referenceSupport);

				main.Colour = mainOutline.Colour = Color.White;
			}

			MenuStatusbar.DrawButtons(
				MenuStatusbar.IconMasks.SelectContinue,
				Program.Game.Fonts.FontMain,
				referenceButtonLeft,
				referenceButtonRight);

			Program.Game.SpriteBatchEnd();

			#endregion
		}

		#endregion
	}
}
