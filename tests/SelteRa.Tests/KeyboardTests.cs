/*
 * Checks ActionInput's keyboard mapping on the shared game by setting its current and previous
 * keyboard states by hand, with no frame run. Enter counts as Start only for player one, and
 * Debounce reports a press only on its first frame.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SelteRa;
using Xunit;

namespace SelteRa.Tests
{
    public class KeyboardTests
    {
        [Fact]
        public void EnterIsStartForPlayerOneOnlyOnThePress()
        {
            GameMain game = GameRunner.Game;
            ActionInput input = game.ActionInput;
            game.OldKeyboardState = new KeyboardState();
            game.KeyboardState = new KeyboardState(Keys.Enter);

            // Debounce is true only when the key is down now and was up in the old state; IsDown
            // only needs it down now.
            Assert.True(input.Debounce(PlayerIndex.One, ActionInput.Inputs.Start));
            Assert.False(input.Debounce(PlayerIndex.Two, ActionInput.Inputs.Start));
            Assert.True(input.IsDown(PlayerIndex.One, ActionInput.Inputs.Start));

            // Held into the next frame, as Game.Update rolls the state over: no new press.
            input.DebounceAll();
            // After DebounceAll, Enter still held no longer counts as a new press, though it is
            // still down.
            Assert.False(input.Debounce(PlayerIndex.One, ActionInput.Inputs.Start));
            Assert.True(input.IsDown(PlayerIndex.One, ActionInput.Inputs.Start));
            // Both states are cleared so that Enter is not left held for later tests on the shared
            // game.
            game.KeyboardState = new KeyboardState();
            game.OldKeyboardState = new KeyboardState();
        }
    }
}
