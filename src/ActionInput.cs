/*
 * Maps named game actions to a keyboard key and up to two gamepad controls, then answers press,
 * hold and analog queries against the current and previous input snapshots held on Program.Game.
 * The constructor fills a table indexed by the Inputs enum. IsButtonDown treats thumbstick
 * directions and triggers as digital buttons through CalcDeadzone, and Debounce and IsDown build
 * on it by comparing old with current state or by reading current state alone. Axis and
 * AxisCombined return rescaled analog values instead. Edge results only make sense while the Old
 * states hold an earlier snapshot than the current ones, which DebounceAll forces by copying them
 * across at once.
 */
namespace SelteRa
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Media;

    using Keys = Microsoft.Xna.Framework.Input.Keys;
    using Buttons = Microsoft.Xna.Framework.Input.Buttons;

    public class ActionInput
    {
        public const string TextLeftThumbstick = "Left Thumbstick";
        public const string TextRightThumbstick = "Right Thumbstick";
        public const string TextDirectionalPad = "Directional Pad";
        public const string TextLeftShoulder = "Left Shoulder";
        public const string TextRightShoulder = "Right Shoulder";
        public const string TextLeftTrigger = "Left Trigger";
        public const string TextRightTrigger = "Right Trigger";
        public const string TextBack = "BACK";
        public const string TextStart = "START";
        public const string TextGuide = "Guide";
        
        /// <summary>
        /// Stick or trigger travel below 0.1 reads as zero. The two shorter Set overloads use this
        /// value.
        /// </summary>
        private const float DefaultDeadzone = 0.1f;
        /// <summary>
        /// Menu directions use this larger deadzone, so a thumbstick must be pushed further before
        /// it counts as a menu press than the default would need.
        /// </summary>
        private const float DigitalDeadzone = 0.175f;

        /// <summary>
        /// A binding equal to 0 means unbound. Debounce and IsDown only look at pad controls
        /// greater than this value.
        /// </summary>
        private const Buttons NoButton = 0;

        /// <summary>
        /// Each value indexes the actions array, and Num must stay last because it sizes that
        /// array. A new action needs a binding in the constructor, or its slot stays null and every
        /// lookup on it throws a NullReferenceException.
        /// </summary>
        public enum Inputs
        {
            DebugOptions,
            DebugOverlay,
            ExitApp,
            SkipAutoLoadButton1,
            SkipAutoLoadButton2,
            SkipAutoLoadButton3,

            MenuUp,
            MenuDown,
            MenuLeft,
            MenuRight,
            MenuSelect,
            MenuBack,
            MenuX,
            MenuY,

            FlyCameraRotateLeft,
            FlyCameraRotateRight,
            FlyCameraRotateUp,
            FlyCameraRotateDown,

            FlyCameraMoveForward,
            FlyCameraMoveBackward,
            FlyCameraMoveUp,
            FlyCameraMoveDown,

            FlyCameraRestore,
            FlyCameraToggle,

            Start,
            Back,

            MoveButtonLeft,
            MoveButtonRight,
            MoveButtonUp,
            MoveButtonDown,

            PlayerThrottle,
            PlayerTurnLeftRight,
            PlayerNoseUpDown,
            PlayerTiltLeftRight,

            Fire1,
            Fire2,

            ReplayStart,
            ReplayEnd,

            Num
        }

        /// <summary>
        /// One binding: a key, up to two pad controls, and the deadzone applied whenever one of
        /// those controls is a stick direction or trigger.
        /// </summary>
        public class Action
        {
            private Keys key;
            private Buttons button1;
            private Buttons button2;
            private float deadzone;

            public Keys Key
            {
                get { return key; }
            }

            public Buttons Button1
            {
                get { return button1; }
            }

            public Buttons Button2
            {
                get { return button2; }
            }

            public float Deadzone
            {
                get { return deadzone; }
                // Debounce, IsDown and Axis read this on every call, so a change applies from the
                // next query.
                set { deadzone = value; }
            }

            public Action(Keys key, Buttons button1)
            {
                this.Set(key, button1);
            }

            public Action(Keys key, Buttons button1, Buttons button2)
            {
                this.Set(key, button1, button2);
            }

            public Action(Keys key, Buttons button1, Buttons button2, float deadzone)
            {
                this.Set(key, button1, button2, deadzone);
            }

            /// <summary>
            /// Clears button2 to unbound and resets the deadzone, so rebinding with this overload
            /// drops any earlier second button or custom deadzone.
            /// </summary>
            public void Set(Keys key, Buttons button1)
            {
                this.key = key;
                this.button1 = button1;
                this.button2 = 0;
                this.deadzone = DefaultDeadzone;
            }

            public void Set(Keys key, Buttons button1, Buttons button2)
            {
                this.key = key;
                this.button1 = button1;
                this.button2 = button2;
                this.deadzone = DefaultDeadzone;
            }

            /// <summary>
            /// CalcDeadzone divides by one minus this value, so keep it at or above zero and below
            /// 1.
            /// </summary>
            public void Set(Keys key, Buttons button1, Buttons button2, float deadzone)
            {
                this.key = key;
                this.button1 = button1;
                this.button2 = button2;
                this.deadzone = deadzone;
            }
        }

        /// <summary>
        /// Indexed by (int)Inputs. Callers reach it through Actions and can rebind entries in place
        /// with Set.
        /// </summary>
        private Action[] actions;

        public Action[] Actions
        {
            get { return this.actions; }
        }

        public ActionInput()
        {
            // Num equals the count of real actions because it is the last enum value.
            int num = (int)Inputs.Num;
            this.actions = new Action[num];

            // The key left of 1 (XNA's Oem8 on a UK keyboard), which MonoGame's SDL reports as OemTilde.
            this.actions[(int)Inputs.DebugOptions] = new Action(Keys.OemTilde, NoButton);
            this.actions[(int)Inputs.DebugOverlay] = new Action(Keys.Tab, Buttons.Back);
            // With no key and no button, neither Debounce nor IsDown can report this action until
            // it is rebound.
            this.actions[(int)Inputs.ExitApp] = new Action(Keys.None, NoButton);
            this.actions[(int)Inputs.SkipAutoLoadButton1] = new Action(Keys.None, Buttons.LeftShoulder);
            this.actions[(int)Inputs.SkipAutoLoadButton2] = new Action(Keys.None, Buttons.RightShoulder);
            this.actions[(int)Inputs.SkipAutoLoadButton3] = new Action(Keys.None, Buttons.Back);

            // The D-pad is the first pad control and the left stick direction the second, so
            // either one moves the menu. Both are checked against DigitalDeadzone.
            this.actions[(int)Inputs.MenuUp] = new Action(Keys.Up, Buttons.DPadUp, Buttons.LeftThumbstickUp, DigitalDeadzone);
            this.actions[(int)Inputs.MenuDown] = new Action(Keys.Down, Buttons.DPadDown, Buttons.LeftThumbstickDown, DigitalDeadzone);
            this.actions[(int)Inputs.MenuLeft] = new Action(Keys.Left, Buttons.DPadLeft, Buttons.LeftThumbstickLeft, DigitalDeadzone);
            this.actions[(int)Inputs.MenuRight] = new Action(Keys.Right, Buttons.DPadRight, Buttons.LeftThumbstickRight, DigitalDeadzone);
            this.actions[(int)Inputs.MenuSelect] = new Action(Keys.Space, Buttons.A);
            this.actions[(int)Inputs.MenuBack] = new Action(Keys.Back, Buttons.B);
            this.actions[(int)Inputs.MenuX] = new Action(Keys.None, Buttons.X);
            this.actions[(int)Inputs.MenuY] = new Action(Keys.None, Buttons.Y);

            // The arrow keys are also bound to the menu and MoveButton actions, so one key press
            // satisfies all of them together.
            this.actions[(int)Inputs.FlyCameraRotateLeft] = new Action(Keys.Left, Buttons.LeftThumbstickLeft);
            this.actions[(int)Inputs.FlyCameraRotateRight] = new Action(Keys.Right, Buttons.LeftThumbstickRight);
            this.actions[(int)Inputs.FlyCameraRotateUp] = new Action(Keys.X, Buttons.RightThumbstickUp);
            this.actions[(int)Inputs.FlyCameraRotateDown] = new Action(Keys.S, Buttons.RightThumbstickDown);

            this.actions[(int)Inputs.FlyCameraMoveForward] = new Action(Keys.Up, Buttons.LeftThumbstickUp);
            this.actions[(int)Inputs.FlyCameraMoveBackward] = new Action(Keys.Down, Buttons.LeftThumbstickDown);
            this.actions[(int)Inputs.FlyCameraMoveUp] = new Action(Keys.A, Buttons.DPadUp);
            this.actions[(int)Inputs.FlyCameraMoveDown] = new Action(Keys.Z, Buttons.DPadDown);

            this.actions[(int)Inputs.FlyCameraRestore] = new Action(Keys.R, NoButton);
            this.actions[(int)Inputs.FlyCameraToggle] = new Action(Keys.F, NoButton);

            this.actions[(int)Inputs.Start] = new Action(Keys.Enter, Buttons.Start);
            this.actions[(int)Inputs.Back] = new Action(Keys.Back, Buttons.Back);

            this.actions[(int)Inputs.MoveButtonLeft] = new Action(Keys.Left, Buttons.DPadLeft);
            this.actions[(int)Inputs.MoveButtonRight] = new Action(Keys.Right, Buttons.DPadRight);
            this.actions[(int)Inputs.MoveButtonUp] = new Action(Keys.Up, Buttons.DPadUp);
            this.actions[(int)Inputs.MoveButtonDown] = new Action(Keys.Down, Buttons.DPadDown);

            // Axis reads only which stick axis button1 names. LeftThumbstickLeft therefore stands
            // for the whole signed left X axis, not just leftward travel. With no key bound, the
            // keyboard adds nothing here.
            this.actions[(int)Inputs.PlayerThrottle] = new Action(Keys.None, Buttons.RightThumbstickDown);
            this.actions[(int)Inputs.PlayerTurnLeftRight] = new Action(Keys.None, Buttons.LeftThumbstickLeft);
            this.actions[(int)Inputs.PlayerNoseUpDown] = new Action(Keys.None, Buttons.LeftThumbstickDown);
            this.actions[(int)Inputs.PlayerTiltLeftRight] = new Action(Keys.None, Buttons.RightThumbstickLeft);

            // Fire1 and Fire2 share the Space key with MenuSelect.
            this.actions[(int)Inputs.Fire1] = new Action(Keys.Space, Buttons.RightTrigger);
            this.actions[(int)Inputs.Fire2] = new Action(Keys.Space, Buttons.RightShoulder);

            // D9 and D0 are the number-row keys, not the keypad.
            this.actions[(int)Inputs.ReplayStart] = new Action(Keys.D9, NoButton);
            this.actions[(int)Inputs.ReplayEnd] = new Action(Keys.D0, NoButton);
        }

        /// <summary>
        /// Rescales so the output starts at 0 at the deadzone edge and reaches plus or minus 1 at
        /// full travel, keeping the sign. With deadzone 0.1, axis 0.55 gives 0.45 times 1/0.9,
        /// which is 0.5. Axis -0.05 gives 0, and exactly 0.1 gives 0.
        /// </summary>
        private float CalcDeadzone(float axis, float deadzone)
        {
            if (axis < 0)
            {
                if (axis <= -deadzone)
                    return (axis + deadzone) * (1 / (1 - deadzone));
                else
                    return 0;
            }
            else
            {
                if (axis >= deadzone)
                    return (axis - deadzone) * (1 / (1 - deadzone));
                else
                    return 0;
            }
        }

        /// <summary>
        /// Squares the input and keeps its sign, so -0.5 becomes -0.25 and 1 stays 1. Small
        /// deflections are flattened and full travel is unchanged.
        /// </summary>
        public static float RampCurve(float value)
        {
            float x = value * value;

            if (value < 0)
                x *= -1;

            return x;
        }

        /// <summary>
        /// Copies the current pad and keyboard states into the previous states for all four
        /// controllers, so no control reports a fresh press until it is released and pressed again.
        /// </summary>
        public void DebounceAll()
        {
            // Four pads are fixed here, so both GamePadState arrays on Program.Game need at least
            // four entries.
            for (int i = 0; i < 4; i++)
            {
                Program.Game.OldGamePadState[i] = Program.Game.GamePadState[i];
            }
            Program.Game.OldKeyboardState = Program.Game.KeyboardState;
        }

        /// <summary>
        /// A stick or trigger pseudo-button counts as down when its rescaled value passes 0.01 in
        /// its own direction. For example, with deadzone 0.175, LeftThumbstickUp at Y 0.2 gives
        /// 0.025 divided by 0.825, about 0.030, and is down. At Y 0.18 it gives about 0.006 and is
        /// not. Every other button goes to GamePadState.IsButtonDown and ignores the deadzone.
        /// </summary>
        public bool IsButtonDown(GamePadState gamePadState, Buttons button, float deadzone)
        {
            Buttons but = button;

            switch (but)
            {
                // Left and down need a negative value below -0.01, because thumbstick X is
                // negative to the left and Y is negative downward.
                case Buttons.LeftThumbstickLeft:
                    if (CalcDeadzone(gamePadState.ThumbSticks.Left.X, deadzone) < -0.01f)
                        return true;
                    break;
                case Buttons.LeftThumbstickRight:
                    if (CalcDeadzone(gamePadState.ThumbSticks.Left.X, deadzone) > 0.01f)
                        return true;
                    break;
                case Buttons.LeftThumbstickUp:
                    if (CalcDeadzone(gamePadState.ThumbSticks.Left.Y, deadzone) > 0.01f)
                        return true;
                    break;
                case Buttons.LeftThumbstickDown:
                    if (CalcDeadzone(gamePadState.ThumbSticks.Left.Y, deadzone) < -0.01f)
                        return true;
                    break;

                case Buttons.RightThumbstickLeft:
                    if (CalcDeadzone(gamePadState.ThumbSticks.Right.X, deadzone) < -0.01f)
                        return true;
                    break;
                case Buttons.RightThumbstickRight:
                    if (CalcDeadzone(gamePadState.ThumbSticks.Right.X, deadzone) > 0.01f)
                        return true;
                    break;
                case Buttons.RightThumbstickUp:
                    if (CalcDeadzone(gamePadState.ThumbSticks.Right.Y, deadzone) > 0.01f)
                        return true;
                    break;
                case Buttons.RightThumbstickDown:
                    if (CalcDeadzone(gamePadState.ThumbSticks.Right.Y, deadzone) < -0.01f)
                        return true;
                    break;

                // Trigger values run from 0 to 1, so only the positive test is needed.
                case Buttons.LeftTrigger:
                    if (CalcDeadzone(gamePadState.Triggers.Left, deadzone) > 0.01f)
                        return true;
                    break;

                case Buttons.RightTrigger:
                    if (CalcDeadzone(gamePadState.Triggers.Right, deadzone) > 0.01f)
                        return true;
                    break;

                default:
                    return gamePadState.IsButtonDown(button);
            }

            return false;
        }

        /// <summary>
        /// True only on the frame the bound pad control goes from up to down, comparing the current
        /// state with the previous one. The key binding counts for player one, the keyboard's
        /// player. Any bound control triggers it; the key is checked first, then button1.
        /// </summary>
        public bool Debounce(PlayerIndex playerIndex, Inputs input)
        {
            // The input value is cast straight to an index, so a value outside the table, Num
            // included, throws.
            Keys key = this.actions[(int)input].Key;
            Buttons button1 = this.actions[(int)input].Button1;
            Buttons button2 = this.actions[(int)input].Button2;
            float deadzone = this.actions[(int)input].Deadzone;

            // Only player one sees keyboard presses. Players two to four rely on their pads alone.
            if (key != Keys.None && playerIndex == PlayerIndex.One)
                if (Program.Game.KeyboardState.IsKeyDown(key) && !Program.Game.OldKeyboardState.IsKeyDown(key))
                    return true;

            // Each control is edge-tested on its own, so a newly pressed button2 fires even while
            // button1 is held.
            if (button1 > NoButton)
                if (IsButtonDown(Program.Game.GamePadState[(int)playerIndex], button1, deadzone) &&
                    !IsButtonDown(Program.Game.OldGamePadState[(int)playerIndex], button1, deadzone))
                    return true;

            if (button2 > NoButton)
                if (IsButtonDown(Program.Game.GamePadState[(int)playerIndex], button2, deadzone) &&
                    !IsButtonDown(Program.Game.OldGamePadState[(int)playerIndex], button2, deadzone))
                    return true;

            return false;
        }

        /// <summary>
        /// Bit i of the mask selects player i. For example, 0b0101 checks players One and Three in
        /// that order. Bits above the lowest four are ignored, and the first player found returns
        /// true.
        /// </summary>
        public bool Debounce(int playerIndexSet, Inputs input)
        {
            for (int i = 0; i < 4; i++)
            {
                if ((playerIndexSet & (1 << i)) != 0)
                    if (Debounce((PlayerIndex)i, input))
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Level check rather than edge check, so it stays true for as long as the control is held.
        /// As in Debounce, the key binding counts for player one.
        /// </summary>
        public bool IsDown(PlayerIndex playerIndex, Inputs input)
        {
            Keys key = this.actions[(int)input].Key;
            Buttons button1 = this.actions[(int)input].Button1;
            Buttons button2 = this.actions[(int)input].Button2;
            float deadzone = this.actions[(int)input].Deadzone;

            if (key != Keys.None && playerIndex == PlayerIndex.One && Program.Game.KeyboardState.IsKeyDown(key))
                return true;

            if (button1 > NoButton)
                if (IsButtonDown(Program.Game.GamePadState[(int)playerIndex], button1, deadzone))
                    return true;

            if (button2 > NoButton)
                if (IsButtonDown(Program.Game.GamePadState[(int)playerIndex], button2, deadzone))
                    return true;

            return false;
        }

        /// <summary>
        /// Uses the same player bit mask as the Debounce overload and is true if any selected
        /// player holds the action.
        /// </summary>
        public bool IsDown(int playerIndexSet, Inputs input)
        {
            for (int i = 0; i < 4; i++)
            {
                if ((playerIndexSet & (1 << i)) != 0)
                    if (IsDown((PlayerIndex)i, input))
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Reads button1 only and ignores the key and button2. A stick binding returns the rescaled
        /// signed value of the whole axis it names, and a trigger returns 0 to 1. For such a
        /// binding the direction in the button name has no effect, and any other button returns 0.
        /// </summary>
        public float Axis(PlayerIndex playerIndex, Inputs input)
        {
            Buttons button1 = this.actions[(int)input].Button1;
            float deadzone = this.actions[(int)input].Deadzone;

            switch (button1)
            {
                case Buttons.LeftThumbstickLeft:
                case Buttons.LeftThumbstickRight:
                    return CalcDeadzone(Program.Game.GamePadState[(int)playerIndex].ThumbSticks.Left.X, deadzone);
                case Buttons.LeftThumbstickUp:
                case Buttons.LeftThumbstickDown:
                    return CalcDeadzone(Program.Game.GamePadState[(int)playerIndex].ThumbSticks.Left.Y, deadzone);

                case Buttons.RightThumbstickLeft:
                case Buttons.RightThumbstickRight:
                    return CalcDeadzone(Program.Game.GamePadState[(int)playerIndex].ThumbSticks.Right.X, deadzone);
                case Buttons.RightThumbstickUp:
                case Buttons.RightThumbstickDown:
                    return CalcDeadzone(Program.Game.GamePadState[(int)playerIndex].ThumbSticks.Right.Y, deadzone);

                case Buttons.LeftTrigger:
                    return CalcDeadzone(Program.Game.GamePadState[(int)playerIndex].Triggers.Left, deadzone);

                case Buttons.RightTrigger:
                    return CalcDeadzone(Program.Game.GamePadState[(int)playerIndex].Triggers.Right, deadzone);
            }

            return 0;
        }

        /// <summary>
        /// Same as Axis, except that either trigger binding yields right trigger minus left
        /// trigger. Full left gives -1, full right gives +1 and both held gives 0. With deadzone
        /// 0.1, left at 0.1 and right at 1 gives 1.
        /// </summary>
        public float AxisCombined(PlayerIndex playerIndex, Inputs input)
        {
            Buttons button1 = this.actions[(int)input].Button1;
            float deadzone = this.actions[(int)input].Deadzone;

            switch (button1)
            {
                case Buttons.LeftThumbstickLeft:
                case Buttons.LeftThumbstickRight:
                    return CalcDeadzone(Program.Game.GamePadState[(int)playerIndex].ThumbSticks.Left.X, deadzone);
                case Buttons.LeftThumbstickUp:
                case Buttons.LeftThumbstickDown:
                    return CalcDeadzone(Program.Game.GamePadState[(int)playerIndex].ThumbSticks.Left.Y, deadzone);

                case Buttons.RightThumbstickLeft:
                case Buttons.RightThumbstickRight:
                    return CalcDeadzone(Program.Game.GamePadState[(int)playerIndex].ThumbSticks.Right.X, deadzone);
                case Buttons.RightThumbstickUp:
                case Buttons.RightThumbstickDown:
                    return CalcDeadzone(Program.Game.GamePadState[(int)playerIndex].ThumbSticks.Right.Y, deadzone);

                case Buttons.LeftTrigger:
                case Buttons.RightTrigger:
                    return -CalcDeadzone(Program.Game.GamePadState[(int)playerIndex].Triggers.Left, deadzone) +
                            CalcDeadzone(Program.Game.GamePadState[(int)playerIndex].Triggers.Right, deadzone);
            }

            return 0;
        }

        /// <summary>
        /// Passes the motor strengths straight to GamePad.SetVibration for the given pad.
        /// </summary>
        public void Vibration(PlayerIndex index, float lowFreq, float highFreq)
        {
            GamePad.SetVibration(index, lowFreq, highFreq);
        }

        /// <summary>
        /// Returns the first player, from 0 to 3, whose Start action has just been pressed,
        /// skipping any player whose bit is set in skipMask. Returns -1 when none has. Since the
        /// keyboard counts only for player one, pressing Enter returns 0 unless bit 0 is skipped.
        /// </summary>
        public int StartPlayer(int skipMask)
        {
            for (int index = 0; index < 4; index++)
            {
                int bit = (1 << index);

                if ((bit & skipMask) != 0)
                    continue;

                if (this.Debounce((PlayerIndex)index, Inputs.Start))
                    return index;
            }

            return -1;
        }
    }
}
