/*
 * Runs the splash screen as a small state machine: fade up, hold, fade down, complete. Update
 * advances the states and Draw clears the screen and shows the splash image. A requested state
 * takes effect only after Draw has run four times since the request. Fading goes through
 * Program.Game.ScreenFade, and FullyFadedUp and FullyFadedDown report progress outward.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace SelteRa
{
	public class GameSplash
	{
		/// <summary>
		/// Seconds; compared with millisecond totals after multiplying by 1000.
		/// </summary>
		private const float HoldTime = 3.0f;

		//internal enums
		enum States
		{
			None,
			FadeUp,
			Hold,
			FadeDown,
			Complete
		}

		//variables
		private States				nextState = States.FadeUp;
		/// <summary>
		/// Starts as None by default, so only the clear colour is drawn until the switch to FadeUp
		/// after four draws.
		/// </summary>
		private States				state;
		private HUDReference		referenceSplash;
		private int					drawCount;
		private float				totalTime;

		//constructor
		public GameSplash()
		{
			referenceSplash	= new HUDReference(0, 0, HUDReference.PointMasks.ScreenCentreX | HUDReference.PointMasks.ScreenCentreY);
		}

		public bool FullyFadedUp()
		{
			// True from Hold onward, relying on the enum order None, FadeUp, Hold, FadeDown,
			// Complete.
			if ((int)state > (int)States.FadeUp)
			{
				return true;
			}
			return false;
		}
		public bool FullyFadedDown()
		{
			if (state == States.Complete)
			{
				return true;
			}
			return false;
		}

		private void SetNextState(States state)
		{
			nextState = state;
			drawCount = 0;
		}

		public void Update(float totalMilliseconds)
		{
			referenceSplash.Update();

			if (nextState != States.None)
			{
				// Counts draws since SetNextState reset the counter. While a switch is pending,
				// the switch below is skipped.
				if (drawCount >= 4)
				{
					state		= nextState;
					nextState	= States.None;
				}
			}
			else
			{
				switch (state)
				{
				case States.FadeUp:
					Program.Game.ScreenFade.Value = 0;
					if (Program.Game.ScreenFade.Complete())
					{
						SetNextState(States.Hold);
						totalTime = totalMilliseconds;
					}
					break;

				case States.Hold:
					// totalTime is the total passed in when FadeUp ended. If that was 5000 ms,
					// Hold ends once the total reaches 8000 ms.
					if (totalMilliseconds >= totalTime + HoldTime * 1000)
					{
						SetNextState(States.FadeDown);
					}
					break;

				case States.FadeDown:
					Program.Game.ScreenFade.Value = 1;
					if (Program.Game.ScreenFade.Complete())
					{
						SetNextState(States.Complete);
					}
					break;
				}
			}
		}
		public void Draw()
		{
			Program.Game.GraphicsDevice.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Game.GammaColour(200 / 255.0f, 200 / 255.0f, 200 / 255.0f, 1.0f), 1.0f, 0);

			if (state != States.None)
			{
				Program.Game.SpriteBatchBegin();
				Program.Game.DrawSprite(ResourceTextures.Assets.Splash, referenceSplash.Vector2(-240, -100), Color.White);
				Program.Game.SpriteBatchEnd();
			}

			drawCount++;
		}
	}
}//namespace
