using Microsoft.Xna.Framework;

//This file allows the game to start
//It shows the name of the developer

namespace SelteRa
{
    /// <summary>
    /// Press start menu
    /// </summary>
    public class MenuPagePressStart : MenuPage
    {
        /// <summary>
        /// Reference screen text
        /// </summary>
        HUDReference referencePresents, referenceLogo,
            referencePressStart;

        /// <summary>
        /// Fading
        /// </summary>
        Fade fadePresents, fadeLogo;

        /// <summary>
        /// Flash used to toggle the press start
        /// </summary>
        Flash flash;

        /// <summary>
        /// Camera to view logo
        /// </summary>
        Camera camera;

        /// <summary>
        /// Time counter
        /// </summary>
        float timer;

        /// <summary>
        /// Displays the presents text and logo before the game starts
        /// </summary>
        public MenuPagePressStart()
        {
            // A null Name leaves this page without a title.
            this.Name = null;

            this.IconMask = MenuStatusbar.IconMasks.None;

            //Organise the screen text
            referencePresents = new HUDReference(0, 10, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDTop);
            // Offsets are in HUD pixels from the anchor named by the mask. Here the offset is -80
            // from the screen centre.
            referenceLogo = new HUDReference(0, -80, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDCentreY);
            // Negative y places the prompt 100 pixels from the bottom anchor.
            referencePressStart = new HUDReference(0, -100, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDBottom);

            //Create fading
            fadePresents = new Fade(0);
            // Both fades start at 0 so that nothing shows until the timer passes its thresholds in
            // Update.
            fadePresents.Speed = 4f;
            fadeLogo = new Fade(0);
            fadeLogo.Speed = 4f;

            //Start the flash (press start)
            flash = new Flash();

            //Set up logo camera view
            float d = 0.4f; //Adjust camera view scale (this is actually zoom)
            camera = new Camera();
            // The camera keeps a fixed direction and only its distance changes with d: at d = 0.4
            // it sits at (0, 0.3, 0.76).
            camera.Position = new Vector3(0f, 0.75f * d, 1.9f * d);
            camera.LookAt = Vector3.Zero;
            // Computes the view once so the camera is ready even if something is drawn before the
            // first Update.
            camera.Update(false);
        }

        /// <summary>
        /// Resets the time/fade/flash and replay
        /// </summary>
        public void Reset()
        {
            // Clears the timer together with the fades and flash, so the whole sequence plays
            // again from the start.
            fadePresents.Reset(0);
            fadeLogo.Reset(0);
            flash.Reset();
            timer = 0;

            //Reset replay
            Program.Game.Menu.MenuPageTitle.ReplayReset();
        }

        /// <summary>
        /// Update the fades, flash, replay and camera
        /// </summary>
        public override OptionList.SoundMasks Update(int playerIndexSet)
        {
            //Update space
            referencePresents.Update();
            referenceLogo.Update();
            referencePressStart.Update();

            //Update fade
            fadePresents.Update(false);
            fadeLogo.Update(false);

            //Presents fade in
            if (timer > 1)
            {
                fadePresents.Value = 1;
            }

            //Logo fade in
            if (timer > 2)
            {
                fadeLogo.Value = 1;
            }

            //Flash logo
            if (timer > 3)
            {
                flash.Update();
            }

            //Fade out
            if (timer > 10)
            {
                // This runs after the fade-in checks in the same update, so once past 10 the fades
                // are aimed at 0 every frame.
                fadePresents.Value = 0;
                fadeLogo.Value = 0;
            }

            //Update replay and check if it needs a reset
            bool replayReset = Program.Game.Menu.MenuPageTitle.ReplayUpdate();

            //Time
            if (timer < 100)
            {
                timer += Game.updateTimeScale;
            }

            //Restart if the replay has changed
            if (replayReset)
            {
                Reset();
            }

            //Update camera
            camera.Update(false);

            return base.Update(playerIndexSet);
        }

        public override void Draw(HUDReference referenceMenu, HUDReference referenceMenuSettings)
        {
            //Fonts
            Font fontMain = Program.Game.Fonts.FontMain;
            Font fontMainOutline = Program.Game.Fonts.FontMainOutline;

            //Draw presents
            if (Program.Game.SavingIconFade.Value < 0.00001f)
            {
                if (fadePresents.Value > 0.00001f)
                {
                    //---Fonts

                    //Presents
                    fontMainOutline.Colour = fontMain.Colour = new Color(1f, 1f, 1f, fadePresents.Value);
                    fontMainOutline.DrawString(Program.Game.SpriteBatch, "Cyroria Games Present",
                        Point.Zero, Font.JustifyMasks.CentreX, referencePresents);
                    fontMain.DrawString(Program.Game.SpriteBatch, "Cyroria Games Present",
                        Point.Zero, Font.JustifyMasks.CentreX, referencePresents);

                    //Change back to default colour
                    fontMainOutline.Colour = fontMain.Colour = Color.White;
                }

                //Flash press start sprite
                if (flash.CanShow())
                {
                    Program.Game.DrawSprite(ResourceTextures.Assets.PressStart,
                        referencePressStart.Vector2(-178f,0), Color.White);
                }
            }
        }

        /// <summary>
        /// Draws the logo so that it can be seen behind everything else
        /// </summary>
        public void DrawOverlay()
        {
            //Draw logo
            Matrix m = Matrix.Identity;
            m *= Matrix.CreateTranslation(-0.025f, 0, 0); //Translate
            m *= Matrix.CreateRotationX(0 * 0.1f); //X
            // -0.17453292 radians is -10 degrees of turn around the Y axis.
            m *= Matrix.CreateRotationY(-0.17453292f); //Spin
            // The timer is passed through here as well, so the logo shares the same clock as the
            // fades.
            Program.Game.DrawOverlayLogo(camera, m, timer, fadeLogo.Value);
        }
    }
}
