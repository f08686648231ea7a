/*
 * Menu page listing the current room's challenges, with a details panel for the highlighted one
 * and a spinning 3D award overlay. Reset rebuilds the options from the challenges of the room at
 * GameDetails.RoomIndex, and marks locked challenges. Draw and DrawOverlay index that same list
 * with ActiveOption, so the options must match it. Update turns the overlay angle and hands input
 * to the base MenuPage. Draw shows either the challenge's tasks, best time, high score and
 * next-award text, or its unlock requirements; DrawOverlay renders the trophy or bonus model
 * through this page's own fixed camera.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    public class MenuPageSelectChallenge : MenuPage
    {
        //
        // Constructors
        // ////////////

        public MenuPageSelectChallenge()
        {
            Name = "Select Challenge";
            // Reset replaces these seven entries wholesale; Items names only the first five, so
            // slots 5 and 6 use literals.
            this.Options = new Option[7];

            this.Options[(int)Items.Challenge1] = new Option("Challenge 1-1");
            this.Options[(int)Items.Challenge2] = new Option("Challenge 1-2");
            this.Options[(int)Items.Challenge3] = new Option("Challenge 1-3");
            this.Options[(int)Items.Challenge4] = new Option("Challenge 1-4");
            this.Options[(int)Items.Challenge5] = new Option("Challenge 1-5");
            this.Options[5] = new Option("Challenge 1-6");
            this.Options[6] = new Option("Bonus");

            this.IconMask = MenuStatusbar.IconMasks.BackRoom | MenuStatusbar.IconMasks.BuyGame | MenuStatusbar.IconMasks.Select;

            // The list is offset (-300, -110) from the screen centre, the details panel (-225,
            // 130) from the top-right.
            this.referenceChallengeMenu = new HUDReference(-300, -110, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDCentreY);
            this.referenceDetails = new HUDReference(-225, 130, HUDReference.PointMasks.HUDRight | HUDReference.PointMasks.HUDTop);

            // Fixed camera used only by DrawOverlay for the award model.
            this.camera = new Camera();
            this.camera.Position = new Vector3(-0.85f, 0.5625f, 2.4f);
            this.camera.LookAt = new Vector3(-0.85f, 0.00f, 0.00f);
            this.camera.Update(false);
        }

        //
        // Methods
        // ///////

        public bool Reset()
        {
            Challenge[] challengeList = Program.Game.Rooms[Program.Game.GameDetails.RoomIndex].Challenges;

            int row, count;
            count = challengeList.Length;

            // One option per challenge keeps ActiveOption a valid index into challengeList in Draw
            // and DrawOverlay.
            this.Options = new Option[count];
            for (row = 0; row < count; row++) this.Options[row] = new Option(challengeList[row].Name);
            for (row = 0; row < count; row++)
            {
                // GreyHighlight marks a locked challenge; Draw and DrawOverlay treat either Grey
                // or GreyHighlight as locked.
                if (challengeList[row].IsLocked()) this.Options[row].FlagMask |= Option.FlagMasks.GreyHighlight;
            }


            Program.Game.Menu.MenuPageSelectRoom.SetCamera(true);
            Program.Game.GarbageCollect();

            // Reports and records a change of room. Example: chosenRoom -1 and active 2 gives true
            // and stores 2; a second call with 2 gives false.
            int active = Program.Game.Menu.MenuPageSelectRoom.ActiveOption;
            if (active != this.chosenRoom)
            {
                this.chosenRoom = active;
                return true;
            }
            return false;
        }

        public override OptionList.SoundMasks Update(int playerIndexSet)
        {
            this.referenceChallengeMenu.Update();
            this.referenceDetails.Update();

            Program.Game.Menu.MenuPageSelectRoom.SetCamera(true);
            this.camera.Update(false);

            // Grows by Pi/3 per unit of Game.updateTimeScale, a half turn every 3 units, and is
            // pulled back below Pi before ModPI.
            this.angle += (MathHelper.Pi / 3.0f) * Game.updateTimeScale;
            if (this.angle >= MathHelper.Pi) this.angle -= MathHelper.Pi;
            this.angle = Helper.ModPI(this.angle);

            // Option navigation and the returned sound flags come from MenuPage.
            return base.Update(playerIndexSet);
        }

        /// <summary>
        /// Centres the texture on (x, y) from the details anchor by subtracting half its size; e.g.
        /// a 48x48 icon at (60, 20) gets its top-left at (36, -4).
        /// </summary>
        private void DrawPickup(ResourceTextures.Assets asset, int x, int y)
        {
            Texture2D texture = Program.Game.ResourceTextures.GetTexture(asset);
            int halfWidth = texture.Width / 2;
            int halfHeight = texture.Height / 2;
            if (texture != null)
            {
                Program.Game.SpriteBatch.Draw(texture, this.referenceDetails.Vector2(-halfWidth + x, -halfHeight + y), Color.White);
            }
        }

        public override void Draw(HUDReference referenceMenu, HUDReference referenceMenuSettings)
        {
            Font fontMain = Program.Game.Fonts.FontMainSmall;
            Font fontMainOutline = Program.Game.Fonts.FontMainSmallOutline;
            // The same flag test Reset sets decides which details branch is drawn below.
            bool bitlistUnlocked = (this.Options[this.ActiveOption].FlagMask & (Option.FlagMasks.Grey | Option.FlagMasks.GreyHighlight)) == 0;

            int row, ypos, top;
            int lineSpacing = 30;

            Challenge[] challengeList = Program.Game.Rooms[Program.Game.GameDetails.RoomIndex].Challenges;
            Challenge challenge = challengeList[this.ActiveOption];


            // List frame 440 by 260, left edge at anchor x - 214, top at anchor y - 42.
            Program.Game.Menu.DrawSurround(
                this.referenceChallengeMenu.Offset.X + -14 + 20 - 220,
                this.referenceChallengeMenu.Offset.Y + -42,
                440,
                260,
                ResourceTextures.Assets.Gradient6,
                Menu.SurroundMasks.OutlineBox);


            this.DrawVerticalOptions(this.referenceChallengeMenu, referenceMenuSettings);


            // Small award icons follow the option rows, from y = -6 stepping 36, and are skipped
            // for locked rows while the step still advances.
            ypos = -6;
            for (row = 0; row < this.Options.Length; row++)
            {
                if ((this.Options[row].FlagMask & (Option.FlagMasks.Grey | Option.FlagMasks.GreyHighlight)) == 0)
                {
                    Program.Game.DrawAwardSmall(this.referenceChallengeMenu.Point(164, ypos), challengeList[row].Award());
                }
                ypos += 36;
            }


            if (bitlistUnlocked)
            {
                Challenge.Awards award = challenge.Award();
                ResourceMeshes.Assets assetBonus = challenge.BonusSelectAsset();
                string award2 = challenge.NextAward();

                int height;
                height = 208;
                // Height is 208, plus 110 when there is an award or bonus model, plus 32 for
                // next-award text; e.g. an award with next-award text gives 350.
                if (award != Challenge.Awards.None || assetBonus != ResourceMeshes.Assets.None) height += 110;
                if (award2 != null) height += 32;

                Program.Game.Menu.DrawSurround(
                    referenceDetails.Offset.X + -14 - 220,
                    referenceDetails.Offset.Y + -42,
                    440,
                    height,
                    ResourceTextures.Assets.Gradient7,
                    Menu.SurroundMasks.None);


                int textLeft;
                textLeft = 200;
                ypos = 20;

                Challenge.TaskMasks taskMask = challenge.TaskMask;
                int taskCount = 0;
                if ((taskMask & Challenge.TaskMasks.Stars) != 0) taskCount++;
                if ((taskMask & Challenge.TaskMasks.Hoops) != 0) taskCount++;
                if ((taskMask & Challenge.TaskMasks.Targets) != 0) taskCount++;
                if ((taskMask & Challenge.TaskMasks.TouchPads) != 0) taskCount++;
                if ((taskMask & Challenge.TaskMasks.HoverPads) != 0) taskCount++;
                int taskSpace = 60;

                // Centres the icons: the start is -(count - 1) * taskSpace / 2, so three tasks sit
                // at -60, 0 and 60. With no tasks left stays 0 and nothing is drawn.
                int left = 0;
                switch (taskCount)
                {
                    case 1: left = 0; break;
                    case 2: left = -taskSpace / 2; break;
                    case 3: left = -taskSpace; break;
                    case 4: left = -taskSpace - taskSpace / 2; break;
                    case 5: left = -taskSpace * 2; break;
                }

                if ((taskMask & Challenge.TaskMasks.Stars) != 0) { DrawPickup(ResourceTextures.Assets.HUDStar, left, ypos); left += taskSpace; }
                if ((taskMask & Challenge.TaskMasks.Hoops) != 0) { DrawPickup(ResourceTextures.Assets.HUDHoop, left, ypos); left += taskSpace; }
                if ((taskMask & Challenge.TaskMasks.Targets) != 0) { DrawPickup(ResourceTextures.Assets.HUDTarget, left, ypos); left += taskSpace; }
                if ((taskMask & Challenge.TaskMasks.TouchPads) != 0) { DrawPickup(ResourceTextures.Assets.HUDTouchPad, left, ypos); left += taskSpace; }
                if ((taskMask & Challenge.TaskMasks.HoverPads) != 0) { DrawPickup(ResourceTextures.Assets.HUDHoverPad, left, ypos); left += taskSpace; }
                ypos += 52;


                top = ypos;
                fontMainOutline.DrawString(Program.Game.SpriteBatch, "Best Time", new Point(-textLeft + 10, top), this.referenceDetails);
                fontMain.DrawString(Program.Game.SpriteBatch, "Best Time", new Point(-textLeft + 10, top), this.referenceDetails);
                // Times at or above 9998999 show as a dash instead of a clock value.
                if (challenge.BestTime.Time < 9998999.0f)
                {
                    int hour, min, sec;

                    DisplayTime.ToParts(challenge.BestTime.Time, out hour, out min, out sec);
                    fontMainOutline.DrawTime(Program.Game.SpriteBatch, hour, min, sec, new Point(textLeft - 10, top), Font.JustifyMasks.Right, this.referenceDetails);
                    fontMain.DrawTime(Program.Game.SpriteBatch, hour, min, sec, new Point(textLeft - 10, top), Font.JustifyMasks.Right, this.referenceDetails);
                }
                else
                {
                    fontMainOutline.DrawString(Program.Game.SpriteBatch, "-", new Point(textLeft - 10, top), Font.JustifyMasks.Right, this.referenceDetails);
                    fontMain.DrawString(Program.Game.SpriteBatch, "-", new Point(textLeft - 10, top), Font.JustifyMasks.Right, this.referenceDetails);
                }


                top += 40;
                fontMainOutline.DrawString(Program.Game.SpriteBatch, "High Score", new Point(-textLeft + 10, top), this.referenceDetails);
                fontMain.DrawString(Program.Game.SpriteBatch, "High Score", new Point(-textLeft + 10, top), this.referenceDetails);
                // A score of zero or less shows as a dash.
                if (challenge.Score > 0)
                {
                    fontMainOutline.DrawValue(Program.Game.SpriteBatch, challenge.Score, new Point(textLeft - 10, top), Font.JustifyMasks.Right, this.referenceDetails);
                    fontMain.DrawValue(Program.Game.SpriteBatch, challenge.Score, new Point(textLeft - 10, top), Font.JustifyMasks.Right, this.referenceDetails);
                }
                else
                {
                    fontMainOutline.DrawString(Program.Game.SpriteBatch, "-", new Point(textLeft - 10, top), Font.JustifyMasks.Right, this.referenceDetails);
                    fontMain.DrawString(Program.Game.SpriteBatch, "-", new Point(textLeft - 10, top), Font.JustifyMasks.Right, this.referenceDetails);
                }


                top += lineSpacing;
                // With an award, the next-award text drops 140 instead of 30 below the previous
                // row.
                top += (award == Challenge.Awards.None) ? lineSpacing : 140;
                if (award2 != null)
                {
                    fontMainOutline.DrawString(Program.Game.SpriteBatch, award2, new Point(0, top), Font.JustifyMasks.CentreX, this.referenceDetails);
                    fontMain.DrawString(Program.Game.SpriteBatch, award2, new Point(0, top), Font.JustifyMasks.CentreX, this.referenceDetails);
                }
            }
            else
            {
                // Locked branch: a locked-names sprite plus up to two requirement lines from
                // Bitlist.GetStrings.
                Program.Game.DrawSprite(ResourceTextures.Assets.NamesLocked, this.referenceDetails.Vector2(-99.0f, 70.0f), Color.White);


                string stringLocked1, stringLocked2;
                if (Bitlist.GetStrings(challenge.BitlistLocked, out stringLocked1, out stringLocked2))
                {
                    // With a second line, the first starts 12 higher at 188, so the pair spaced 30
                    // apart sits about y = 200.
                    top = (stringLocked2 != null) ? 200 - 12 : 200;
                    if (stringLocked1 != null)
                    {
                        fontMainOutline.DrawString(Program.Game.SpriteBatch, stringLocked1, new Point(0, top), Font.JustifyMasks.CentreX, this.referenceDetails);
                        fontMain.DrawString(Program.Game.SpriteBatch, stringLocked1, new Point(0, top), Font.JustifyMasks.CentreX, this.referenceDetails);
                        top += lineSpacing;
                    }
                    if (stringLocked2 != null)
                    {
                        fontMainOutline.DrawString(Program.Game.SpriteBatch, stringLocked2, new Point(0, top), Font.JustifyMasks.CentreX, this.referenceDetails);
                        fontMain.DrawString(Program.Game.SpriteBatch, stringLocked2, new Point(0, top), Font.JustifyMasks.CentreX, this.referenceDetails);
                    }
                }
            }
        }


        public void DrawOverlay()
        {
            bool bitlistUnlocked = (this.Options[this.ActiveOption].FlagMask & (Option.FlagMasks.Grey | Option.FlagMasks.GreyHighlight)) == 0;

            // Locked challenges get no model.
            if (!bitlistUnlocked) return;

            Challenge[] challengeList = Program.Game.Rooms[Program.Game.GameDetails.RoomIndex].Challenges;
            Challenge challenge = challengeList[this.ActiveOption];

            ResourceMeshes.Assets codeTrophy = ResourceMeshes.Assets.None;

            Challenge.Awards award = challenge.Award();
            // The cup is chosen only when there is an award; otherwise None goes along with any
            // bonus model.
            if (award != Challenge.Awards.None) codeTrophy = ResourceMeshes.Assets.SelectCup;

            ResourceMeshes.Assets assetBonus = challenge.BonusSelectAsset();


            // Spins about Y by angle minus Pi/10, tilted -Pi/18 about X and Pi/120 about Z. M42 is
            // the matrix's Y translation, lowered by 0.32, and by a further 0.15 when there is
            // next-award text but no award.
            Matrix matrixDisplay = Matrix.CreateRotationY(this.angle - MathHelper.Pi / 10.0f) * Matrix.CreateRotationX(-MathHelper.Pi / 18.0f) * Matrix.CreateRotationZ(MathHelper.Pi / 120.0f);
            matrixDisplay.M42 -= 0.32f;
            string award2 = challenge.NextAward();
            if (award2 != null && award == Challenge.Awards.None) matrixDisplay.M42 -= 0.15f;

            Program.Game.DrawOverlayAwardBonus(this.camera, matrixDisplay, codeTrophy, award, assetBonus);


        }

        //
        // Accessors
        // /////////

        public int ChosenRoom
        {
            get { return this.chosenRoom; }
            set { this.chosenRoom = value; }
        }

        //
        // Fields
        // ////// 

        private HUDReference referenceChallengeMenu;
        private HUDReference referenceDetails;

        private Camera camera;
        private float angle;

        /// <summary>
        /// -1 matches no room index, so Reset's first call always reports a change.
        /// </summary>
        private int chosenRoom = -1;



        public enum Items
        {
            Challenge1,
            Challenge2,
            Challenge3,
            Challenge4,
            Challenge5
        }
    }
}
