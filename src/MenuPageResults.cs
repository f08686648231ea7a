/*
 * Shows the end-of-challenge results screen and reveals the title, time, landing, score and
 * message lines in stages as a timer passes fixed delays, with a one-time sound for each stage.
 * Reset must run before the page is shown: it reads the result packet, collects newly unlocked
 * items and award messages into two string cycles, and may start a save. Update advances the
 * timer, drives the cycles and polls the save, then restores the status bar icons when the save
 * finishes. Draw and DrawOverlay read the same timer, so each stage appears at the same moment in
 * the text and in the 3D award cup. CanContinue reports whether a save started by Reset has
 * completed.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;

namespace SelteRa
{
    public class         MenuPageResults : MenuPage
    {
        /// <summary>
        /// Stage thresholds use the same units as time, which grows by Game.updateTimeScale on each
        /// Update. They ascend, so the stages appear in this order. For example, the title shows
        /// after 0.25, and the message lines, new records and cup show after 3.25.
        /// </summary>
        private const      float                TimeDelayTitle        = 0.25f;
        private const      float                TimeDelayTime         = 1.00f;
        private const      float                TimeDelayLanding      = 1.75f;
        private const      float                TimeDelayScore        = 2.50f;
        private const      float                TimeDelayScoreUpdate  = 3.25f;
        /// <summary>
        /// Screen anchors: the first five hang from the top centre, and the last two sit 350 either
        /// side of centre at -145 from the bottom.
        /// </summary>
        private            HUDReference         referenceTitle;
        private            HUDReference         referenceResultsLeft;
        private            HUDReference         referenceResultsRight;
        private            HUDReference         referenceMessage;
        private            HUDReference         referenceAward;
        private            HUDReference         referenceBestTime;
        private            HUDReference         referenceHighScore;
        /// <summary>
        /// Two message lines, one for unlocked items and one for result and award messages. Each
        /// adds one to cycleLines when it is non-empty.
        /// </summary>
        private            StringCycle          stringCycleUnlock;
        private            StringCycle          stringCycle;
        /// <summary>
        /// Fixed camera used only by DrawOverlay to render the award cup.
        /// </summary>
        private            Camera               camera;
        private            float                angle;
        /// <summary>
        /// Number of non-empty message cycles, from 0 to 2. Draw uses it to choose where the
        /// messages start vertically.
        /// </summary>
        private            int                  cycleLines;
        private            float                time;
        private            bool                 requestSave;
        /// <summary>
        /// True when no save was requested, or once SaveGameComplete has reported the requested
        /// save done.
        /// </summary>
        private            bool                 saveComplete;
        /// <summary>
        /// Counts the dings already played. Draw compares it against stage numbers 0 to 3.
        /// </summary>
        private            int                  soundTrigger;

        /// <summary>
        /// Must be set before Reset to take effect, since Reset reads it to decide whether to save
        /// and whether to hide the icons.
        /// </summary>
        public             bool                 RequestSave
        {
            get {return requestSave;}
            set {requestSave = value;}
        }

        public             MenuPageResults()
        {
            Name         = "Results";
            IconMask     = MenuStatusbar.IconMasks.BackRetry | MenuStatusbar.IconMasks.BuyGame | MenuStatusbar.IconMasks.SelectChallenge;

            referenceTitle        = new HUDReference(   0,  105, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDTop);
            referenceResultsLeft  = new HUDReference(-230,  155, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDTop);
            referenceResultsRight = new HUDReference( 230,  155, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDTop);
            referenceMessage      = new HUDReference(   0,  285, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDTop);
            referenceAward        = new HUDReference(   0,  415, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDTop);

            referenceBestTime     = new HUDReference(-350, -145, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDBottom);
            referenceHighScore    = new HUDReference( 350, -145, HUDReference.PointMasks.HUDCentreX | HUDReference.PointMasks.HUDBottom);

            stringCycleUnlock = new StringCycle(4);
            stringCycle       = new StringCycle(4);

            camera = new Camera();
            // Placed in front of and slightly above the origin and aimed at it; the cup in
            // DrawOverlay is rendered relative to this view.
            camera.Position = new Vector3(0.0f, 0.5625f, 1.425f);
            camera.LookAt   = Vector3.Zero;
            camera.Update(false);
        }

        public             void                 Reset()
        {
            string s;
            Communicate.Results resultPacket;
            int b;

            resultPacket = Program.Game.Communicate.Result;

            // While a save is pending, the status bar shows no icons, so none of their actions are
            // offered. Update ORs the same three icons back in once the save reports done.
            IconMask  = requestSave ? 0 : (MenuStatusbar.IconMasks.BackRetry | MenuStatusbar.IconMasks.BuyGame | MenuStatusbar.IconMasks.SelectChallenge);


            time           = 0.0f;
            Program.Game.Bitlist.UnlockBits();
            cycleLines     = 0;
            // Collects unlock texts for bit values 1 through 26 that report a new bit. A bit whose
            // text is null adds nothing, so the unlock line appears only when at least one new bit
            // has text.
            stringCycleUnlock.Reset();
            stringCycleUnlock.Flash = true;
            for (b = 1; b < 27; b++)
            {
                if (Program.Game.Bitlist.GetNewBit((Bitlist.Bits)b) != 0)
                {
                    s = Bitlist.GetStringUnlock((Bitlist.Bits)b);
                    if (s != null)
                    {
                        stringCycleUnlock.Add(s);
                    }
                }
            }
            if (!stringCycleUnlock.Empty())
            {
                cycleLines ++;
            }
            stringCycleUnlock.Time = -1.0f;

            // Adds one entry per flag set in ResultMask, in the order award, best time, high
            // score, then the current challenge's next-award text when that is not null. For
            // example, a run with only a new best time and no next-award text yields just "New
            // Best Time".
            stringCycle.Reset();
            if ((resultPacket.ResultMask & Communicate.ResultMasks.NewAward       ) != 0)
            {
                 stringCycle.Add("Gained New Award");
            }
            if ((resultPacket.ResultMask & Communicate.ResultMasks.NewBestTime    ) != 0)
            {
                 stringCycle.Add("New Best Time");
            }
            if ((resultPacket.ResultMask & Communicate.ResultMasks.NewHighScore   ) != 0)
            {
                 stringCycle.Add("New High Score");
            }
            {
                Challenge challenge;

                // The room and challenge indices from GameDetails must both be in range for this
                // lookup.
                challenge = Program.Game.Rooms[Program.Game.GameDetails.RoomIndex].Challenges[Program.Game.GameDetails.ChallengeIndex];
                s = challenge.NextAward();
                if (s != null)
                { 
                    stringCycle.Add(s);
                }
            }
            if (!stringCycle.Empty())
            {
                cycleLines ++;
            }

            Program.Game.GarbageCollect();
            // With a save requested, saveComplete stays false until Update sees SaveGameComplete,
            // and CanContinue returns false until then. Without a save, the page can continue at
            // once.
            if (requestSave)
            {
                Program.Game.SaveLoad.SaveGame();
                saveComplete = false;
            }
            else
            {
                saveComplete = true;
            }
            // Cleared so that all four stage sounds play again each time the page is reset.
            soundTrigger = 0;
        }

        public             bool                 CanContinue()
        {
            return saveComplete;
        }

        public    override OptionList.SoundMasks Update(int playerIndexSet)
        {
            referenceTitle.Update();
            referenceResultsLeft.Update();
            referenceResultsRight.Update();
            referenceMessage.Update();
            referenceAward.Update();
            referenceBestTime.Update();
            referenceHighScore.Update();

            // Time stops growing once it reaches 100, well past the last stage at 3.25, so it
            // stays bounded while the page is open. A single step can take it slightly over 100.
            if (time < 100.0f)
            {
                time = time + Game.updateTimeScale;
            }

            // The message cycles advance only once the message stage is visible, so their cycling
            // starts when the lines first appear.
            if (time > TimeDelayScoreUpdate)
            {
                stringCycleUnlock.Update();
                stringCycle.Update();
            }
            // Checking saveComplete first means SaveGameComplete is polled only while a save is
            // pending, and the icons are restored exactly once.
            if (!saveComplete && Program.Game.SaveLoad.SaveGameComplete())
            {
                IconMask    = IconMask | MenuStatusbar.IconMasks.BackRetry | MenuStatusbar.IconMasks.BuyGame | MenuStatusbar.IconMasks.SelectChallenge;
                saveComplete = true;
            }

            camera.Update(false);
            // Turns the cup a sixth of a turn per unit of time, which is one full turn every 6
            // units.
            angle = Helper.ModPI(angle + (MathHelper.TwoPi / 6.0f) * Game.updateTimeScale);

            return base.Update(playerIndexSet);
        }

        public    override void                  Draw(HUDReference referenceMenu, HUDReference referenceMenuSettings)
        {   
            Font font;
            Font fontOutline;
            Communicate.Results resultPacket;
            resultPacket = Program.Game.Communicate.Result;
            
            font        = Program.Game.Fonts.FontMain;
            fontOutline = Program.Game.Fonts.FontMainOutline;

            // Backing panels: each x subtracts half the panel width (275 of 550, 150 of 300) plus
            // 14, so the panel centres on its anchor shifted 14 left. Each y starts 37 above the
            // title anchor, or 19 above the record anchors.
            Program.Game.Menu.DrawSurround(referenceTitle.Offset.X      -  14 - 275, referenceTitle.Offset.Y      - 42 +  5, 550, 295, ResourceTextures.Assets.Gradient2, Menu.SurroundMasks.OutlineBox);
            Program.Game.Menu.DrawSurround(referenceBestTime.Offset.X   -  14 - 150, referenceBestTime.Offset.Y   - 42 + 23, 300,  82, ResourceTextures.Assets.Gradient1, Menu.SurroundMasks.None);
            Program.Game.Menu.DrawSurround(referenceHighScore.Offset.X  -  14 - 150, referenceHighScore.Offset.Y  - 42 + 23, 300,  82, ResourceTextures.Assets.Gradient1, Menu.SurroundMasks.None);            
            DrawVerticalOptions(referenceMenu, referenceMenuSettings);

            if (time > TimeDelayTitle)
            {
                Program.Game.DrawSprite(ResourceTextures.Assets.NamesWellDone,  referenceTitle.Vector2(-131.0f, -5.0f), Color.White);
            }
            
            string text;

            int m;
            int d;
            int h;
            
            if (time > TimeDelayTime)
            {
                // Each stage block plays its ding only while soundTrigger equals its stage number
                // and then advances it. This way every ding plays once per Reset, in stage order,
                // even though Draw runs every frame.
                if (soundTrigger == 0)
                {
                    soundTrigger ++;
                    Program.Game.ResourceSounds.Play(ResourceSounds.Assets.Ding, ResourceSounds.ResultDingVolume);  
                }

                // Every text on this page is drawn twice at the same spot: the outline font first,
                // then the main font over it.
                fontOutline.DrawString(Program.Game.SpriteBatch, "Time",  Point.Zero   , referenceResultsLeft );
                font.DrawString       (Program.Game.SpriteBatch, "Time",                Point.Zero,    referenceResultsLeft );

                // The run time is split into three parts and drawn right-justified against the
                // right-hand column.
                DisplayTime.ToParts(resultPacket.Time.Time, out m, out d, out h);
                fontOutline.DrawTime(Program.Game.SpriteBatch, m, d, h, Point.Zero, Font.JustifyMasks.Right, referenceResultsRight);
                font.DrawTime       (Program.Game.SpriteBatch, m, d, h, Point.Zero, Font.JustifyMasks.Right, referenceResultsRight);
            } 

            if (time > TimeDelayLanding)
            {
                if (soundTrigger == 1)
                {
                    soundTrigger ++;
                    Program.Game.ResourceSounds.Play(ResourceSounds.Assets.Ding, ResourceSounds.ResultDingVolume);  
                }
                
                fontOutline.DrawString(Program.Game.SpriteBatch, "Landing",       new Point( 0, 40), referenceResultsLeft );
                fontOutline.DrawString(Program.Game.SpriteBatch,               "%", new Point( 0, 40),    Font.JustifyMasks.Right, referenceResultsRight);
                // The value is shifted left by the width of "%", so the number ends where the
                // right-justified percent sign begins.
                fontOutline.DrawValue (Program.Game.SpriteBatch, resultPacket.Landing, new Point(-font.Length("%"), 40),    Font.JustifyMasks.Right, referenceResultsRight); 

                font.DrawString       (Program.Game.SpriteBatch, "Landing",       new Point( 0, 40), referenceResultsLeft );
                font.DrawString       (Program.Game.SpriteBatch,               "%", new Point( 0, 40),    Font.JustifyMasks.Right, referenceResultsRight);
                font.DrawValue        (Program.Game.SpriteBatch, resultPacket.Landing, new Point(-font.Length("%"), 40),    Font.JustifyMasks.Right, referenceResultsRight); 
            }

            if (time > TimeDelayScore)
            {
                if (soundTrigger == 2)
                {
                    soundTrigger ++;
                    Program.Game.ResourceSounds.Play(ResourceSounds.Assets.Ding, ResourceSounds.ResultDingVolume);  
                }

                fontOutline.DrawString(Program.Game.SpriteBatch, "Score", new Point(0, 80), referenceResultsLeft );
                fontOutline.DrawValue (Program.Game.SpriteBatch, resultPacket.Score, new Point(0, 80), Font.JustifyMasks.Right, referenceResultsRight); 

                font.DrawString       (Program.Game.SpriteBatch, "Score", new Point(0, 80), referenceResultsLeft );
                font.DrawValue        (Program.Game.SpriteBatch, resultPacket.Score, new Point(0, 80), Font.JustifyMasks.Right, referenceResultsRight); 
            }

            if (time > TimeDelayScoreUpdate)
            {
                int y;

                if (soundTrigger == 3)
                {
                    soundTrigger ++;
                    // The higher ding plays only when at least one message line exists.
                    if (cycleLines != 0)
                    {
                        Program.Game.ResourceSounds.Play(ResourceSounds.Assets.DingHigh, ResourceSounds.ResultDingHighVolume);
                    }
                }

                // With one line or none, messages start at 16. With two lines, the first goes at
                // -2 and the second 40 lower at 38, so the pair sits roughly around the
                // single-line position.
                y = cycleLines <= 1 ? 16 : -2;

                text = stringCycleUnlock.Text();
                if (text != null)
                {
                    fontOutline.DrawString(Program.Game.SpriteBatch, text, new Point(0, y), Font.JustifyMasks.CentreX, referenceMessage);
                    font.DrawString       (Program.Game.SpriteBatch, text, new Point(0, y), Font.JustifyMasks.CentreX, referenceMessage);
                    y = y + 40;
                }

                text = stringCycle.Text();
                if (text != null)
                {
                    fontOutline.DrawString(Program.Game.SpriteBatch, text, new Point(0, y), Font.JustifyMasks.CentreX, referenceMessage);
                    font.DrawString       (Program.Game.SpriteBatch, text, new Point(0, y), Font.JustifyMasks.CentreX, referenceMessage);
                }
            }

            fontOutline.DrawString(Program.Game.SpriteBatch, "Best Time", Point.Zero, Font.JustifyMasks.CentreX, referenceBestTime);
            font.DrawString       (Program.Game.SpriteBatch, "Best Time", Point.Zero, Font.JustifyMasks.CentreX, referenceBestTime);

            float f;
            // Before the message stage, the record boxes show the previous records; afterwards
            // they switch to the new values, so any improvement appears together with its message.
            // A time of 9998999 or more is shown as a dash instead of a time.
            f = time > TimeDelayScoreUpdate ? resultPacket.NewBestTime.Time : resultPacket.PrevBestTime.Time;
            if (f < 9998999.0f)
            {
                DisplayTime.ToParts(f, out m, out d, out h);
                fontOutline.DrawTime(Program.Game.SpriteBatch, m, d, h, new Point(0, 40), Font.JustifyMasks.CentreX, referenceBestTime);
                font.DrawTime       (Program.Game.SpriteBatch, m, d, h, new Point(0, 40), Font.JustifyMasks.CentreX, referenceBestTime);
            }
            else
            {
                fontOutline.DrawString(Program.Game.SpriteBatch, "-", new Point(0, 40), Font.JustifyMasks.CentreX, referenceBestTime);
                font.DrawString       (Program.Game.SpriteBatch, "-", new Point(0, 40), Font.JustifyMasks.CentreX, referenceBestTime);
            }

            
            fontOutline.DrawString(Program.Game.SpriteBatch, "High Score", Point.Zero, Font.JustifyMasks.CentreX, referenceHighScore);
            font.DrawString       (Program.Game.SpriteBatch, "High Score", Point.Zero, Font.JustifyMasks.CentreX, referenceHighScore);
            int s;
            // Same switch for the high score; a value of zero or less shows a dash.
            s = time > TimeDelayScoreUpdate ? resultPacket.NewHighScore : resultPacket.PrevHighScore;
            if (s > 0)
            {
                fontOutline.DrawValue (Program.Game.SpriteBatch, s, new Point(0, 40), Font.JustifyMasks.CentreX, referenceHighScore);
                font.DrawValue        (Program.Game.SpriteBatch, s, new Point(0, 40), Font.JustifyMasks.CentreX, referenceHighScore);
            }
            else
            {
                fontOutline.DrawString(Program.Game.SpriteBatch, "-", new Point(0, 40), Font.JustifyMasks.CentreX, referenceHighScore);
                font.DrawString       (Program.Game.SpriteBatch, "-", new Point(0, 40), Font.JustifyMasks.CentreX, referenceHighScore);
            }
        }

        public             void                   DrawOverlay()
        {
            Matrix matrix;
            Communicate.Results resultPacket;
            resultPacket = Program.Game.Communicate.Result;

            
            if (time > TimeDelayScoreUpdate)
            {
                // The cup appears only after the message stage, and only when the packet carries
                // an award.
                if (resultPacket.Award != Challenge.Awards.None)
                {
                    // Spins the cup about Y by angle, then tilts it by TwoPi/36, which is 10
                    // degrees, about X in the negative direction. XNA applies the left matrix
                    // first.
                    matrix = Matrix.CreateRotationY(angle) * Matrix.CreateRotationX(-MathHelper.TwoPi / 36.0f);
                    // M42 is the Y translation, so this lowers the cup by 0.5 after the rotation.
                    matrix.M42 = matrix.M42 - 0.50f;
                    Program.Game.DrawOverlayAward(camera, matrix, ResourceMeshes.Assets.Cup, resultPacket.Award);
                }
            }
        }
    }
}
