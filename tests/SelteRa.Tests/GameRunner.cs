using System;
using System.IO;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using SelteRa;

namespace SelteRa.Tests
{
    /// <summary>
    /// One game for the whole test run, started as Program.Main starts it and booted to the title.
    /// Frames are stepped the way Game.Update steps them, with the pad and keyboard states the test
    /// gives written into the game's own state arrays. Saves go to a temporary folder.
    /// </summary>
    public static class GameRunner
    {
        public static readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "selteratests-" + Environment.ProcessId);
        private static GameMain game;

        public static GameMain Game
        {
            get
            {
                if (game == null)
                {
                    Environment.SetEnvironmentVariable("SELTERA_SAVE_DIR", SaveFolder);
                    game = new GameMain();
                    typeof(GameMain).Assembly.GetType("SelteRa.Program").GetField("game", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, game);
                    while (game.GameState == null || game.GameState.Mode != GameState.Modes.Title)
                    {
                        game.RunOneFrame();
                    }
                }
                return game;
            }
        }

        /// <summary>
        /// Steps frames with nothing pressed until the condition holds; false if it never does.
        /// Each frame also gives the save thread a moment.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int frames = 2000)
        {
            for (int i = 0; i < frames; i++)
            {
                if (condition())
                {
                    return true;
                }
                Frame(Pad());
                System.Threading.Thread.Sleep(2);
            }
            return false;
        }

        /// <summary>
        /// The main menu, as a player reaches it: from the title with Enter, else from the game.
        /// </summary>
        public static void MainMenu()
        {
            GameMain g = Game;
            if (g.GameState.Mode == GameState.Modes.Title)
            {
                Press(Keys.Enter);
                WaitFor(() => g.GameState.Mode == GameState.Modes.Frontend);
            }
            else
            {
                g.EntryFrontEnd();
            }
            Frame(Pad());
        }

        /// <summary>
        /// Moves the active option of the page shown to the given one with the arrow keys.
        /// </summary>
        public static void Choose(int option, Keys previous = Keys.Up, Keys next = Keys.Down)
        {
            MenuPage page = Page;
            for (int i = 0; i < 20 && page.ActiveOption != option; i++)
            {
                Press(page.ActiveOption < option ? next : previous);
            }
        }

        /// <summary>
        /// From the main menu, as a player picks them: a game type, helicopter 1, a room and, for
        /// a challenge, the challenge; then waits for the first frame of the game.
        /// </summary>
        public static void StartGame(MenuPageMain.Items type, int room = 0, int challenge = 0)
        {
            MainMenu();
            Choose((int)type);
            Press(Keys.Space);
            Choose(0, Keys.Left, Keys.Right);
            Press(Keys.Space);
            if (type != MenuPageMain.Items.Tutorial)
            {
                Choose(room, Keys.Left, Keys.Right);
                Press(Keys.Space);
            }
            if (type == MenuPageMain.Items.PlayChallenge)
            {
                Choose(challenge);
                Press(Keys.Space);
            }
        }

        /// <summary>
        /// Selects an item of the page shown, which asks a question, and answers Yes.
        /// </summary>
        public static void ChooseAndConfirm(int item)
        {
            Choose(item);
            Press(Keys.Space);
            Xunit.Assert.Equal(Menu.MenuPages.MessageBox, Game.Menu.MenuPageIndex);
            Choose((int)MenuPageMessageBox.Items.Yes, Keys.Left, Keys.Right);
            Press(Keys.Space);
        }

        public static bool InSubMode(GameState.SubModes subMode)
        {
            return Game.GameState.Mode == GameState.Modes.Game && Game.GameState.SubMode == subMode;
        }

        /// <summary>
        /// Runs the body as the full game (bought), then the trial again with no cheat on.
        /// </summary>
        public static void FullGame(Action body)
        {
            Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode = false;
            try
            {
                body();
            }
            finally
            {
                foreach (CheatCode.Code code in Game.CheatCode.Codes)
                {
                    code.Enabled = false;
                }
                Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode = true;
            }
        }

        public static MenuPage Page
        {
            get { return (MenuPage)typeof(Menu).GetField("menupage", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Game.Menu); }
        }

        public static GamePadState Pad(params Buttons[] buttons)
        {
            return new GamePadState(Vector2.Zero, Vector2.Zero, 0.0f, 0.0f, buttons);
        }

        public static GamePadState Sticks(Vector2 left, Vector2 right, params Buttons[] buttons)
        {
            return new GamePadState(left, right, 0.0f, 0.0f, buttons);
        }

        /// <summary>
        /// One update at 60 frames a second: pad one in the given state, keys down for player one.
        /// </summary>
        public static void Frame(GamePadState pad, params Keys[] keys)
        {
            GameMain g = Game;
            SelteRa.Game.updateTimeScale = 1.0f / 60.0f;
            for (int i = 0; i < 4; i++)
            {
                g.GamePadState[i] = i == 0 ? pad : new GamePadState();
            }
            g.KeyboardState = new KeyboardState(keys);
            switch (g.GameState.Mode)
            {
                case GameState.Modes.Title:
                    g.UpdateTitle();
                    break;
                case GameState.Modes.Frontend:
                    g.UpdateFrontend();
                    break;
                case GameState.Modes.Game:
                    g.UpdateGame();
                    break;
            }
            for (int i = 0; i < 4; i++)
            {
                g.OldGamePadState[i] = g.GamePadState[i];
            }
            g.OldKeyboardState = g.KeyboardState;
        }

        /// <summary>
        /// Draws the screen of the mode shown, as Game.Draw does.
        /// </summary>
        public static void Draw()
        {
            GameMain g = Game;
            g.DefaultRenderState();
            switch (g.GameState.Mode)
            {
                case GameState.Modes.Title:
                    g.DrawTitle();
                    break;
                case GameState.Modes.Frontend:
                    g.DrawFrontend();
                    break;
                case GameState.Modes.Game:
                    g.DrawGame();
                    break;
            }
        }

        public static void Frames(int count, GamePadState pad, params Keys[] keys)
        {
            for (int i = 0; i < count; i++)
            {
                Frame(pad, keys);
            }
        }

        /// <summary>
        /// A press: one frame down, one frame up.
        /// </summary>
        public static void Press(params Keys[] keys)
        {
            Frame(Pad(), keys);
            Frame(Pad());
            Draw();
        }

        public static void Press(Buttons button)
        {
            Frame(Pad(button));
            Frame(Pad());
        }
    }
}
