using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SelteRa
{
	/// <summary>
	/// A System Singleton class that stores debug overlay data.
	/// </summary>
	public class DebugOverlay
	{
		#region Private Variables
		/// <summary>
		/// Lines live for one frame only. Reset clears them and Draw shows whatever was added
		/// since.
		/// </summary>
		private List<string> lines = new List<string>();
		#endregion

		#region Public Methods
		/// <summary>
		/// Clear this frame's worth of debug strings.  Called at Program.Game.BeginFrame
		/// </summary>
		public void Reset()
		{
			lines.Clear();
		}

		/// <summary>
		/// Add a line of debug text.
		/// </summary>
		/// <param name="text">The text line to be displayed.</param>
		public void Add(string text)
		{
			lines.Add(text);
		}

		/// <summary>
		/// Draw all the lines, one at a time.
		/// </summary>
		public void Draw()
		{
			// Start in the top left corner
			Vector2 position = new Vector2(
				Program.Game.DisplayDetails.SafeArea.X,
				Program.Game.DisplayDetails.SafeArea.Y);

			// Draw all the debug lines
			for (int n = 0; n < lines.Count; n++)
			{
				// Each line is drawn one font line spacing below the one before, starting at the
				// safe area's top left corner. Nothing stops rows from running past the bottom of
				// the screen.
				Program.Game.DrawDebugText(
					lines[n],
					position,
					Color.White);

				// Next row
				position.Y += Program.Game.SpriteFont.LineSpacing;
			}
		}
		#endregion
	}
}
