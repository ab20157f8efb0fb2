/*
 * Builds the instructions menu, a title plus three options, and turns a choice into navigation.
 * CreateMenu fills menuTitle and menuOption, and StateChange maps the chosen index in currentMenu
 * onto a new sub-state that is pushed onto the parent StateManager, leaving this menu beneath it.
 * The option order in CreateMenu must match the case order in StateChange.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;

namespace PokerNight
{
    /// <summary>
    /// Contains Rules, How To Use game controls explanation, 
    /// what each GUI button's purpose is. This is a menu a player can select from
    /// the main menu. This state is fully navigable, though with only three options.
    /// </summary>
    public class InstructionMenuState : BaseMenuState
    {
        public InstructionMenuState(StateManager newParent)
            : base(newParent)
        {
            SetPresence(GamerPresenceMode.WastingTime);
        }

        // This function creates all the menu and menu option objects for this state
        protected override void CreateMenu()
        {
            // The title differs from the options only in using defaultTitleFont, MENU_TITLE_SIZE
            // and TITLE_FONT_COLOR.
            menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateTextOutline(defaultTitleFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE,
                "Instructions", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                Layout.MENU_TITLE_POSITION, asset);

            // The length here sets how many options exist. Option i is placed at
            // Layout.MENU_POSITION[i], so adding a fourth option also needs a fourth position and
            // a matching case in StateChange.
            menuOption = new MenuOption[3];

            menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE,
                "Poker Basics", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                Layout.MENU_POSITION[0], asset);
            menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE,
                "Hands", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                Layout.MENU_POSITION[1], asset);
            menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE,
                "Game Rules", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                Layout.MENU_POSITION[2], asset);
        }

        /// <summary>
        /// Pushing rather than replacing keeps this menu on the stack under the sub-state.
        /// </summary>
        protected override void StateChange()
        {
            // Index 1, "Hands", pushes HandsState. Any currentMenu outside 0 to 2 matches no case,
            // so nothing is pushed and this state stays current.
            switch (currentMenu)
            {
                case 0:
                    parent.Push(new BasicsState(parent));
                    break;
                case 1:
                    parent.Push(new HandsState(parent));
                    break;
                case 2:
                    parent.Push(new RulesState(parent));
                    break;
            }
        }
    }
}
