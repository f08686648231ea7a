/*
 * Holds the debug menu's seventeen settings and draws them as a list of names and values. The
 * constructor fills an Options array whose slots are addressed by casting Items values, so the
 * enum order and the array size must stay in step. Draw walks every slot from top to bottom,
 * starting at the safe area corner, and hands each one to DrawOption, which picks the colour and
 * the value column.
 */
using Microsoft.Xna.Framework;

namespace SelteRa
{
    //
    // Debug Option Class
    //
    // Debug Options container
    //
    public class DebugOptions : OptionList
    {
        /// <summary>
        /// Each member's integer value is its slot in Options. Adding a member means raising the
        /// array size in the constructor to match, or the cast index runs past the end.
        /// </summary>
        public  enum Items
        {
            SafeArea,
            TurnOffHUD,

            ShowBulletCollision,
            ShowBladeCollision,
            ShowBladeNearCollision,
            ShowCameraCollision,
            ShowLevelPickups,
            ShowLevelCollision,
            ShowLevelBounds,
            ShowVerletCollision,
            ShowVerletConstraints,
            ShowVerletBounds,

            StereoscopicToeInSeparation,
            StereoscopicToeInAngle,
            StereoscopicSeparation,
            StereoscopicFocalLength,
            StereoscopicEnable,
        }

        /// <summary>
        /// Display labels for StereoscopicEnable, whose option holds an index into this array that
        /// starts at 0.
        /// </summary>
        private string[] stereoscopicEnable = new string[] { "Off", "On", "Left Eye", "Right Eye" };

        public DebugOptions()
        {
            // Seventeen slots, one for each Items member from SafeArea (0) to StereoscopicEnable
            // (16).
            Options = new Option[17];

            //Graphics
            Options[(int)Items.SafeArea] = new Option("Show Safe Area", false);
            Options[(int)Items.TurnOffHUD] = new Option("Turn Off HUD", false);

            //Collision
            Options[(int)Items.ShowBulletCollision] = new Option("Show Bullet Collision", false);
            Options[(int)Items.ShowBladeCollision] = new Option("Show Blade Collision", false);
            Options[(int)Items.ShowBladeNearCollision] = new Option("Show Blade Near Collision", false);
            Options[(int)Items.ShowCameraCollision] = new Option("Show Camera Collision", false);
            Options[(int)Items.ShowLevelPickups] = new Option("Show Level Pickups", false);
            Options[(int)Items.ShowLevelCollision] = new Option("Show Level Collision", false);
            Options[(int)Items.ShowLevelBounds] = new Option("Show Level Bounds", false);
            Options[(int)Items.ShowVerletCollision] = new Option("Show Verlet Collision", false);
            Options[(int)Items.ShowVerletConstraints] = new Option("Show Verlet Constraints", false);
            Options[(int)Items.ShowVerletBounds] = new Option("Show Verlet Bounds", false);

            //Stereoscopy
            Options[(int)Items.StereoscopicToeInSeparation] = new Option("Stereoscopic Toe In Separation",   0.010f, 0.0f, 10.0f, "0.0025");
            Options[(int)Items.StereoscopicToeInAngle] = new Option("Stereoscopic Toe In Angle",           0.7f, -20.0f, 20.0f, "0.1");
            Options[(int)Items.StereoscopicSeparation] = new Option("Stereoscopic Separation",             0.0f, 0.0f, 10.0f,  "0.01");
            Options[(int)Items.StereoscopicFocalLength] = new Option("Stereoscopic Separation Focal Length", 5.0f, 0.0f, 100.0f,  "0.1");
            Options[(int)Items.StereoscopicEnable] = new Option("Stereoscopic Enable",                      0, stereoscopicEnable);
        }

        //
        // Draw an option, format as per requirements
        //
        public void DrawOption(int index, Vector2 pos)
        {
            // Only the row whose index matches ActiveOption from the base list is red; the value
            // text is drawn 720 pixels right of the name with the large font and 256 pixels
            // otherwise.
            Color color = (index == ActiveOption) ? Color.Red : Color.White;

            //Option name
            Program.Game.DrawDebugText(Options[index].Name, pos, color);

            //Are we using a large font
            Program.Game.DrawDebugText(Options[index].ValueString(), pos + new Vector2(Program.Game.SpriteFontLarge ? 720.0f : 256, 0.0f), color);
        }

        //
        // Draw the debug options
        //
        public void Draw()
        {
            // Rows start at the safe area's top-left corner and move down by the small font's line
            // spacing for each option, so seventeen options take seventeen line heights.
            Vector2 pos = new Vector2(Program.Game.DisplayDetails.SafeArea.X, Program.Game.DisplayDetails.SafeArea.Y);

            //For all options
            for (int i = 0; i < Options.Length; i++)
            {
                DrawOption(i, pos);
                pos.Y += Program.Game.SpriteFont.LineSpacing;
            }
        }
    }
}
