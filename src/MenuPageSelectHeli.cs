/*
 * Runs the helicopter selection menu page, where option i stands for Program.Game.Helicopters[i]
 * and for body i in a static 3D room scene built once in the constructor. Reset greys the locked
 * helicopters, snaps the stat bars and the camera to the current choice, and poses the blades.
 * Each Update lets the base list handle input, then moves three stat bars toward the chosen
 * helicopter's figures, spins the blades and eases the camera toward that helicopter's fixed
 * viewpoint. Draw reads the same state to show the name image, the stat box or the unlock text,
 * and the arrows.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace SelteRa
{
    public class MenuPageSelectHeli : MenuPage
    {
        /// <summary>
        /// Bar lengths in pixels, thirty per stat point, as passed to DrawStats; they step toward
        /// their target each Update rather than jumping.
        /// </summary>
        DisplayStat displaySpeed = new DisplayStat();
        DisplayStat displayControl = new DisplayStat();
        DisplayStat displayDifficulty = new DisplayStat();
        /// <summary>
        /// Option the bars were last aimed at; -1 means none, which makes the next Update snap the
        /// bars with ResetDisplayStats instead of animating them.
        /// </summary>
        int lastActiveOption = -1;

        HUDReference referenceName;
        HUDReference referenceDetails;
        HUDReference referenceArrowLeft;
        HUDReference referenceArrowRight;
        HUDReference referenceLocked;
        HUDReference referenceUnlock;

        LevelStatic levelStatic;
        public LevelStatic LevelStatic { get { return levelStatic; } set { levelStatic = value; } }
        /// <summary>
        /// Per-option camera target and camera position, computed once from the body matrices in
        /// the constructor and indexed by ActiveOption.
        /// </summary>
        Vector3[] lookAtPoints;
        Vector3[] posPoints;
        /// <summary>
        /// Current camera points and the targets that SetCamera blends them toward.
        /// </summary>
        Vector3 lookAtPoint, newLookAtPoint;
        Vector3 posPoint, newPosPoint;
        /// <summary>
        /// Shared spin angle for every spinning main and rear blade, advanced in Update.
        /// </summary>
        float angle = 0;
        /// <summary>
        /// Each value indexes Options, Program.Game.Helicopters and the first four RoomObjects
        /// alike.
        /// </summary>
        public enum Items
        {
            Helicopter1,
            Helicopter2,
            Helicopter3,
            Helicopter4
        };


        public MenuPageSelectHeli()
        {
            Name = "Select Helicopter";
            // The loops in Reset and SetBladeMatrices index Helicopters and the body objects by
            // option index, so the option count has to match the four helicopters.
            Options = new Option[4];
            Options[(int)Items.Helicopter1] = new Option("Helicopter 1");
            Options[(int)Items.Helicopter2] = new Option("Helicopter 2");
            Options[(int)Items.Helicopter3] = new Option("Helicopter 3");
            Options[(int)Items.Helicopter4] = new Option("Helicopter 4");

            for (int i = 0; i < Options.Length; i++)
            {
                // Every option gets the Invisible flag; Draw presents the choice through the name
                // image, stats and arrows.
                Options[i].FlagMask |= Option.FlagMasks.Invisible;
            }
            IconMask = MenuStatusbar.IconMasks.BackMainMenu | MenuStatusbar.IconMasks.BuyGame | MenuStatusbar.IconMasks.Select;
            FlagMask |= OptionList.FlagMasks.Horizontal;
            // Horizontal makes left and right change the choice. With Wrap cleared, it stops at the
            // first and last helicopter, as the arrows show.
            FlagMask &= ~OptionList.FlagMasks.Wrap;

            // Each anchor pairs a pixel offset with the screen edges it is measured from, and all
            // six are refreshed at the start of Update.
            referenceName = new HUDReference(0, 60, HUDReference.PointMasks.HUDRight | HUDReference.PointMasks.HUDTop);
            referenceDetails = new HUDReference(20, 110, HUDReference.PointMasks.HUDLeft | HUDReference.PointMasks.HUDTop);
            referenceArrowLeft = new HUDReference(-20, 75, HUDReference.PointMasks.HUDLeft | HUDReference.PointMasks.HUDCentreY);
            referenceArrowRight = new HUDReference(20, 75, HUDReference.PointMasks.HUDRight | HUDReference.PointMasks.HUDCentreY);
            referenceLocked = new HUDReference(0, -180, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDBottom);
            referenceUnlock = new HUDReference(0, -100, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDBottom);

            levelStatic = new LevelStatic();
            // Slots 0-3 hold the bodies, 4-7 the main blades and 8-11 the rear blades in the same
            // helicopter order, and 12-29 the room; SetBladeMatrices relies on the i, i+4, i+8
            // layout, so this order has to stay as it is.
            levelStatic.RoomObjects = new LevelStatic.RoomObject[30];

            // The first rotation component of each body falls by angleOffsetChange per helicopter:
            // about 0.698, 0.349, 0 and -0.349 for bodies 0 to 3.
            float angleOffset = 0.6981317f;
            float angleOffsetChange = -0.34906584f;

            Vector3 col1, col2;
            // GetColours is called with the same index as the body, so each body is tinted with
            // its own helicopter's two colours.
            Helicopter.GetColours(0, out col1, out col2);
            levelStatic.RoomObjects[0] = new LevelStatic.RoomObject(new Vector3(1.134258f, 0.627f, 1.706476f), new Vector3(angleOffset, 0, 0), ResourceMeshes.Assets.Heli1Body, Level.FlagMasks.Colours);
            levelStatic.RoomObjects[0].SetColours(col1, col2, Vector3.Zero, Vector3.Zero);
            angleOffset += angleOffsetChange;

            Helicopter.GetColours(1, out col1, out col2);
            levelStatic.RoomObjects[1] = new LevelStatic.RoomObject(new Vector3(0.555696f, 0.62f, 1.97188f), new Vector3(angleOffset, 0, 0), ResourceMeshes.Assets.Heli2Body, Level.FlagMasks.Colours);
            levelStatic.RoomObjects[1].SetColours(col1, col2, Vector3.Zero, Vector3.Zero);
            angleOffset += angleOffsetChange;

            Helicopter.GetColours(2, out col1, out col2);
            levelStatic.RoomObjects[2] = new LevelStatic.RoomObject(new Vector3(-0.546761495247564f, 0.843f, 1.7289569457423828f), new Vector3(angleOffset, 0, 0), ResourceMeshes.Assets.Heli3Body, Level.FlagMasks.Colours);
            levelStatic.RoomObjects[2].SetColours(col1, col2, Vector3.Zero, Vector3.Zero);
            angleOffset += angleOffsetChange;

            Helicopter.GetColours(3, out col1, out col2);
            levelStatic.RoomObjects[3] = new LevelStatic.RoomObject(new Vector3(-0.923146f, 1.051f, 0.344153f), new Vector3(angleOffset, 0, 0), ResourceMeshes.Assets.Heli4Body, Level.FlagMasks.Colours);
            levelStatic.RoomObjects[3].SetColours(col1, col2, Vector3.Zero, Vector3.Zero);

            // Blade objects start at the origin with no rotation; SetBladeMatrices places them
            // from the body matrices, so they only sit on their helicopters after Reset or Update
            // has run.
            levelStatic.RoomObjects[4] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Heli1Blades);
            levelStatic.RoomObjects[5] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Heli2Blades);
            levelStatic.RoomObjects[6] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Heli3Blades);
            levelStatic.RoomObjects[7] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Heli4Blades);
            levelStatic.RoomObjects[8] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Heli1BladesRear);
            levelStatic.RoomObjects[9] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Heli2BladesRear);
            levelStatic.RoomObjects[10] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Heli3BladesRear);
            levelStatic.RoomObjects[11] = new LevelStatic.RoomObject(Vector3.Zero, Vector3.Zero, ResourceMeshes.Assets.Heli4BladesRear);

            // Room furniture is static. Slot 20 carries the Sky flag, and slots 28 and 29 share
            // one picture mesh, differing only in position and colour.
            levelStatic.RoomObjects[12] = new LevelStatic.RoomObject(new Vector3(1.213141f, -0.0249999985471368f, 1.92579996585846f), new Vector3(0, 0, 0), ResourceMeshes.Assets.Room3Bed);
            levelStatic.RoomObjects[13] = new LevelStatic.RoomObject(new Vector3(-0.976366639137268f, -0.0149999996274710f, 0.28278499841690f), new Vector3(1.570796f, -0f, 0), ResourceMeshes.Assets.Room3Drawers1);
            levelStatic.RoomObjects[14] = new LevelStatic.RoomObject(new Vector3(-0.672074973583222f, 0.00499999988824129f, 1.79720008373260f), new Vector3(-1.570796f, -0f, 0), ResourceMeshes.Assets.Room3SideTable);
            levelStatic.RoomObjects[15] = new LevelStatic.RoomObject(new Vector3(1.25f, 0, 1.5f), new Vector3(1.570796f, -0f, 0), ResourceMeshes.Assets.Room3Room);
            levelStatic.RoomObjects[16] = new LevelStatic.RoomObject(new Vector3(1.25f, 0, 1.5f), new Vector3(1.570796f, -0f, 0), ResourceMeshes.Assets.Room3SkirtFront);
            levelStatic.RoomObjects[17] = new LevelStatic.RoomObject(new Vector3(1.25f, 0, 1.5f), new Vector3(1.570796f, -0f, 0), ResourceMeshes.Assets.Room3Skirt);
            levelStatic.RoomObjects[18] = new LevelStatic.RoomObject(new Vector3(1.25f, 0, 1.5f), new Vector3(1.570796f, -0f, 0), ResourceMeshes.Assets.Room3Floor);
            levelStatic.RoomObjects[19] = new LevelStatic.RoomObject(new Vector3(1.25f, 0, 1.5f), new Vector3(1.570796f, -0f, 0), ResourceMeshes.Assets.Room3Window);
            levelStatic.RoomObjects[20] = new LevelStatic.RoomObject(new Vector3(1.25f, 0, 1.5f), new Vector3(1.570796f, -0f, 0), ResourceMeshes.Assets.Room3Sky, Level.FlagMasks.Sky);
            levelStatic.RoomObjects[21] = new LevelStatic.RoomObject(new Vector3(1.59000098705292f, 0f, 3.4200012683868f), new Vector3(-0f, -0f, 0), ResourceMeshes.Assets.Room3Curtain2);
            levelStatic.RoomObjects[22] = new LevelStatic.RoomObject(new Vector3(-1.48999979257584f, -0, 3.41999995708466f), Vector3.Zero, ResourceMeshes.Assets.Room3Curtain1);
            levelStatic.RoomObjects[23] = new LevelStatic.RoomObject(new Vector3(-0.749999582767486f, 0f, 3.42000126838684f), Vector3.Zero, ResourceMeshes.Assets.Room3Curtain2);
            levelStatic.RoomObjects[24] = new LevelStatic.RoomObject(new Vector3(2.460001f, 0f, 3.42000126838684f), Vector3.Zero, ResourceMeshes.Assets.Room3Curtain2);
            levelStatic.RoomObjects[25] = new LevelStatic.RoomObject(new Vector3(0.429999738931656f, 1.06999981403351f, 3.48999977111816f), new Vector3(-3.141593f, -0f, 0), ResourceMeshes.Assets.Room3Picture1);
            levelStatic.RoomObjects[26] = new LevelStatic.RoomObject(new Vector3(-2.17999982833862f, -0, 2.28999996185303f), new Vector3(1.570796f, -0f, 0), ResourceMeshes.Assets.RoomDoor1);
            levelStatic.RoomObjects[27] = new LevelStatic.RoomObject(new Vector3(-2.17999982833862f, -0, 2.28999996185303f), new Vector3(1.570796f, -0f, 0), ResourceMeshes.Assets.RoomDoor1Surround);

            levelStatic.RoomObjects[28] = new LevelStatic.RoomObject(new Vector3(-2.2f, 1.31f, 0.22f), new Vector3(1.570796f, 0.069813f, 0), ResourceMeshes.Assets.RoomPicture1, Level.FlagMasks.Colours);
            levelStatic.RoomObjects[28].SetColours(new Vector3(0.8352941f, 0.6862745f, 0.68235296f), Vector3.Zero, Vector3.Zero, Vector3.Zero);
            levelStatic.RoomObjects[29] = new LevelStatic.RoomObject(new Vector3(-2.2f, 1.31f, 1.08f), new Vector3(1.570796f, 0.069813f, 0), ResourceMeshes.Assets.RoomPicture1, Level.FlagMasks.Colours);
            levelStatic.RoomObjects[29].SetColours(new Vector3(0.8666667f, 0.7176471f, 0.4627451f), Vector3.Zero, Vector3.Zero, Vector3.Zero);


            // The look-at point for each helicopter is the body's translation row (M41-M43) plus
            // 0.1 along the body's local Z, and the camera sits a further (0.3, 0.1, -0.4) in the
            // body's local axes. TransformNormal leaves out translation, so the body's position is
            // not added twice.
            lookAtPoints = new Vector3[4];
            posPoints = new Vector3[4];
            for (int i = 0; i < 4; i++)
            {
                Matrix matrixHeli = levelStatic.RoomObjects[i].Matrix;

                lookAtPoints[i] = new Vector3(matrixHeli.M41, matrixHeli.M42, matrixHeli.M43);
                lookAtPoints[i] += Vector3.TransformNormal(new Vector3(0f, 0f, 0.1f), matrixHeli);

                posPoints[i] = lookAtPoints[i] + Vector3.TransformNormal(new Vector3(0.3f, 0.1f, -0.4f), matrixHeli);
            }
        }

        /// <summary>
        /// Brings the page in line with the current unlock state and choice. The camera points and
        /// their targets are set equal before SetCamera, so the blend has nothing to move and the
        /// view starts on the chosen helicopter.
        /// </summary>
        public void Reset()
        {
            for (int i = 0; i < Options.Length; i++)
            {
                // GreyHighlight is cleared on every option, so a helicopter that has become
                // unlocked since the last Reset loses its grey state.
                Options[i].FlagMask &= ~Option.FlagMasks.GreyHighlight;
                // Lock state is read fresh from Details.IsLocked on each Reset.
                if (Program.Game.Helicopters[i].Details.IsLocked())
                {
                    Options[i].FlagMask |= Option.FlagMasks.GreyHighlight;
                }
            }

            ResetDisplayStats();
            SetBladeMatrices();

            lookAtPoint = newLookAtPoint = lookAtPoints[ActiveOption];
            posPoint = newPosPoint = posPoints[ActiveOption];

            SetCamera();
            Program.Game.GarbageCollect();
        }
        /// <summary>
        /// Snaps all three bars to the active helicopter's stats times thirty, so a speed of 4
        /// gives a 120-pixel bar, and puts each step back to 1. Setting lastActiveOption to -1
        /// makes the next Update treat the choice as new and snap once more rather than animate.
        /// </summary>
        private void ResetDisplayStats()
        {
            Helicopter.HelicopterDetails details = Program.Game.Helicopters[ActiveOption].Details;
            displaySpeed.Reset(details.Speed * 30);
            displayControl.Reset(details.Control * 30);
            displayDifficulty.Reset(details.Difficulty * 30);

            lastActiveOption = -1;
        }
        /// <summary>
        /// Poses the blades of all four helicopters from their bodies. In XNA's row-vector order,
        /// m1 * body turns the main blade about its own Y axis before the body transform. The rear
        /// blade is turned about Z, moved by BladeRearOffset, then carried by the body. A body
        /// whose flags include Transparent gets blades held at fixed angles, -π/6 and -π/18,
        /// instead of the shared spin angle.
        /// </summary>
        private void SetBladeMatrices()
        {
            Matrix m1, m2, m3, m4;
            Matrix.CreateRotationY(-angle, out m1);
            Matrix.CreateRotationY(-(float)(Math.PI / 6f), out m2);
            Matrix.CreateRotationZ(-angle, out m3);
            Matrix.CreateRotationZ(-(float)(Math.PI / 18f), out m4);

            for (int i = 0; i < 4; i++)
            {
                if ((levelStatic.RoomObjects[i].FlagMask & Level.FlagMasks.Transparent) == 0)
                {
                    levelStatic.RoomObjects[i + 4].Matrix = m1 * levelStatic.RoomObjects[i].Matrix;
                }
                else
                {
                    levelStatic.RoomObjects[i + 4].Matrix = m2 * levelStatic.RoomObjects[i].Matrix;
                }

                Vector3 pt = Program.Game.Helicopters[i].Details.BladeRearOffset;
                Matrix translate;
                Matrix.CreateTranslation(pt.X, pt.Y, pt.Z, out translate);
                if ((levelStatic.RoomObjects[i].FlagMask & Level.FlagMasks.Transparent) == 0)
                {
                    levelStatic.RoomObjects[i + 8].Matrix = m3 * translate * levelStatic.RoomObjects[i].Matrix;
                }
                else
                {
                    levelStatic.RoomObjects[i + 8].Matrix = m4 * translate * levelStatic.RoomObjects[i].Matrix;
                }
            }
        }
        /// <summary>
        /// Aims at the active option's viewpoint and blends the stored points toward it with factor
        /// 0.1 on each call. Because Update calls this once per update, switching helicopters moves
        /// the camera over several frames rather than cutting.
        /// </summary>
        private void SetCamera()
        {
            Camera camera = Program.Game.CameraFrontend;

            newLookAtPoint = lookAtPoints[ActiveOption];
            newPosPoint = posPoints[ActiveOption];

            lookAtPoint = Helper.Interp(lookAtPoint, newLookAtPoint, 0.1f);
            posPoint = Helper.Interp(posPoint, newPosPoint, 0.1f);

            camera.Position = new Vector3(posPoint.X, posPoint.Y, posPoint.Z);
            camera.LookAt = new Vector3(lookAtPoint.X, lookAtPoint.Y, lookAtPoint.Z);
            camera.Update(false);
        }

        /// <summary>
        /// Order matters here: base.Update may change ActiveOption, and the checks after it compare
        /// the new value with lastActiveOption.
        /// </summary>
        public override OptionList.SoundMasks Update(int playerIndexSet)
        {
            referenceName.Update();
            referenceDetails.Update();
            referenceArrowLeft.Update();
            referenceArrowRight.Update();
            referenceLocked.Update();
            referenceUnlock.Update();

            OptionList.SoundMasks returnMask = base.Update(playerIndexSet);

            // On a change from a known option, each bar keeps its current Value and only gets a
            // new step sized from the stat gap, so it slides from where it stands. From -1 it
            // snaps instead.
            if (ActiveOption != lastActiveOption)
            {
                if (lastActiveOption < 0)
                {
                    ResetDisplayStats();
                }
                else
                {
                    Helicopter.HelicopterDetails detailsLast = Program.Game.Helicopters[lastActiveOption].Details;
                    Helicopter.HelicopterDetails detailsChoice = Program.Game.Helicopters[ActiveOption].Details;

                    displaySpeed.SetInc(detailsLast.Speed, detailsChoice.Speed);
                    displayControl.SetInc(detailsLast.Control, detailsChoice.Control);
                    displayDifficulty.SetInc(detailsLast.Difficulty, detailsChoice.Difficulty);
                }
                lastActiveOption = ActiveOption;
            }
            // For a greyed option the bars are snapped on every frame and lastActiveOption goes
            // back to -1, so moving on from a locked helicopter to an unlocked one snaps the bars
            // instead of animating them.
            if ((Options[ActiveOption].FlagMask & (Option.FlagMasks.Grey | Option.FlagMasks.GreyHighlight)) != 0) // Don't show stats for locked helicopter
            {
                ResetDisplayStats();
            }
            Helicopter heli = Program.Game.Helicopters[ActiveOption];
            // Targets use the same times-thirty scale as ResetDisplayStats, while SetInc takes the
            // raw stats.
            displaySpeed.MoveTowards(heli.Details.Speed * 30);
            displayControl.MoveTowards(heli.Details.Control * 30);
            displayDifficulty.MoveTowards(heli.Details.Difficulty * 30);


            SetBladeMatrices();
            SetCamera();

            // The blade angle grows by π/2 times Game.updateTimeScale each update and is kept
            // bounded by Helper.ModPI.
            angle += ((float)Math.PI / 2) * Game.updateTimeScale;
            angle = Helper.ModPI(angle);

            return returnMask;
        }
        public override void Draw(HUDReference referenceMenu, HUDReference referenceMenuSettings)
        {
            Helicopter heli = Program.Game.Helicopters[ActiveOption];

            Font font = Program.Game.Fonts.FontMainSmall;
            Font fontOutline = Program.Game.Fonts.FontMainSmallOutline;

            // locked is true when neither grey flag is set. That is the case where the stat box is
            // drawn; the locked banner and unlock text appear when it is false.
            bool locked = (Options[ActiveOption].FlagMask & (Option.FlagMasks.Grey | Option.FlagMasks.GreyHighlight)) == 0;
            // Stat rows are height + 6 = 36 apart, at y -4, 32 and 68 from referenceDetails.
            int offsetY = -4;
            int height = 30;

            DrawVerticalOptions(referenceMenu, referenceMenuSettings);

            // The name anchor is on the right edge, so the image is drawn at minus its width to
            // end at the anchor. A missing texture skips the name.
            Texture2D tName = Program.Game.ResourceTextures.GetTexture(heli.NameAsset());
            if (tName != null)
            {
                Program.Game.SpriteBatch.Draw(tName, referenceName.Vector2(-tName.Width, 0), Color.White);
            }
            if (locked)
            {
                // The surround starts 28 pixels up and left of the details anchor, to frame the
                // three rows.
                Program.Game.Menu.DrawSurround(referenceDetails.Offset.X - 28, referenceDetails.Offset.Y - 28, 400, 127, ResourceTextures.Assets.Gradient5, Menu.SurroundMasks.OutlineBox);

                // Each label is drawn twice at the same point, outline font first and plain font
                // over it; the unlock lines use the same pairing.
                fontOutline.DrawString(Program.Game.SpriteBatch, "Speed", new Point(0, offsetY), referenceDetails);
                font.DrawString(Program.Game.SpriteBatch, "Speed", new Point(0, offsetY), referenceDetails);
                // Bars start 215 pixels right of the labels and 4 lower. The float Value is
                // truncated to whole pixels.
                DrawStats(referenceDetails.Point(215, offsetY + 4), (int)displaySpeed.Value, ResourceTextures.Assets.StatsRed);
                offsetY += height + 6;

                fontOutline.DrawString(Program.Game.SpriteBatch, "Control", new Point(0, offsetY), referenceDetails);
                font.DrawString(Program.Game.SpriteBatch, "Control", new Point(0, offsetY), referenceDetails);
                DrawStats(referenceDetails.Point(215, offsetY + 4), (int)displayControl.Value, ResourceTextures.Assets.StatsGreen);
                offsetY += height + 6;

                fontOutline.DrawString(Program.Game.SpriteBatch, "Difficulty", new Point(0, offsetY), referenceDetails);
                font.DrawString(Program.Game.SpriteBatch, "Difficulty", new Point(0, offsetY), referenceDetails);
                DrawStats(referenceDetails.Point(215, offsetY + 4), (int)displayDifficulty.Value, ResourceTextures.Assets.StatsBlue);
            }

            // An arrow is drawn only when ValidPrev or ValidNext returns a non-negative index for
            // the active option. The slide offset moves the left arrow by +slideOffset and the
            // right one by -slideOffset, so the two shift in opposite directions.
            float slideOffset = Program.Game.Slide.Offset;

            // Arrow
            if (ValidPrev(ActiveOption, false) >= 0)
            {
                Program.Game.DrawSprite(ResourceTextures.Assets.ArrowLeft, referenceArrowLeft.Vector2(slideOffset, 49), Color.White);
            }
            if (ValidNext(ActiveOption, false) >= 0)
            {
                Program.Game.DrawSprite(ResourceTextures.Assets.ArrowRight, referenceArrowRight.Vector2(-96 - slideOffset, 49), Color.White);
            }
            if (!locked)
            {
                Program.Game.DrawSprite(ResourceTextures.Assets.NamesLocked, referenceLocked.Vector2(-99, 5), Color.White);
            }
            if (!locked)
            {
                string unlockA, unlockB;
                Bitlist.GetStrings(heli.Details.BitlistLocked, out unlockA, out unlockB);
                // GetStrings gives up to two lines. With two, the first starts at -15, so the pair
                // sits 30 apart at -15 and 15 around the anchor. A lone first line goes at 0.
                offsetY = (unlockB != null) ? -15 : 0;
                if (unlockA != null)
                {
                    fontOutline.DrawString(Program.Game.SpriteBatch, unlockA, new Point(0, offsetY), Font.JustifyMasks.CentreX, referenceUnlock);
                    font.DrawString(Program.Game.SpriteBatch, unlockA, new Point(0, offsetY), Font.JustifyMasks.CentreX, referenceUnlock);
                    offsetY += height;
                }
                if (unlockB != null)
                {
                    fontOutline.DrawString(Program.Game.SpriteBatch, unlockB, new Point(0, offsetY), Font.JustifyMasks.CentreX, referenceUnlock);
                    font.DrawString(Program.Game.SpriteBatch, unlockB, new Point(0, offsetY), Font.JustifyMasks.CentreX, referenceUnlock);
                }
            }
        }
        /// <summary>
        /// width is the bar length in pixels. The background is drawn first, then the leftmost
        /// width pixels of the coloured texture are copied 6 pixels in from the background's
        /// corner. Width is capped at the texture width, and zero or negative width draws the
        /// background alone.
        /// </summary>
        public void DrawStats(Point offset, int width, ResourceTextures.Assets asset)
        {
            Texture2D t = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.StatsBackground);
            Program.Game.SpriteBatch.Draw(t, new Vector2(offset.X, offset.Y), Color.White);

            if (width > 0)
            {
                t = Program.Game.ResourceTextures.GetTexture(asset);
                if (t != null)
                {
                    if (width > t.Width) width = t.Width;
                    Program.Game.SpriteBatch.Draw(t, new Rectangle(offset.X + 6, offset.Y + 6, width, t.Height), new Rectangle(0, 0, width, t.Height), Color.White);
                }
            }
        }
        /// <summary>
        /// Value is a float, so a step that does not divide the gap evenly still ends exactly on
        /// the target through the clamps in MoveTowards.
        /// </summary>
        class DisplayStat
        {
            public float Value = 0;
            public float Inc = 1;
            public void Reset(int newValue)
            {
                Value = newValue;
                Inc = 1;
            }
            public void SetInc(int oldValue, int newValue)
            {
                // The step is the gap divided by 0.3, so nine MoveTowards calls cover the gap. For
                // example, going from 2 to 5 gives Inc = 10. Equal stats keep the step of Reset, 1,
                // so a bar still moving from an earlier choice goes on to its target.
                Inc = Math.Max(1, Math.Abs(oldValue - newValue) / 0.3f);
            }
            /// <summary>
            /// Moves Value one step of Inc toward endValue and clamps at it, so it never
            /// overshoots. For example, Value 60, target 150 and Inc 10 reach 150 on the ninth call
            /// and then stay, as the equality check returns early.
            /// </summary>
            public void MoveTowards(float endValue)
            {
                if (endValue == Value)
                {
                    return;
                }
                else if (endValue < Value)
                {
                    Value -= Inc;
                    if (Value < endValue) Value = endValue;
                }
                else if (endValue > Value)
                {
                    Value += Inc;
                    if (Value > endValue) Value = endValue;
                }
            }
        }
    }
}
