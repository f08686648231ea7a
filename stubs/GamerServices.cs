// Stand-in for XNA's Microsoft.Xna.Framework.GamerServices (Xbox LIVE sign-in, Guide, marketplace),
// which MonoGame does not have. Only the members the game calls are here.
// Every pad has a signed-in local profile allowed to buy content. The game answers as a trial (nobody
// has bought it); only a test's own call may change that. The marketplace buys nothing. No system
// overlay exists, so the Guide is never visible, and a message box, which no one can answer here, is
// written to the console and answered at once with the button that lets play go on without a retry.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum MessageBoxIcon
    {
        None,
        Error,
        Warning,
        Alert,
    }

    public class GamerServicesComponent : GameComponent
    {
        public GamerServicesComponent(Game game) : base(game)
        {
        }
    }

    public static class Guide
    {
        private static bool isTrialMode = true;

        public static bool IsVisible { get { return false; } }

        public static bool IsTrialMode
        {
            get { return isTrialMode; }
            set { isTrialMode = value; }
        }

        public static void ShowSignIn(int paneCount, bool onlineOnly)
        {
        }

        public static void ShowMarketplace(PlayerIndex player)
        {
            Console.WriteLine("Marketplace: no store is available here; the game stays a trial.");
        }

        public static IAsyncResult BeginShowMessageBox(PlayerIndex player, string title, string text, IEnumerable<string> buttons, int focusButton, MessageBoxIcon icon, AsyncCallback callback, object state)
        {
            List<string> buttonList = new List<string>(buttons);
            int answer = buttonList.Count > 1 ? 1 : 0;
            Console.WriteLine(title + ": " + text + " [" + buttonList[answer] + "]");
            return new CompletedAsyncResult(answer);
        }

        public static int? EndShowMessageBox(IAsyncResult result)
        {
            return (int)((CompletedAsyncResult)result).Value;
        }
    }

    public class GamerPrivileges
    {
        public bool AllowPurchaseContent { get { return true; } }
    }

    public abstract class Gamer
    {
        private static readonly SignedInGamerCollection signedInGamers = new SignedInGamerCollection();

        public static SignedInGamerCollection SignedInGamers { get { return signedInGamers; } }

        public abstract string Gamertag { get; }
    }

    public class SignedInGamerCollection
    {
        private readonly SignedInGamer[] gamers = new SignedInGamer[4];

        public SignedInGamer this[PlayerIndex index]
        {
            get
            {
                if (gamers[(int)index] == null)
                {
                    gamers[(int)index] = new SignedInGamer(index);
                }
                return gamers[(int)index];
            }
        }
    }

    public class SignedInGamer : Gamer
    {
        private readonly PlayerIndex playerIndex;
        private readonly GamerPrivileges privileges = new GamerPrivileges();

        public SignedInGamer(PlayerIndex playerIndex)
        {
            this.playerIndex = playerIndex;
        }

        // Nobody signs out of a local profile, so this is never raised.
        public static event EventHandler<SignedOutEventArgs> SignedOut { add { } remove { } }

        public override string Gamertag { get { return "Player " + ((int)playerIndex + 1); } }
        public PlayerIndex PlayerIndex { get { return playerIndex; } }
        public GamerPrivileges Privileges { get { return privileges; } }
    }

    public class SignedOutEventArgs : EventArgs
    {
        public SignedInGamer Gamer { get; private set; }
    }
}
