using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace PokerNight
{
    public class CreditsState : BaseMenuState
    {
        /// <summary>
        /// Display-only items assigned in CreateMenu; Draw uses all of them, so CreateMenu must
        /// have run before the first Draw.
        /// </summary>
        private MenuOption credits, website, copyright, reserved;
        private MenuOption music1, music2, music3;

        public CreditsState(StateManager newParent) : base(newParent)
        {
            // No entry is highlighted; -1 lies outside the empty option array built in CreateMenu.
            currentMenu = -1;
            showShadows = false;

            // Sets the gamer presence shown to other players through GamerServices.
            SetPresence(GamerPresenceMode.WatchingCredits);
        }

        protected override void CreateMenu()
        {
            // Zero entries: none of the credit lines below are placed in menuOption, so they stay
            // out of the menu's option list.
            menuOption = new MenuOption[0];

            // The title uses the title font, size and color. The credit lines below share
            // defaultFont, INSTRUCTION_FONT_SIZE and MENU_FONT_COLOR, and all of them are rendered
            // as outlined text with Color.Black as the second color.
            menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                text.CreateTextOutline(defaultTitleFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                                Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE, "Credits", true,
                                Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_TITLE_POSITION, asset);

            // The logo is an image, not text, so it loads the title model and the logo texture
            // directly instead of rendering a string.
            credits = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), asset.LoadTexture(AssetManager.TEXTURE_LOGO),
                                        Layout.CREDITS_POSITION, asset);

            website = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                                Constants.MENU_FONT_OFFSET, Constants.INSTRUCTION_FONT_SIZE, Text.WEBSITE, true,
                                Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.WEBSITE_POSITION, asset);

            copyright = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                                Constants.MENU_FONT_OFFSET, Constants.INSTRUCTION_FONT_SIZE, Text.COPYRIGHT, true,
                                Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.COPYRIGHT_POSITION, asset);

            reserved = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                                Constants.MENU_FONT_OFFSET, Constants.INSTRUCTION_FONT_SIZE, Text.RESERVED, true,
                                Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.RESERVED_POSITION, asset);

            music1 = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                                Constants.MENU_FONT_OFFSET, Constants.INSTRUCTION_FONT_SIZE, Text.MUSIC_1, true,
                                Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MUSIC_1_POSITION, asset);

            music2 = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                                Constants.MENU_FONT_OFFSET, Constants.INSTRUCTION_FONT_SIZE, Text.MUSIC_2, true,
                                Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MUSIC_2_POSITION, asset);

            music3 = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                                Constants.MENU_FONT_OFFSET, Constants.INSTRUCTION_FONT_SIZE, Text.MUSIC_3, true,
                                Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MUSIC_3_POSITION, asset);

        }

        public override void Draw()
        {
            base.Draw();

            // The credit items are drawn with non-premultiplied alpha blending so the transparent
            // areas of their textures blend. The device is then set back to Opaque so later draws
            // in the frame do not keep blending.
            graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;

                credits.Draw(viewMatrix, projMatrix, false, false);
                website.Draw(viewMatrix, projMatrix, false, false);
                copyright.Draw(viewMatrix, projMatrix, false, false);
                reserved.Draw(viewMatrix, projMatrix, false, false);

                music1.Draw(viewMatrix, projMatrix, false, false);
                music2.Draw(viewMatrix, projMatrix, false, false);
                music3.Draw(viewMatrix, projMatrix, false, false);

            graphics.GraphicsDevice.BlendState = BlendState.Opaque;
        }

        /// <summary>
        /// Hides the cursor, since there is nothing to point at.
        /// </summary>
        protected override bool ShowCursor()
        {
            return false;
        }

        /// <summary>
        /// Empty override: the base class's StateChange behavior does not run for this screen.
        /// </summary>
        protected override void StateChange()
        {
        }

        #region Button Pressed

        /// <summary>
        /// These empty overrides replace the base button handling, so pressing A, left or right
        /// does nothing here.
        /// </summary>
        public override void Button_A_Pressed()
        {
        }

        public override void Button_Left_Pressed()
        {
        }

        public override void Button_Right_Pressed()
        {
        }

        #endregion
    }
}
