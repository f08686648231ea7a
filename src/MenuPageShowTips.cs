/*
 * Shows one gameplay or tutorial tip as a titled panel of wrapped text, sometimes with a turning
 * 3D model beside it. SetText picks the title, text and model for a tip, fills in stick names from
 * the current control type, and wraps the text to a width taken from the text reference point.
 * Update keeps the HUD points current, turns the model, steps through the bonus letters and
 * changes the colour of sequence models. Draw paints the panel and text, and DrawOverlay draws the
 * model with the page's own camera. Reset sets tutorial mode, which gates the Back icon.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SelteRa
{
    /// <summary>
    /// A menu page that shows the tips for during the game play.
    /// </summary>
    public class MenuPageShowTips : MenuPage
    {
        /// <summary>
        /// Order matters: SetTutorialBackButton compares tips with &gt;=, so entries from Tutorial7
        /// on count as late tutorial pages. The PageBreak entries and Num have no case in SetText,
        /// which keeps the previous title and lines and shows no model.
        /// </summary>
        public enum Tips
        {
            Stars,
            Hoops,
            Targets,
            TouchPads,
            HoverPads,
            LandingPads,
            Bonus,
            OrderHoops,
            SmallHoops,
            OrderTargets,
            SmallTargets,
            MovingTargets,
            Help1,
            Help2,
            Help3,
            Tutorial1,
            Tutorial1PageBreak,
            Tutorial2,
            Tutorial2PageBreak,
            Tutorial3,
            Tutorial3PageBreak,
            Tutorial4,
            Tutorial4PageBreak,
            Tutorial5,
            Tutorial5PageBreak,
            Tutorial6,
            Tutorial7,
            Tutorial8,
            Tutorial9,
            Num,
        }

        #region

        /// <summary>
        /// The title is anchored at the HUD's horizontal centre and the text at the HUD's left edge
        /// plus 60. Update refreshes both every frame.
        /// </summary>
        private HUDReference referenceTitle;

        private HUDReference referenceText;

        public HUDReference ReferenceText
        {
            get
            {
                return referenceText;
            }
        }

        /// <summary>
        /// The model drawn by DrawOverlay; None means no model. Update advances it in place for the
        /// bonus letters, so it can move past the letter SetText chose.
        /// </summary>
        private ResourceMeshes.Assets asset;

        private Camera camera;
        /// <summary>
        /// Starts at π/2, the start of the front half turn that the bonus letters are kept within.
        /// </summary>
        private float angle = MathHelper.PiOver2;

        private bool tutorialTips;
        private Tips tip;
        /// <summary>
        /// Passed to DrawOverlayTip. SetText resets it to true, and Update toggles it only for the
        /// order hoop and order target models.
        /// </summary>
        private bool colourRed = true;

        private int width = 600;

        /// <summary>
        /// Wrapped lines of the current tip, replaced by a new list whenever SetText has text. Draw
        /// and DrawOverlay both read its Count, so it must be filled before drawing; the
        /// constructor does this through SetText(Tips.Stars).
        /// </summary>
        private List<string> lines;
        public List<string> Lines
        {
            get
            {
                return lines;
            }
            set
            {
                lines = value;
            }
        }

        private string textTitle = "";

        #endregion

        public MenuPageShowTips()
        {
            Name = null;

            IconMask = MenuStatusbar.IconMasks.SelectContinue;

            // Both references must exist before SetText runs, because SetText reads
            // ReferenceText.Offset to compute the wrap width.
            referenceTitle = new HUDReference(0, 70, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDTop);

            referenceText = new HUDReference(60, 110, HUDReference.PointMasks.HUDLeft | HUDReference.PointMasks.HUDTop);

            SetText(Tips.Stars);

            // A fixed camera sits above and in front of the origin and looks at it; DrawOverlay
            // places and tilts the model near the origin through its matrix.
            camera = new Camera();
            camera.Position = new Vector3(0.0f, 0.225f, 0.57f);
            camera.LookAt = Vector3.Zero;
            camera.Update(false);
        }

        /// <summary>
        /// Acts only in tutorial mode: the Back icon is added for Tutorial7 and later and removed
        /// for earlier tips. Outside tutorial mode the mask from Reset is left as it is.
        /// </summary>
        private void SetTutorialBackButton()
        {
            if (tutorialTips)
            {
                if (tip >= Tips.Tutorial7)
                {
                    IconMask |= MenuStatusbar.IconMasks.Back;
                }
                else
                {
                    IconMask &= ~MenuStatusbar.IconMasks.Back;
                }
            }
        }

        /// <summary>
        /// The mask is rebuilt from scratch, so a Back bit left from an earlier tutorial tip is
        /// cleared before SetTutorialBackButton decides again for the current tip.
        /// </summary>
        public void Reset(bool tutorialTips)
        {
            this.tutorialTips = tutorialTips;

            if (tutorialTips)
            {
                IconMask = MenuStatusbar.IconMasks.SelectContinue;
            }
            else
            {
                // Tips shown outside the tutorial always offer Back.
                IconMask = MenuStatusbar.IconMasks.Back | MenuStatusbar.IconMasks.SelectContinue;
            }

            SetTutorialBackButton();
        }


        /// <summary>
        /// Sets the text that will be shown.
        /// </summary>
       
        public void SetText(Tips tip)
        {
            // Stored for SetTutorialBackButton, which runs at the end of this method.
            this.tip = tip;

            string str = null;
            // Every tip starts red; only Update changes this, and only for sequence models.
            colourRed = true;

            string keyLeftThumb;
            string keyRightThumb;

            string keyTurn;
            string keyTilt;

            //Find the controls from the current settings.
            switch (Program.Game.GameDetails.ControlType)
            {
                case MenuPageControls.ControlTypes.RCControlMirror:
                    keyLeftThumb = "Right Thumbstick";
                    keyRightThumb = "Left Thumbstick";

                    keyTurn = "Right Thumbstick";
                    keyTilt = "Left Thumbstick";
                    break;

                case MenuPageControls.ControlTypes.RCControl:
                    keyLeftThumb = "Left Thumbstick";
                    keyRightThumb = "Right Thumbstick";

                    keyTurn = "Left Thumbstick";
                    keyTilt = "Right Thumbstick";
                    break;

                // Throttle and forward stay on the same sticks as in RCControl, but turn and tilt
                // swap sticks.
                case MenuPageControls.ControlTypes.StandardMirror:
                    keyLeftThumb = "Left Thumbstick";
                    keyRightThumb = "Right Thumbstick";

                    keyTurn = "Right Thumbstick";
                    keyTilt = "Left Thumbstick";
                    break;

                default:
                    keyLeftThumb = "Right Thumbstick";
                    keyRightThumb = "Left Thumbstick";

                    keyTurn = "Left Thumbstick";
                    keyTilt = "Right Thumbstick";
                    break;
            }


            // Cleared first so that tips with no model, such as the Help and Tutorial entries,
            // draw nothing in DrawOverlay.
            asset = ResourceMeshes.Assets.None;

            switch (tip)
            {
                case Tips.Stars:
                    textTitle = "Stars";
                    str = "Fly your helicopter over any stars in a challenge to collect them.\n\nThe number of remaining items to collect is show in the bottom left corner of the screen.";
                    asset = ResourceMeshes.Assets.TipStar;
                    break;

                case Tips.Hoops:
                    textTitle = "Hoops";
                    str = "Pilot the center of your helicopter through all the green hoops in a challenge.\n\nThe center is considered to be the middle of the cockpit, directly below the main rotor blade.\n\nYou can fly through a hoop in any direction, even sideways.";
                    asset = ResourceMeshes.Assets.TipHoop;
                    break;

                case Tips.Targets:
                    textTitle = "Targets";
                    str = "Press the Right Trigger button, or the Right Shoulder button, to fire at a target.\nA cross hair will appear when you aim your helicopter near to a target.\n\nYou have unlimited ammunition but you can only fire 4 shots at any one time.";
                    asset = ResourceMeshes.Assets.TipTarget;
                    break;

                case Tips.TouchPads:
                    textTitle = "Touch Pads";
                    str = "Land on a touch pad for 3 seconds. A counter will be displayed to show how many seconds are remaining.\n\nTake care not to move, or attempt to lift off, before the counter reaches zero.";
                    asset = ResourceMeshes.Assets.TipTouchPad;
                    break;

                case Tips.HoverPads:
                    textTitle = "Hover Pads";
                    str = "To complete this part of the challenge you must hover your helicopter inside the hover pad for 3 seconds.\n\nIf you move outside the area of the hover pad, before the counter reaches zero, it will reset back to 3 seconds.";
                    asset = ResourceMeshes.Assets.TipHoverPad;
                    break;

                case Tips.LandingPads:
                    textTitle = "Helipad";
                    str = "When you have completed all the items in the challenge you must land your helicopter on the helipad.\nOnce the helicopter has come to rest the challenge will end and the results will be shown.\n\nIncrease your score by landing the middle of the helicopter skids, or wheels, as close to the center of the circle as possible.";
                    asset = ResourceMeshes.Assets.TipLandingPad;
                    break;

                case Tips.Bonus:
                    textTitle = "Bonus";
                    str = "On each challenge there is a bonus letter. Once all 5 bonus letters have been collected the bonus challenge will be unlocked.\n\nRemember that you do not need the bonus letter to complete a challenge.\n\nHowever, collecting the bonus letter will add " + 2000 + " points to your score.";
                    // Starts the letter cycle at B; Update then steps it through to TipBonusS and
                    // back to B.
                    asset = ResourceMeshes.Assets.TipBonusB;
                    break;

                case Tips.OrderHoops:
                    textTitle = "Order Hoops";
                    str = "Some hoops are part of a sequence and need to be completed in order. The next hoop to fly through will be colored green, and the others colored red.\n\nYou will not be able to fly through a red colored hoop. Pilot through the green hoop to show the next in the sequence.";
                    asset = ResourceMeshes.Assets.TipHoopOrder;
                    break;

                case Tips.SmallHoops:
                    textTitle = "Small Hoops";
                    str = "Hoops can be of different sizes. Carefully fly the center of the helicopter through the center of the small hoop.\n\nTake time to correctly line up your helicopter as missing a hoop can cost valuable time.";
                    asset = ResourceMeshes.Assets.TipHoop;
                    break;

                case Tips.OrderTargets:
                    textTitle = "Order Targets";
                    str = "To complete this part of the challenge you will need to hit the targets in the correct sequence.\nThe next target to hit will be colored blue. The red colored targets will not register a hit.\n\nOnce the blue target has been hit the next target will be shown.";
                    asset = ResourceMeshes.Assets.TipTargetOrder;
                    break;

                case Tips.SmallTargets:
                    textTitle = "Small Targets";
                    str = "As with small hoops a challenge may also include smaller targets.\n\nThese targets are more difficult to hit and require a more skilled pilot.";
                    asset = ResourceMeshes.Assets.TipTarget;
                    break;

                case Tips.MovingTargets:
                    textTitle = "Moving Targets";
                    str = "Not all targets are stationary. Some move along a path making them harder to hit.\n\nYou will need to fire ahead of the target to hit it successfully.";
                    asset = ResourceMeshes.Assets.TipTarget;
                    break;

                case Tips.Help1:
                    textTitle = "Tutorial";
                    str = "Play through the tutorial to be sure you know how to control the helicopter.\n\nThe key to good control is to use both the turn and tilt inputs together at the same time. With practice you can combine this with the forward and backward controls.";
                    break;

                case Tips.Help2:
                    textTitle = "Control";
                    str = "There are number of different control methods you can try. You can select a different control method from the Options menu.\n\nTake the time to line up with a hoop before you fly towards it. If you do miss a hoop, use the " + keyRightThumb + " to fly backwards while adjusting your height. This will cost you the least time.\n\nRemember that you do not need a perfect run to gain a Gold award.";
                    break;

                case Tips.Help3:
                    textTitle = "Take It Slow";
                    str = "Do not rush, take your time and be accurate. You do not need to be quick to gain the highest award.\n\nPlay through a challenge once to learn your way around and collect the bonus letter. Then play the challenge again for a faster time - but this time do not go for the bonus letter.";
                    break;

                case Tips.Tutorial1:
                    textTitle = "Throttle";
                    str = "Pressing up on the " + keyLeftThumb + " will increase the throttle. Holding up will make the helicopter lift off into the air and continue upwards. The amount of throttle you apply will cause the helicopter to rise, hover or slowly lower to the ground.\n\nTry using the " + keyLeftThumb + " to lift off and attempt to hover the helicopter in the air.\n\nWhen you are done press the " + Convert.ToChar(128) + " button to continue with the tutorial.";
                    break;

                case Tips.Tutorial2:
                    textTitle = "Moving forwards/backwards";
                    str = "The up and down axis of the " + keyRightThumb + " controls the forward angle of the helicopter. Press up to angle the nose down and move the helicopter forwards. Press down to move the helicopter backwards.\n\nAs you change the angle of the helicopter it will slowly start to lose height. If you need to, increase the throttle slightly to keep the helicopter flying level.\n\nWhen you feel you can successfully fly forwards and backwards press the " + Convert.ToChar(128) + " button to continue with the tutorial.";
                    break;

                case Tips.Tutorial3:
                    textTitle = "Turning left/right";
                    str = "The left and right axis of the " + keyTurn + " will turn the helicopter to the left and right.\n\nTry flying the helicopter around using the left and right turn and also try moving forwards and backwards.\n\nRemember to use the throttle to maintain the height of your helicopter.";
                    break;

                case Tips.Tutorial4:
                    textTitle = "Tilt left/right";
                    str = "Use left or right on the " + keyTilt + " to tilt the helicopter over.\n\nThis allows the helicopter to fly directly to the left or the right. You may find that some challenges are easier when using the tilt controls, rather than moving the helicopter forwards.\n\nTry using the " + keyTilt + " and press the " + Convert.ToChar(128) + " button to continue.";
                    break;

                case Tips.Tutorial5:
                    textTitle = "Using Turn and Tilt";
                    str = "A better way to turn the helicopter is to use both the turn and tilt inputs together at the same time. This skill is worth the practice as it will give you much greater control over the helicopter.\n\nTry to turn the helicopter and apply tilt in the same direction.\n\nYou now have all the knowledge you need to pilot your helicopter around the challenges.";
                    break;

                case Tips.Tutorial6:
                    textTitle = "Challenges";
                    str = "You are now ready to try out your skills in one of the challenges.\n\nEach challenge has a number of items which you must collect, navigate over, or fly through, and then land on the helipad.\n\nAt the bottom of the screen there is an arrow to guide you to the next item in the challenge. Remember that this is only a guide and you can complete a challenge in any order that you wish.";
                    break;

                case Tips.Tutorial7:
                    textTitle = "Unlocking";
                    str = "As you progress through the game you will unlock additional challenges, faster helicopters and new challenge rooms.\n\nYou can re-play a challenge at any time and the best time and score will be automatically saved.";
                    break;

                case Tips.Tutorial8:
                    textTitle = "Camera";
                    str = "As the game camera will always follow behind the helicopter you are in control of the camera. There is no need to back the camera in a wall, or other obstruction - each challenge is set out so it can be completed while keeping the helicopter in full view at all times.\n\nConsider the angle at which you approach each item in the challenge. Remember it may be easier to use just the tilt and throttle controls to move sideways along a line of items.";
                    break;

                case Tips.Tutorial9:
                    textTitle = "Practice";
                    str = "Press the " + Convert.ToChar(128) + " button to continue to practice your piloting skills.\n\nOnce you are ready press " + Convert.ToChar(129) + " to return back to the main menu and attempt one of the many challenges.\n\nGood luck!";
                    break;
            }

            // The wrap width is the display width minus the text's X offset on both sides; a
            // 1280-wide display with Offset.X of 100 gives 1080. The offset comes from
            // referenceText's last Update.
            width = Program.Game.DisplayDetails.Width - ReferenceText.Offset.X * 2;

            // A null str (a page break or Num) keeps the old lines, so Draw still has text to
            // show.
            if (str != null)
            {
                Lines = new List<string>();
                // The fresh list is filled from str using the width computed above.
                Program.Game.Fonts.FontMainSmall.SplitText(str, Lines, width);
            }

            // Runs last so the Back icon matches the tip just set.
            SetTutorialBackButton();
        }


        /// <summary>
        /// Updates the base class.
        /// </summary>
        public override OptionList.SoundMasks Update(int playerIndexSet)
        {
            // The anchors are refreshed every frame so the title and text follow any change to the
            // HUD area.
            referenceTitle.Update();
            referenceText.Update();

            camera.Update(false);
            // Adding 2π/6 per unit of updateTimeScale makes one full turn take 6 units.
            angle += MathHelper.TwoPi / 6.0f * Game.updateTimeScale;
            angle = Helper.Mod2PI(angle);

            // Bonus letters only show their front half turn. Angles from π/2 to 3π/2 are kept.
            // When the angle reaches 3π/2 it wraps back by π and moves to the next letter, so each
            // letter is seen face-on once. This relies on the letter assets being next to each
            // other, from TipBonusB to TipBonusS.
            if (asset >= ResourceMeshes.Assets.TipBonusB && asset <= ResourceMeshes.Assets.TipBonusS)
            {
                if (angle < MathHelper.PiOver2)
                {
                    angle += MathHelper.Pi;
                }
                // The >= test means reaching exactly 3π/2 already moves on to the next letter.
                if (angle >= MathHelper.Pi * 1.5f)
                {
                    angle -= MathHelper.Pi;
                    asset++;
                    if (asset > ResourceMeshes.Assets.TipBonusS)
                    {
                        asset = ResourceMeshes.Assets.TipBonusB;
                    }
                }
            }

            if (asset == ResourceMeshes.Assets.TipHoopOrder || asset == ResourceMeshes.Assets.TipTargetOrder)
            {
                // Sequence models are red while the angle is at most π and not red for the rest of
                // the turn, so the colour changes twice per turn; for example, red at π/2 and not
                // at 3π/2.
                colourRed = angle <= MathHelper.Pi;
            }

            // The sound flags come from the base page's update.
            return base.Update(playerIndexSet);
        }


        /// <summary>
        /// Draws the main page.
        /// </summary>
        public override void Draw(HUDReference referenceMenu, HUDReference referenceMenuSettings)
        {
            Font fontMain = Program.Game.Fonts.FontMain;
            Font fontMainSmallBlack = Program.Game.Fonts.FontMainSmallBlack;

            // The panel height is given in lines: two more than the text, or four more when a
            // model is shown. The panel is 64 wider than the wrap width.
            Program.Game.Menu.DrawTip(referenceTitle, width + 64, asset != ResourceMeshes.Assets.None ? lines.Count + 4 : lines.Count + 2);

            // fontMain is shared, so its colour is set to black for the title and set back to
            // white afterwards.
            fontMain.Colour = Color.Black;
            fontMain.DrawString(Program.Game.SpriteBatch, textTitle, Point.Zero, Font.JustifyMasks.CentreX | Font.JustifyMasks.CentreY, referenceTitle);
            fontMain.Colour = Color.White;

            fontMainSmallBlack.DrawLines(Program.Game.SpriteBatch, lines, Point.Zero, 29, referenceText);
        }

        /// <summary>
        /// Draws the 3D items for the tips.
        /// </summary>
        public void DrawOverlay()
        {
            // lines must already be set, because the model's tilt and height both depend on how
            // many lines the text has.
            if (asset != ResourceMeshes.Assets.None)
            {
                // Tilts the model about X by -2 degrees per text line: 5 lines give -10°, about
                // -0.175 rad.
                float offset = lines.Count * -2 * (MathHelper.Pi / 180.0f);

                if (asset == ResourceMeshes.Assets.TipTouchPad || asset == ResourceMeshes.Assets.TipHoverPad || asset == ResourceMeshes.Assets.TipLandingPad)
                {
                    // Pads get a further 30° tilt, so with 5 lines the total tilt is 20°.
                    offset += MathHelper.Pi / 6.0f;
                }

                // The model spins about Y by angle plus π, then takes the line-based tilt about X.
                Matrix matrix = Matrix.CreateRotationY(angle + MathHelper.Pi) * Matrix.CreateRotationX(offset);
                // M42 is the Y translation. The model is raised 0.017, then lowered 0.023 for
                // every line past two; 5 lines give 0.017 - 0.069 = -0.052.
                matrix.M42 += 0.017f;
                matrix.M42 -= 0.023f * (lines.Count - 2);

                Program.Game.DrawOverlayTip(camera, matrix, asset, colourRed);
            }
        }
    }
}
