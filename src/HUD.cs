/*
 * Drives the in-game heads-up display from the shared Program.Game.Communicate state, which Update
 * and Draw both read each frame. Update refreshes the screen anchors, camera shake, flash and
 * three fades, and handles tutorial and practice menu input once the overlay is fully shown. Draw
 * renders the crosshair and then either the tutorial or practice button bar, or the challenge
 * overlay. That overlay is the timer, the ready/go countdown, a count icon, the "not complete"
 * warning and the remaining-pickup rows. Fade targets are set in Update before those fades
 * advance, and Draw uses whatever values they then hold.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using SelteRa;

namespace SelteRa
{
    public class HUD
    {
        /// <summary>
        /// Screen anchors, one per HUD element; each is refreshed in Update and gives the draw
        /// positions used in Draw and the helper methods.
        /// </summary>
        private HUDReference referenceTimeText;
        private HUDReference referenceTime;
        private HUDReference referenceCounter;
        private HUDReference referencePickups;
        private HUDReference referenceNotComplete;
        private HUDReference referenceButtonLeft;
        private HUDReference referenceButtonRight;
        private CameraShake shake;
        private Fade fade;
        private Fade fadeOuter;
        /// <summary>
        /// The main fade is driven by the game-menu flag, fadeOuter by Communicate.FadeOuter and
        /// fadeCrosshair by Communicate.ShowCrosshair. Drawn alphas are products of these, so any
        /// one at 0 hides what it multiplies.
        /// </summary>
        private Fade fadeCrosshair;
        private Flash flash;
        /// <summary>
        /// The ready/go texture whose sound last played. Draw compares it with the texture shown
        /// each frame, so each stage's sound fires once per change of texture. Reset leaves it as
        /// it is.
        /// </summary>
        public ResourceTextures.Assets assetReady;
        /// <summary>
        /// Latch for the "not complete" sound: 0 means it may play, 1 means it has already played
        /// during the current visible phase of the flash.
        /// </summary>
        private int soundTrigger;

        public CameraShake Shake
        {
            get { return shake; }
        }

        public Fade Fade
        {
            get { return fade; }
        }

        public Fade FadeOuter
        {
            get { return fadeOuter; }
        }

        public Fade FadeCrosshair
        {
            get { return fadeCrosshair; }
        }

        /// <summary>
        /// Offsets are paired with edge or centre masks, so for example the button anchors sit 40
        /// units in from the left and right edges. All three fades start at 0, and the crosshair
        /// fade gets a higher Speed (10) than the other two (4).
        /// </summary>
        public HUD()
        {
            referenceTimeText = new HUDReference(0, -34, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDTop);
            referenceTime = new HUDReference(0, 4, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDTop);
            referenceCounter = new HUDReference(0, -100, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDCentreY);
            referencePickups = new HUDReference(-14, -20, HUDReference.PointMasks.HUDLeft | HUDReference.PointMasks.HUDBottom);
            referenceNotComplete = new HUDReference(0, 134, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDCentreY);
            referenceButtonLeft = new HUDReference(-40, 20, HUDReference.PointMasks.HUDLeft | HUDReference.PointMasks.HUDTop);
            referenceButtonRight = new HUDReference(40, 20, HUDReference.PointMasks.HUDRight | HUDReference.PointMasks.HUDTop);
            shake = new CameraShake();
            fade = new Fade(0.0f);
            fade.Speed = 4.0f;
            fadeOuter = new Fade(0.0f);
            fadeOuter.Speed = 4.0f;
            fadeCrosshair = new Fade(0.0f);
            fadeCrosshair.Speed = 10.0f;
            flash = new Flash();
        }

        public void TurnOff()
        {
            Reset();
        }

        /// <summary>
        /// Returns all three fades to 0, clears the shake and rearms the "not complete" sound
        /// latch.
        /// </summary>
        public void Reset()
        {
            fade.Reset(0.0f);
            fadeOuter.Reset(0.0f);
            fadeCrosshair.Reset(0.0f);
            shake.Reset();
            soundTrigger = 0;
        }

        public void Update()
        {
            referenceTimeText.Update();
            referenceTime.Update();
            referenceCounter.Update();
            referencePickups.Update();
            referenceNotComplete.Update();
            referenceButtonLeft.Update();
            referenceButtonRight.Update();
            shake.Update();
            // Targets are set here and only take effect through the Update calls at the end of
            // this method. FadeOuter being true drives the outer fade to 0, not 1.
            fadeOuter.Value = Program.Game.Communicate.FadeOuter ? 0.0f : 1.0f;
            fadeCrosshair.Value = Program.Game.Communicate.ShowCrosshair ? 1.0f : 0.0f;
            // The flash is reset on every frame that the warning is hidden, before its Update, so
            // each new showing starts its flashing afresh.
            if (!Program.Game.Communicate.ShowNotComplete)
            {
                flash.Reset();
            }
            flash.Update();
            // Menu input is read only when the game menu is closed and the overlay is fully
            // visible. The 0.99999 threshold allows for float rounding. The fade values used here
            // are from the previous frame, because fade.Update runs after this block.
            if ((Program.Game.GameState.FlagMask & GameState.FlagMasks.GameMenu) == 0)
            {
                if (fade.Value * fadeOuter.Value >= 0.99999f)
                {
                    if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Tutorial)
                    {
                        // MenuSelect asks for the next tip only in play and before
                        // TutorialComplete. This matches Draw, which drops the next-tip icon from
                        // TutorialComplete on.
                        if (Program.Game.Player.Debounce(ActionInput.Inputs.MenuSelect))
                        {
                            if (Program.Game.GameState.SubMode == GameState.SubModes.InPlay)
                            {
                                if (Program.Game.GameDetails.TutorialTip < GameDetails.TutorialTips.TutorialComplete)
                                {
                                    Program.Game.GameState.SubMode = GameState.SubModes.NextGameTip;
                                    ResourceSounds.PlayMenuSelect();
                                }
                            }
                        }
                        // MenuBack steps back only while the tip is later than PreviousDirections.
                        // It first moves TutorialTip to the previous tip and then uses the same
                        // NextGameTip sub-mode to show it.
                        if (Program.Game.Player.Debounce(ActionInput.Inputs.MenuBack))
                        {
                            if (Program.Game.GameState.SubMode == GameState.SubModes.InPlay)
                            {
                                if (Program.Game.GameDetails.TutorialTip > GameDetails.TutorialTips.PreviousDirections)
                                {
                                    Program.Game.GameDetails.TutorialTip = GameMain.FindPreviousTutorialTip(Program.Game.GameDetails.TutorialTip);
                                    Program.Game.GameState.SubMode = GameState.SubModes.NextGameTip;
                                    ResourceSounds.PlayMenuSelect();
                                }
                            }
                        }
                        // MenuX leaves the tutorial for the front end and is not gated on the
                        // sub-mode. Here it plays the back sound, whereas the practice branch
                        // plays the select sound.
                        if (Program.Game.Player.Debounce(ActionInput.Inputs.MenuX))
                        {
                            Program.Game.EntryFrontEnd();
                            ResourceSounds.PlayMenuBack();
                        }
                    }
                    else if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Practice)
                    {
                        if (Program.Game.Player.Debounce(ActionInput.Inputs.MenuX))
                        {
                            Program.Game.EntryFrontEnd();
                            ResourceSounds.PlayMenuSelect();
                        }
                    }
                }
            }
            // The main fade is passed whether the game menu flag is set; the other two fades are
            // always passed false.
            fade.Update((Program.Game.GameState.FlagMask & GameState.FlagMasks.GameMenu) != 0);
            fadeOuter.Update(false);
            fadeCrosshair.Update(false);
        }

        /// <summary>
        /// Any count other than 0, 1 or 2, including negative values and values above 3, uses the
        /// Count3 texture. A missing texture simply draws nothing.
        /// </summary>
        private void DrawCount(int count, Color colour)
        {
            Texture2D texture = null;

            switch (count)
            {
                case 0:
                    texture = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.Count0);
                    break;

                case 1:
                    texture = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.Count1);
                    break;

                case 2:
                    texture = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.Count2);
                    break;

                default:
                    texture = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.Count3);
                    break;
            }
            if (texture != null)
            {
                Program.Game.SpriteBatch.Draw(texture, referenceCounter.Vector2(-39.0f, 205.0f), colour);
            }
        }

        /// <summary>
        /// Nothing is drawn while the main fade is effectively zero. Font colours are set per
        /// element and put back to white afterwards, because the Font objects come from the shared
        /// Program.Game.Fonts.
        /// </summary>
        public void Draw()
        {
            Font mainFont = Program.Game.Fonts.FontMain;
            Font mainFontOutline = Program.Game.Fonts.FontMainOutline;
            Font timeFont = Program.Game.Fonts.FontTime;
            Font timeFontOutline = Program.Game.Fonts.FontTimeOutline;
            Communicate communicate = Program.Game.Communicate;
            Point shakeOffset = new Point((int)shake.Offset.X, (int)shake.Offset.Y);

            if (fade.Value > 0.00001f)
            {
                int minutes;
                int seconds;
                int milliseconds;
                // The crosshair alpha multiplies all three fades. For example, 1.0 × 0.5 × 1.0
                // gives a half-transparent crosshair, and any fade at 0 hides it.
                float alpha = fadeCrosshair.Value * fade.Value * fadeOuter.Value;
                if (alpha > 0.00001f)
                {
                    // The projected crosshair point is moved 32 units left and up before drawing
                    // the sprite there.
                    Program.Game.DrawSprite(ResourceTextures.Assets.Crosshair, Program.Game.ProjectTo2D(communicate.Crosshair) - new Vector2(32.0f, 32.0f), new Color(1.0f, 1.0f, 1.0f, alpha));
                }

                // Tutorial and practice games show only the button bar and return early, so the
                // timer, countdown, warning and pickup rows are skipped in those modes.
                if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Tutorial)
                {
                    MenuStatusbar.IconMasks iconMask = MenuStatusbar.IconMasks.BackMainMenu | MenuStatusbar.IconMasks.SelectNextTip | MenuStatusbar.IconMasks.SelectPreviousTip;
                    if (Program.Game.GameDetails.TutorialTip >= GameDetails.TutorialTips.TutorialComplete)
                    {
                        iconMask &= ~MenuStatusbar.IconMasks.SelectNextTip;
                    }
                    MenuStatusbar.DrawPracticeButtons(iconMask, referenceButtonLeft, referenceButtonRight, fade.Value * fadeOuter.Value);
                    return;
                }
                else if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Practice)
                {
                    MenuStatusbar.DrawPracticeButtons(MenuStatusbar.IconMasks.BackMainMenu, referenceButtonLeft, referenceButtonRight, fade.Value * fadeOuter.Value);
                    return;
                }

                mainFont.Colour = mainFontOutline.Colour = new Color(1.0f, 1.0f, 1.0f, fade.Value);
                mainFontOutline.DrawString(Program.Game.SpriteBatch, "Time", new Point(shakeOffset.X, shakeOffset.Y), Font.JustifyMasks.CentreX, referenceTimeText);
                mainFont.DrawString(Program.Game.SpriteBatch, "Time", new Point(shakeOffset.X, shakeOffset.Y), Font.JustifyMasks.CentreX, referenceTimeText);
                mainFont.Colour = mainFontOutline.Colour = Color.White;
                timeFont.Colour = timeFontOutline.Colour = new Color(1.0f, 1.0f, 1.0f, fade.Value);
                // The right-justified time anchor moves with the width of the time. With minutes
                // it sits 24 units right, with two-digit seconds it is unshifted, and with a
                // single-digit seconds value it sits 20 units left. For example, 0:07 uses shake X
                // − 20.
                DisplayTime.ToParts(communicate.Time.Time, out minutes, out seconds, out milliseconds);
                Point anchorTime;
                if (minutes > 0)
                {
                    anchorTime = new Point(shakeOffset.X + 24, shakeOffset.Y);
                }
                else if (seconds > 9)
                {
                    anchorTime = new Point(shakeOffset.X, shakeOffset.Y);
                }
                else
                {
                    anchorTime = new Point(shakeOffset.X - 20, shakeOffset.Y);
                }

                timeFontOutline.DrawTime(Program.Game.SpriteBatch, minutes, seconds, milliseconds, anchorTime, Font.JustifyMasks.Right | Font.JustifyMasks.FixedTime, referenceTime);
                timeFont.DrawTime(Program.Game.SpriteBatch, minutes, seconds, milliseconds, anchorTime, Font.JustifyMasks.Right | Font.JustifyMasks.FixedTime, referenceTime);
                timeFont.Colour = timeFontOutline.Colour = Color.White;
                // The ready display outranks the count, and only one of the two is drawn. A
                // negative ReadyTime shows Go. Otherwise the time picks the stage: for example 2.5
                // shows Ready1, 1.5 shows Ready2 and 0.5 shows Ready3.
                if (communicate.ShowReady)
                {
                    ResourceTextures.Assets textureReady;
                    if (communicate.ReadyTime < 0.0f) // Go
                    {
                        textureReady = ResourceTextures.Assets.NamesGo;
                        Program.Game.DrawSprite(textureReady, referenceCounter.Vector2(-90.0f, 200.0f), Color.White);
                        if (assetReady != textureReady)
                        {
                            assetReady = textureReady;
                            Program.Game.ResourceSounds.Play(ResourceSounds.Assets.ReadyGo, ResourceSounds.ReadyGoVolume);
                        }
                    }
                    else
                    {
                        if (communicate.ReadyTime > 2.0f)
                        {
                            textureReady = ResourceTextures.Assets.NamesReady1;
                        }
                        else if (communicate.ReadyTime > 1.0f)
                        {
                            textureReady = ResourceTextures.Assets.NamesReady2;
                        }
                        else
                        {
                            textureReady = ResourceTextures.Assets.NamesReady3;
                        }
                        Program.Game.DrawSprite(textureReady, referenceCounter.Vector2(-155.0f, 200.0f), Color.White);
                        // Ready1 is silent because the sound is gated on ReadyTime below 2. At
                        // exactly 2.0, Ready2 appears but its sound waits until the next frame
                        // with a smaller time.
                        if (communicate.ReadyTime < 2.0f)
                        {
                            if (assetReady != textureReady)
                            {
                                assetReady = textureReady;
                                Program.Game.ResourceSounds.Play(ResourceSounds.Assets.Ready, ResourceSounds.ReadyVolume, ResourceSounds.ReadyPitch);
                            }
                        }
                    }
                }
                else if (communicate.ShowCount)
                {
                    // mainFont.Colour was set back to white above, so the count icon is drawn
                    // fully opaque and is not faded.
                    DrawCount(communicate.Count, mainFont.Colour);
                }

                // The sound plays once on the first frame the flash can show. It is rearmed
                // whenever the flash hides or the warning is turned off, so each visible phase
                // replays it at pitch −0.25.
                if (communicate.ShowNotComplete)
                {
                    if (flash.CanShow())
                    {
                        if (soundTrigger == 0)
                        {
                            Program.Game.ResourceSounds.Play(ResourceSounds.Assets.NotComplete, ResourceSounds.NotCompleteVolume, -0.25f);
                            soundTrigger = 1;
                        }
                        mainFontOutline.DrawString(Program.Game.SpriteBatch, "Challenge not complete!", referenceNotComplete.Point(0, 0), Font.JustifyMasks.CentreX);
                        mainFont.DrawString(Program.Game.SpriteBatch, "Challenge not complete!", referenceNotComplete.Point(0, 0), Font.JustifyMasks.CentreX);
                    }
                    else
                    {
                        soundTrigger = 0;
                    }
                }
                else
                {
                    soundTrigger = 0;
                }

                // Rows are stacked by task in a fixed order: stars, hoops, targets, touch pads,
                // hover pads. Each enabled task lowers the next row's offset by 88. With only
                // stars and targets enabled, they use offsets shake Y and shake Y − 88.
                int offset = shakeOffset.Y;
                int step = 88;

                if ((communicate.TaskMask & Challenge.TaskMasks.Stars) != 0)
                {
                    DrawPickup(offset, ResourceTextures.Assets.HUDStar, communicate.StarsRemaining, fade.Value * fadeOuter.Value);
                    offset -= step;
                }
                if ((communicate.TaskMask & Challenge.TaskMasks.Hoops) != 0)
                {
                    DrawPickup(offset, ResourceTextures.Assets.HUDHoop, communicate.HoopsRemaining, fade.Value * fadeOuter.Value);
                    offset -= step;
                }
                if ((communicate.TaskMask & Challenge.TaskMasks.Targets) != 0)
                {
                    DrawPickup(offset, ResourceTextures.Assets.HUDTarget, communicate.TargetsRemaining, fade.Value * fadeOuter.Value);
                    offset -= step;
                }
                if ((communicate.TaskMask & Challenge.TaskMasks.TouchPads) != 0)
                {
                    DrawPickup(offset, ResourceTextures.Assets.HUDTouchPad, communicate.TouchPadsRemaining, fade.Value * fadeOuter.Value);
                    offset -= step;
                }
                if ((communicate.TaskMask & Challenge.TaskMasks.HoverPads) != 0)
                {
                    DrawPickup(offset, ResourceTextures.Assets.HUDHoverPad, communicate.HoverPadsRemaining, fade.Value * fadeOuter.Value);
                    offset -= step;
                }
            }
        }
        
        /// <summary>
        /// A pickup row with nothing remaining is drawn at 40 percent of the given alpha. For
        /// example, alpha 1.0 and value 0 give 0.4. The icon is shifted by half its width and
        /// height, and the "x" at 48 and the value at 67 are centred vertically on the row offset.
        /// </summary>
        private void DrawPickup(int yOffset, ResourceTextures.Assets asset, int value, float alpha)
        {
            Font mainFont = Program.Game.Fonts.FontMain;
            Font mainFontOutline = Program.Game.Fonts.FontMainOutline;
            Color colour = new Color(1.0f, 1.0f, 1.0f, value == 0 ? alpha * 0.4f : alpha);
            Texture2D texture = Program.Game.ResourceTextures.GetTexture(asset);
            int texture_w = texture.Width / 2;
            int texture_h = texture.Height / 2;

            if (texture != null)
            {
                Program.Game.SpriteBatch.Draw(texture, referencePickups.Vector2(-texture_w, -texture_h + yOffset), colour);
            }
            mainFont.Colour = colour;
            mainFontOutline.Colour = colour;
            mainFontOutline.DrawString(Program.Game.SpriteBatch, "x", referencePickups.Point(48, yOffset), Font.JustifyMasks.CentreY);
            mainFont.DrawString(Program.Game.SpriteBatch, "x", referencePickups.Point(48, yOffset), Font.JustifyMasks.CentreY);
            mainFontOutline.DrawValue(Program.Game.SpriteBatch, value, referencePickups.Point(67, yOffset), Font.JustifyMasks.CentreY);
            mainFont.DrawValue(Program.Game.SpriteBatch, value, referencePickups.Point(67, yOffset), Font.JustifyMasks.CentreY);
            // Restores white so the alpha set for this row does not carry into later draws with
            // these shared fonts.
            mainFont.Colour = mainFontOutline.Colour = Color.White;
        }
    }
}
