/*
 * Builds and draws the game over screen: CreateMenu makes a title, a text panel holding
 * Text.GAMEOVER and a border on the same rules model and position, and Draw lays the border and
 * then the text over the base menu. The screen sets the Game Over presence when it is made and
 * pops itself on a state change.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace PokerNight
{
    /// <summary>
    /// Shown when the local player has too few chips to go on. It has no options; A or B returns
    /// to the menu below.
    /// </summary>
    public class GameoverState : BaseMenuState
    {
        private MenuOption gameover, gameoverBorder;

        public GameoverState(StateManager newParent) : base(newParent)
        {
            // No option is selected, matching the empty option array that CreateMenu sets up.
            currentMenu = -1;

            SetPresence(GamerPresenceMode.GameOver);
        }

        protected override void CreateMenu()
        {
            menuOption = new MenuOption[0];

            menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateTextOutline(defaultTitleFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE, "Game Over", true, Constants.TITLE_FONT_COLOR,
                Color.Black, Vector2.Zero), Layout.MENU_TITLE_POSITION, asset);

            gameover = new MenuOption(asset.LoadModel(AssetManager.MODEL_RULES),
                text.CreateTextOutline(FontType.MENU, Constants.RULES_WIDTH, Constants.RULES_HEIGHT,
                Constants.MENU_FONT_OFFSET, Constants.RULES_FONT_SIZE, Text.GAMEOVER, false,
                Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.GAME_RULES_POSITION, asset);
            gameoverBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_RULES),
                asset.LoadTexture(AssetManager.TEXTURE_RULES_BORDER), Layout.GAME_RULES_POSITION, asset);
        }

        public override void Draw()
        {
            base.Draw();

            // The border and the text are drawn with non-premultiplied blending, then the device
            // goes back to opaque so that draws after this one are not blended.
            graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;

            // The border goes first, so the text panel at the same position is drawn over it.
            gameoverBorder.Draw(viewMatrix, projMatrix, false, false);
            gameover.Draw(viewMatrix, projMatrix, false, false);

            graphics.GraphicsDevice.BlendState = BlendState.Opaque;
        }

        /// <summary>
        /// A leaves the same way B does.
        /// </summary>
        protected override void StateChange()
        {
            PopMenu();
        }
    }
}
