/*
 * Runs a menu page: OptionList moves a highlight through an array of Option entries using menu
 * inputs and edits the active entry's value, and MenuPage adds per-frame reads of the select, X, Y
 * and back buttons and draws the visible entries in a column or a row. Each frame, Update applies
 * key repeat, then moves the selection past grey or disabled entries, then changes the active
 * entry according to its type. It returns sound bits saying what happened. The held-key state and
 * the four button results are static, so every list and page shares them rather than keeping its
 * own copy.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SelteRa
{
    /// <summary>
    /// A list of options with one active entry, navigated and edited by Update; MenuPage builds on
    /// it for drawing.
    /// </summary>
    public class OptionList
    {
        /// <summary>
        /// Counted in Update calls. After a direction first acts, it must stay down for more than
        /// 30 further calls before it repeats. After that it needs more than 12 calls between each
        /// later repeat.
        /// </summary>
        public const int RepeatDelayFirst = 30;
        public const int RepeatDelayNext = 12;

        /// <summary>
        /// These three are static, so the key-repeat timing is shared by every OptionList and
        /// carries over when control passes from one list to another.
        /// </summary>
        static int repeat = 0;
        static int repeatDelay = RepeatDelayFirst;
        /// <summary>
        /// DebugOptions is used as the marker for "no input being tracked": Update never checks it
        /// for being held and resets inputHeld to it each time it acts.
        /// </summary>
        static ActionInput.Inputs inputHeld = ActionInput.Inputs.MenuUp;
        public static ActionInput.Inputs InputHeld { get { return inputHeld; } set { inputHeld = value; } }

        /// <summary>
        /// Horizontal makes Update step with left/right instead of up/down; Wrap lets the selection
        /// run off one end of the list onto the other.
        /// </summary>
        [Flags]
        public enum FlagMasks
        {
            None = (0),

            Horizontal = (1 << 0),

            Wrap = (1 << 1),
        }

        /// <summary>
        /// Bits OR'd together when several things happen in one Update call.
        /// </summary>
        [Flags]
        public enum SoundMasks
        {
            None = (0),

            Move = (1 << 0),
            Select = (1 << 1),
            Back = (1 << 2),

            Change = (1 << 3),
        }

        /// <summary>
        /// options may be null, and Update and WrapOption then do nothing. ValidNext and ValidPrev
        /// need it non-null. activeOption must be a valid index, because Update reads
        /// options[activeOption] without a range check.
        /// </summary>
        Option[] options;
        int activeOption = 0;

        /// <summary>
        /// Lists wrap by default; clear this bit to make the ends stop the selection.
        /// </summary>
        FlagMasks flagMask = FlagMasks.Wrap;

        public Option[] Options { get { return options; } set { options = value; } }
        public int ActiveOption { get { return activeOption; } set { activeOption = value; } }
        public FlagMasks FlagMask { get { return flagMask; } set { flagMask = value; } }

        /// <summary>
        /// Clears the repeat counter and sets how many more held Update calls must pass before the
        /// held input acts again.
        /// </summary>
        public void ResetKeyRepeat(int delay)
        {
            repeat = 0;
            repeatDelay = delay;
        }

        /// <summary>
        /// A positive delta moves to the next selectable entry and a negative one to the previous
        /// one, whatever its size. A delta of zero only moves off the current entry when it is Grey
        /// or Disabled, trying forward first and then backward. The Move bit is returned unless no
        /// selectable entry was found.
        /// </summary>
        public SoundMasks WrapOption(int delta)
        {
            SoundMasks soundMask = SoundMasks.Move;
            bool wrap = (flagMask & FlagMasks.Wrap) != 0 ? true : false;

            int newOption = activeOption;

            if (options != null)
            {
                if (delta > 0)
                {
                    newOption = ValidNext(activeOption, wrap);
                }
                else if (delta < 0)
                {
                    newOption = ValidPrev(activeOption, wrap);
                }
                else
                {
                    // Re-validating in place: this keeps the selection off an entry that has
                    // become grey or disabled since it was chosen.
                    if ((options[activeOption].FlagMask & (Option.FlagMasks.Grey | Option.FlagMasks.Disabled)) != 0)
                        newOption = ValidNext(activeOption, wrap);

                    if (newOption < 0)
                        newOption = ValidPrev(activeOption, wrap);
                }

                // -1 means nothing selectable was found, so the selection stays where it is and
                // Move is cleared so no move sound is reported.
                if (newOption >= 0)
                    activeOption = newOption;
                else
                    soundMask &= ~SoundMasks.Move;
            }

            return soundMask;
        }

        /// <summary>
        /// Checks at most count-1 entries after index and returns the first one that is neither
        /// Grey nor Disabled. It never returns index itself. It returns -1 when none is found, or
        /// when it reaches the end without wrap. Example: count 4, index 2, wrap on, entry 3 grey:
        /// it tests 3, then 4 becomes 0, and returns 0 if entry 0 is selectable. A one-entry list
        /// always gives -1.
        /// </summary>
        public int ValidNext(int index, bool wrap)
        {
            int count = options.Length;
            for (int i = 1; i < count; i++)     // '1' is correct, because we must move off the current/given index and then look for next valid
            {
                int testIndex = index + i;
                if (testIndex >= count)
                {
                    if (wrap == true)
                    {
                        // Inside this branch testIndex is at least count, so count is subtracted.
                        // Because i is below count, the result falls in 0..index-1.
                        testIndex = testIndex >= count ? testIndex - count : testIndex;
                    }
                    else
                    {
                        return -1;
                    }
                }

                if ((options[testIndex].FlagMask & (Option.FlagMasks.Grey | Option.FlagMasks.Disabled)) == 0)
                {
                    return testIndex;
                }
            }

            return -1;
        }

        /// <summary>
        /// Mirror of ValidNext, scanning backward. Example: count 4, index 0, wrap on: -1 becomes
        /// 3, then 2, then 1. Without wrap it returns -1 at once.
        /// </summary>
        public int ValidPrev(int index, bool wrap)
        {
            int count = options.Length;
            for (int i = 1; i < count; i++)     // '1' is correct, because we must move off the current/given index and then look for next valid
            {
                int testIndex = index - i;
                if (testIndex < 0)
                {
                    if (wrap == true)
                    {
                        // Inside this branch testIndex is negative, so count is added, giving an
                        // index from index+1 to count-1.
                        testIndex = testIndex < 0 ? testIndex + count : testIndex;
                    }
                    else
                    {
                        return -1;
                    }
                }

                if ((options[testIndex].FlagMask & (Option.FlagMasks.Grey | Option.FlagMasks.Disabled)) == 0)
                {
                    return testIndex;
                }
            }

            return -1;
        }

        /// <summary>
        /// Runs one frame of input for the given player set. Key-repeat gating comes first, then
        /// movement, then editing of whichever entry is active after the move. The result is the OR
        /// of all sounds triggered.
        /// </summary>
        public virtual SoundMasks Update(int playerIndexSet)
        {
            SoundMasks soundMask = SoundMasks.None;

            if (options != null)
            {
                bool held = false;

                // Only a real tracked input is polled; the marker value means nothing was acting
                // last time.
                if (inputHeld != ActionInput.Inputs.DebugOptions)
                {
                    if (Program.Game.ActionInput.IsDown(playerIndexSet, inputHeld) == true)
                        held = true;
                }

                // Trace: a press acts on the first frame, while inputHeld is still the marker, and
                // starts tracking with delay 30. The next 30 frames return early, and on the 31st
                // the count exceeds 30 and the frame acts again. The delay then drops to 12, so
                // later repeats act every 13th frame.
                if (held == true)
                {
                    repeat++;

                    if (repeat > repeatDelay)
                    {
                        held = false;
                        ResetKeyRepeat(RepeatDelayNext);
                    }
                }
                else
                {
                    // The tracked key was released, or nothing was tracked, so the next press
                    // starts over with the long first delay.
                    ResetKeyRepeat(RepeatDelayFirst);
                }

                // While waiting out a repeat delay the whole update is skipped, so select and
                // other inputs are also ignored until the held key repeats or is released.
                if (held == true)
                    return SoundMasks.None;

                // Tracking is cleared here and set again below by whichever input acts this frame,
                // so a frame with no action ends tracking.
                inputHeld = ActionInput.Inputs.DebugOptions;

                // If both directions are down, both moves apply in turn and the next-direction
                // input ends up tracked.
                ActionInput.Inputs prev = (flagMask & FlagMasks.Horizontal) != 0 ? ActionInput.Inputs.MenuLeft : ActionInput.Inputs.MenuUp;
                if (Program.Game.ActionInput.IsDown(playerIndexSet, prev) == true)
                {
                    soundMask |= WrapOption(-1);
                    inputHeld = prev;
                }

                ActionInput.Inputs next = (flagMask & FlagMasks.Horizontal) != 0 ? ActionInput.Inputs.MenuRight : ActionInput.Inputs.MenuDown;
                if (Program.Game.ActionInput.IsDown(playerIndexSet, next) == true)
                {
                    soundMask |= WrapOption(+1);
                    inputHeld = next;
                }

                // Editing uses the entry that is active after this frame's movement.
                Option option = options[activeOption];

                // Flag entries toggle their On bit on a debounced select, left or right. Under
                // Horizontal, left and right also move the selection in the same frame.
                if (option.Type == Option.Types.Flag)
                {
                    if (Program.Game.ActionInput.Debounce(playerIndexSet, ActionInput.Inputs.MenuSelect) == true ||
                        Program.Game.ActionInput.Debounce(playerIndexSet, ActionInput.Inputs.MenuLeft) == true ||
                        Program.Game.ActionInput.Debounce(playerIndexSet, ActionInput.Inputs.MenuRight) == true)
                    {
                        option.FlagMask ^= Option.FlagMasks.On;
                        soundMask |= SoundMasks.Change;
                    }
                }
                else if (option.Type == Option.Types.Index)
                {
                    // Index entries: select steps forward and wraps to 0 past the last string,
                    // while left and right stop at the ends. Example with 3 strings at index 2:
                    // select gives 0 and right does nothing.
                    if (Program.Game.ActionInput.Debounce(playerIndexSet, ActionInput.Inputs.MenuSelect) == true)
                    {
                        option.Index++;
                        if (option.Index >= option.IndexStrings.Length)
                            option.Index = 0;
                        soundMask |= SoundMasks.Change;
                    }

                    if(Program.Game.ActionInput.Debounce(playerIndexSet, ActionInput.Inputs.MenuLeft) == true)
                    {
                        if (option.Index > 0)
                        {
                            option.Index--;
                            // Tracking the key makes the repeat gate at the top hold off all input
                            // while it stays down.
                            inputHeld = ActionInput.Inputs.MenuLeft;
                            soundMask |= SoundMasks.Change;
                        }
                    }

                    if(Program.Game.ActionInput.Debounce(playerIndexSet, ActionInput.Inputs.MenuRight) == true)
                    {
                        if (option.Index < option.IndexStrings.Length - 1)
                        {
                            option.Index++;
                            inputHeld = ActionInput.Inputs.MenuRight;
                            soundMask |= SoundMasks.Change;
                        }
                    }
                }
                else if (option.Type == Option.Types.VarInt || option.Type == Option.Types.VarFloat)
                {
                    // Numeric entries poll with IsDown, so a held key keeps stepping at the
                    // key-repeat rate. Select wraps past the maximum back to the minimum. Left and
                    // right clamp at the bounds and report Change only when no clamp happened.
                    // Example: min 0, max 10, step 3, value 9: right gives 12 and is clamped to 10
                    // with no sound, while select gives 12 and wraps to 0.
                    if (option.Type == Option.Types.VarInt)
                    {
                        if (Program.Game.ActionInput.IsDown(playerIndexSet, ActionInput.Inputs.MenuSelect) == true)
                        {
                            option.VarInt += option.VarIntStep;
                            if (option.VarInt > option.VarIntMax)
                                option.VarInt = option.VarIntMin;
                            inputHeld = ActionInput.Inputs.MenuSelect;
                            soundMask |= SoundMasks.Change;
                        }
                        else if (Program.Game.ActionInput.IsDown(playerIndexSet, ActionInput.Inputs.MenuLeft) == true)
                        {
                            // Even a partial move that ends exactly at the minimum after clamping
                            // reports no Change sound.
                            option.VarInt -= option.VarIntStep;
                            if (option.VarInt < option.VarIntMin)
                                option.VarInt = option.VarIntMin;
                            else
                                soundMask |= SoundMasks.Change;
                            inputHeld = ActionInput.Inputs.MenuLeft;
                        }
                        else if (Program.Game.ActionInput.IsDown(playerIndexSet, ActionInput.Inputs.MenuRight) == true)
                        {
                            option.VarInt += option.VarIntStep;
                            if (option.VarInt > option.VarIntMax)
                                option.VarInt = option.VarIntMax;
                            else
                                soundMask |= SoundMasks.Change;
                            inputHeld = ActionInput.Inputs.MenuRight;
                        }
                    }
                    else
                    {
                        // Same rules as the integer branch, applied to the float value and its
                        // step and bounds.
                        if (Program.Game.ActionInput.IsDown(playerIndexSet, ActionInput.Inputs.MenuSelect) == true)
                        {
                            option.VarFloat += option.VarFloatStep;
                            if (option.VarFloat > option.VarFloatMax)
                                option.VarFloat = option.VarFloatMin;
                            inputHeld = ActionInput.Inputs.MenuSelect;
                            soundMask |= SoundMasks.Change;
                        }
                        else if (Program.Game.ActionInput.IsDown(playerIndexSet, ActionInput.Inputs.MenuLeft) == true)
                        {
                            option.VarFloat -= option.VarFloatStep;
                            if (option.VarFloat < option.VarFloatMin)
                                option.VarFloat = option.VarFloatMin;
                            else
                                soundMask |= SoundMasks.Change;
                            inputHeld = ActionInput.Inputs.MenuLeft;
                        }
                        else if (Program.Game.ActionInput.IsDown(playerIndexSet, ActionInput.Inputs.MenuRight) == true)
                        {
                            option.VarFloat += option.VarFloatStep;
                            if (option.VarFloat > option.VarFloatMax)
                                option.VarFloat = option.VarFloatMax;
                            else
                                soundMask |= SoundMasks.Change;
                            inputHeld = ActionInput.Inputs.MenuRight;
                        }
                    }
                }
            }

            return soundMask;
        }
    }

    // Individual full size menu page
    public class MenuPage : OptionList
    {
        /// <summary>
        /// Static, so every MenuPage reads and writes the same four button results through its
        /// instance properties.
        /// </summary>
        static bool select;
        static bool x;
        static bool y;
        static bool back;

        public bool Select { get { return select; } set { select = value; } }
        public bool X { get { return x; } set { x = value; } }
        public bool Y { get { return y; } set { y = value; } }
        public bool Back { get { return back; } set { back = value; } }

        MenuStatusbar.IconMasks iconMask;
        MenuPageMessageBox.References reference;
        string name;

        public MenuStatusbar.IconMasks IconMask { get { return iconMask; } set { iconMask = value; } }
        public MenuPageMessageBox.References Reference { get { return reference; } set { reference = value; } }
        public string Name { get { return name; } set { name = value; } }

        Menu.MenuPages returnMenu;

        public Menu.MenuPages ReturnMenu { get { return returnMenu; } set { returnMenu = value; } }

        /// <summary>
        /// Stores this frame's debounced button results; call it each frame before reading Select,
        /// X, Y or Back.
        /// </summary>
        public virtual void UpdateSelectBack(int playerIndexSet)
        {
            select = Program.Game.ActionInput.Debounce(playerIndexSet, ActionInput.Inputs.MenuSelect);

            x = Program.Game.ActionInput.Debounce(playerIndexSet, ActionInput.Inputs.MenuX);

            y = Program.Game.ActionInput.Debounce(playerIndexSet, ActionInput.Inputs.MenuY);

            back = Program.Game.ActionInput.Debounce(playerIndexSet, ActionInput.Inputs.MenuBack);
        }

        /// <summary>
        /// Counts entries that are neither Disabled nor Invisible; Grey entries still count.
        /// Returns 0 when there are no options.
        /// </summary>
        public int CountOptions()
        {
            int optionCount = 0;

            if (Options != null)
            {
                for (int i = 0; i < Options.Length; i++)
                    if ((Options[i].FlagMask & (Option.FlagMasks.Disabled | Option.FlagMasks.Invisible)) == 0)
                        optionCount++;
            }

            return optionCount;
        }

        /// <summary>
        /// Default layout is a column; subclasses can override this to use DrawHorizontalOptions or
        /// their own layout.
        /// </summary>
        public virtual void Draw(HUDReference referenceMenu, HUDReference referenceMenuSettings)
        {
            DrawVerticalOptions(referenceMenu, referenceMenuSettings);
        }

        /// <summary>
        /// Two passes so every highlight is drawn before any text and the text sits on top. Hidden
        /// entries are skipped and do not advance the point, so visible rows pack 36 pixels apart.
        /// Example: entry 0 invisible and entry 1 active puts the highlight and entry 1 both at Y
        /// 0.
        /// </summary>
        public void DrawVerticalOptions(HUDReference referenceMenu, HUDReference referenceMenuSettings)
        {
            if (Options != null)
            {
                Point point = Point.Zero;
                for (int i = 0; i < Options.Length; i++)
                {
                    if ((Options[i].FlagMask & (Option.FlagMasks.Disabled | Option.FlagMasks.Invisible)) == 0)
                    {
                        // draw highlight
                        if (i == ActiveOption)
                        {
                            DrawHighlight(Options[i], point, referenceMenu);
                        }

                        point.Y += 36;
                    }
                }

                point = Point.Zero;
                for (int i = 0; i < Options.Length; i++)
                {
                    if ((Options[i].FlagMask & (Option.FlagMasks.Disabled | Option.FlagMasks.Invisible)) == 0)
                    {
                        DrawOption(Options[i], point, referenceMenu, referenceMenuSettings, i == ActiveOption);

                        point.Y += 36;
                    }
                }
            }
        }

        /// <summary>
        /// Same two-pass layout as the column version, with visible entries 240 pixels apart along
        /// X.
        /// </summary>
        public void DrawHorizontalOptions(HUDReference referenceMenu, HUDReference referenceMenuSettings)
        {
            if (Options != null)
            {
                Point point = Point.Zero;
                for (int i = 0; i < Options.Length; i++)
                {
                    if ((Options[i].FlagMask & (Option.FlagMasks.Disabled | Option.FlagMasks.Invisible)) == 0)
                    {
                        // draw highlight
                        if (i == ActiveOption)
                        {
                            DrawHighlight(Options[i], point, referenceMenu);
                        }

                        point.X += 240;
                    }
                }

                point = Point.Zero;
                for (int i = 0; i < Options.Length; i++)
                {
                    if ((Options[i].FlagMask & (Option.FlagMasks.Disabled | Option.FlagMasks.Invisible)) == 0)
                    {
                        DrawOption(Options[i], point, referenceMenu, referenceMenuSettings, i == ActiveOption);

                        point.X += 240;
                    }
                }
            }
        }

        /// <summary>
        /// Entries with a value string or a Graphic bar put the name 260 pixels left of the point
        /// and the value or bar right-aligned at the point. Other entries centre the name on the
        /// point. Outline text is drawn before the fill text so the fill sits on top.
        /// </summary>
        void DrawOption(Option option, Point point, HUDReference referenceMenu, HUDReference referenceMenuSettings, bool highlight)
        {
            // draw option name on left
            Font font = Program.Game.Fonts.FontMain;
            Font fontOutline = Program.Game.Fonts.FontMainOutline;
            Color backupColour;

            // The shared main font is tinted grey for grey entries and set back to white at the
            // end. Without that reset, the tint would carry over to later text drawn with the same
            // font.
            bool greyNoHighlight = (option.FlagMask & (Option.FlagMasks.Grey | Option.FlagMasks.GreyHighlight)) != 0 ? true : false;
            if (greyNoHighlight == true)
                font.Colour = new Color(0.5f, 0.5f, 0.5f, 1.0f);

            if (option.ValueString().Length > 0 || (option.FlagMask & Option.FlagMasks.Graphic) != 0)
            {
                if (highlight == true)
                {
                    // Highlighted text is drawn black on the highlight bar, and the previous
                    // colour is put back afterwards.
                    backupColour = font.Colour;
                    font.Colour = Color.Black;
                    font.DrawString(Program.Game.SpriteBatch, option.Name, new Point(point.X - 260, point.Y), referenceMenu);
                    font.Colour = backupColour;
                }
                else
                {
                    fontOutline.DrawString(Program.Game.SpriteBatch, option.Name, new Point(point.X - 260, point.Y), referenceMenu);
                    font.DrawString(Program.Game.SpriteBatch, option.Name, new Point(point.X - 260, point.Y), referenceMenu);
                }

                if ((option.FlagMask & Option.FlagMasks.Graphic) == 0)
                {
                    // outline
                    fontOutline.DrawString(Program.Game.SpriteBatch, option.ValueString(), point, Font.JustifyMasks.Right, referenceMenuSettings);
                    font.DrawString(Program.Game.SpriteBatch, option.ValueString(), point, Font.JustifyMasks.Right, referenceMenuSettings);
                }
                else
                {
                    // The bar outline is moved left by its own width so it ends at the value
                    // column.
                    Texture2D texture = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.BarOutline);

                    point.X -= texture.Width;

                    Program.Game.SpriteBatch.Draw(texture, referenceMenuSettings.Vector2(point.X, point.Y), Color.White);

                    texture = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.Bar);

                    // Fill width grows 11 pixels per step from 8; for example VarInt 5 gives 63
                    // pixels. The source rectangle crops the bar texture to that width. Negative
                    // VarInt values give zero or less, so nothing is drawn.
                    int width = 8 + 11 * option.VarInt;
                    if (width > 0)
                    {
                        // The outline was placed through the settings reference, so the fill point
                        // is converted through the same reference to line up with it.
                        point = referenceMenuSettings.Point(point.X, point.Y);
                        Program.Game.SpriteBatch.Draw(texture, new Rectangle(point.X, point.Y, width, texture.Height), new Rectangle(0, 0, width, texture.Height), Color.White);
                    }
                }
            }
            else
            {
                if (highlight == true)
                {
                    backupColour = font.Colour;
                    // Grey entries get dark grey instead of black when highlighted.
                    font.Colour = greyNoHighlight == true ? new Color(51, 51, 51, 255) : Color.Black;
                    font.DrawString(Program.Game.SpriteBatch, option.Name, point, Font.JustifyMasks.CentreX, referenceMenu);
                    font.DrawString(Program.Game.SpriteBatch, option.ValueString(), point, Font.JustifyMasks.Right, referenceMenuSettings);
                    font.Colour = backupColour;
                }
                else
                {
                    // outline
                    fontOutline.DrawString(Program.Game.SpriteBatch, option.Name, point, Font.JustifyMasks.CentreX, referenceMenu);
                    fontOutline.DrawString(Program.Game.SpriteBatch, option.ValueString(), point, Font.JustifyMasks.Right, referenceMenuSettings);
                    // font
                    font.DrawString(Program.Game.SpriteBatch, option.Name, point, Font.JustifyMasks.CentreX, referenceMenu);
                    font.DrawString(Program.Game.SpriteBatch, option.ValueString(), point, Font.JustifyMasks.Right, referenceMenuSettings);
                }
            }

            if (greyNoHighlight == true)
                font.Colour = Color.White;
        }

        /// <summary>
        /// Draws a three-piece highlight bar: a left cap, a middle piece stretched horizontally,
        /// and a right cap placed after the middle.
        /// </summary>
        void DrawHighlight(Option option, Point point, HUDReference referenceMenu)
        {
            SpriteBatch spriteBatch = Program.Game.SpriteBatch;
            Texture2D texture;

            texture = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.HighlightLeft);
            Texture2D textureMid = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.HighlightMiddle);
            Texture2D textureRight = Program.Game.ResourceTextures.GetTexture(ResourceTextures.Assets.HighlightRight);

            int nameWidth = Program.Game.Fonts.FontMain.Length(option.Name);

            int x, y;
            int width, height;

            x = referenceMenu.Offset.X + point.X;
            // The highlight is raised 7 pixels above the text row.
            y = referenceMenu.Offset.Y + point.Y - 7;
            // Rows with a value reach 260 left so they cover the name drawn at -260. Plain rows
            // reach half the name width, matching a centred name. The value in height is used as
            // the middle piece's width. Example: plain row, name 100 pixels wide: width 65 and
            // middle 133, so the middle runs from x-65 to x+68, with the caps on either side.
            width = option.ValueString().Length > 0 || (option.FlagMask & Option.FlagMasks.Graphic) != 0 ? 260 : nameWidth >> 1;
            height = nameWidth;
            width += 15;
            height += 33;

            spriteBatch.Draw(texture, new Vector2(x - width - (texture.Width), y), Color.White);
            spriteBatch.Draw(textureMid, new Rectangle(x - width, y, height, textureMid.Height), Color.White);
            spriteBatch.Draw(textureRight, new Vector2(x - width + height, y), Color.White);
        }
    }
}
