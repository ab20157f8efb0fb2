/*
 * Builds the net-game menu, a title plus four options, and turns a choice into a pushed screen.
 * CreateMenu fills menuOption in caption order, and StateChange reads currentMenu as an index into
 * that order. Even indices create a session and odd ones find one; the first pair uses PlayerMatch
 * and the second SystemLink. In trial mode no choice is honoured and the purchase screen is pushed
 * instead. Presence is set to looking-for-games as soon as the state is built.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Net;

namespace PokerNight
{
    /// <summary>
    /// Network games: create or find a game over Xbox LIVE or System Link. Network play is for the
    /// full version only, so a trial shows the purchase screen instead.
    /// </summary>
    public class NetworkMenuState : BaseMenuState
    {
        public NetworkMenuState(StateManager newParent)
            : base(newParent)
        {
            SetPresence(GamerPresenceMode.LookingForGames);
        }

        // The four indices here must line up with the cases in StateChange.
        protected override void CreateMenu()
        {
            menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateTextOutline(defaultTitleFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE,
                "Net Game", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                Layout.MENU_TITLE_POSITION, asset);

            string[] captions = { "Create Live Game", "Find Live Game", "Create Link Game", "Find Link Game" };
            // The array length follows the caption count, and each option takes the layout slot of
            // the same index, so Layout.MENU_POSITION needs at least as many entries as there are
            // captions.
            menuOption = new MenuOption[captions.Length];
            for (int i = 0; i < captions.Length; i++)
            {
                menuOption[i] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                    text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE,
                    captions[i], true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                    Layout.MENU_POSITION[i], asset);
            }
        }

        protected override void StateChange()
        {
            // The trial check comes before the switch, so in a trial every option leads to the
            // purchase screen for the gamer who chose it.
            if (Guide.IsTrialMode)
            {
                parent.Push(new PurchaseMenuState(parent, currentGamer.PlayerIndex));
                return;
            }
            // An index outside 0 to 3 matches no case and pushes nothing.
            switch (currentMenu)
            {
                case 0:
                    parent.Push(new CreateGameState(parent, NetworkSessionType.PlayerMatch));
                    break;
                case 1:
                    parent.Push(new FindGameState(parent, NetworkSessionType.PlayerMatch));
                    break;
                case 2:
                    parent.Push(new CreateGameState(parent, NetworkSessionType.SystemLink));
                    break;
                case 3:
                    parent.Push(new FindGameState(parent, NetworkSessionType.SystemLink));
                    break;
            }
        }
    }
}
