/*
 * Sets the crash page's status-bar icons by game type. The constructor sets the challenge layout,
 * and Reset picks it again from the current game type.
 */
namespace SelteRa
{
    /// <summary>
    /// A menu page that is shown when the game has crashed.
    /// </summary>
    public class MenuPageCrashed : MenuPage
    {
        public MenuPageCrashed()
        {
            Name = null;

            IconMask = MenuStatusbar.IconMasks.BackRetry | MenuStatusbar.IconMasks.BuyGame | MenuStatusbar.IconMasks.SelectChallenge;
        }

        public void Reset()
        {
            // Tutorial gets no third option, Practice offers the main menu, and any other type
            // offers challenge selection.
            if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Tutorial)
            {
                IconMask = MenuStatusbar.IconMasks.BackRetry | MenuStatusbar.IconMasks.BuyGame;
            }
            else if (Program.Game.GameDetails.GameType == GameDetails.GameTypes.Practice)
            {
                IconMask = MenuStatusbar.IconMasks.BackRetry | MenuStatusbar.IconMasks.BuyGame | MenuStatusbar.IconMasks.SelectMainMenu;
            }
            else
            {
                IconMask = MenuStatusbar.IconMasks.BackRetry | MenuStatusbar.IconMasks.BuyGame | MenuStatusbar.IconMasks.SelectChallenge;
            }
        }
    }
}
