/*
 * Shows the player's saved poker statistics and lets them filter the figures by opponent kind,
 * stake level and currency. CreateMenu builds every label and value as a MenuOption whose texture
 * is text rendered by CreateTextOutline, and three of those options are selector rows whose
 * texture arrays list the choices. Left and right presses go through the base menu handler and
 * then ResetStats. ResetStats reads the three selector indexes, queries the profile once per
 * statistic and swaps in freshly rendered value textures. Draw renders the borders and earnings
 * every frame, and the captions and figures only while the menu timer is stopped.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace PokerNight {
    /// <summary>
    /// Screen state for the statistics menu. Its selector rows are menuOption[0] for opponents,
    /// menuOption[1] for stakes and menuOption[2] for currency, and ResetStats depends on exactly
    /// that order.
    /// </summary>
    public class StatMenuState : BaseMenuState {
        /// <summary>
        /// menuTitles holds the three row captions, gameStats the six figures and statCaptions
        /// their six labels. gameStats and statCaptions are paired by index, so both arrays must
        /// keep the same statistic order.
        /// </summary>
        private MenuOption[] menuTitles, gameStats, statCaptions;
        /// <summary>
        /// statBorder frames the statistics block, and earningsBorder, earningsCaption and earnings
        /// form the earnings line. Of these four, only earnings has its texture replaced by
        /// ResetStats.
        /// </summary>
        private MenuOption statBorder, earningsCaption, earningsBorder, earnings;

        public StatMenuState(StateManager newParent) : base(newParent) {
            SetPresence(GamerPresenceMode.Score);
        }

        /// <summary>
        /// Builds every drawable element once. Captions pass false for the same bool argument that
        /// values and selector choices pass as true.
        /// </summary>
        protected override void CreateMenu() {
            // create main menu title
            menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultTitleFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE, "Play Stats", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_TITLE_POSITION, asset);

            // Row captions are placed from MENU_STAT_CAPTION_POSITION, index for index with the
            // selectors at MENU_STAT_POSITION, so the caption at index 1 sits with the stake
            // selector.
            menuTitles = new MenuOption[3];
            menuTitles[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Opponents:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_STAT_CAPTION_POSITION[0], asset);
            menuTitles[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Stakes:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_STAT_CAPTION_POSITION[1], asset);
            menuTitles[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Currency:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_STAT_CAPTION_POSITION[2], asset);

            // create main menu options
            menuOption = new MenuOption[3];
            // A MenuOption given an array of textures is a selector. ResetStats treats Selected()
            // == 0 here, the first texture, as a game against the computer, and any other index as
            // human opponents.
            menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), new Texture2D[] {
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< Computer >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< Human >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero) },
                Layout.MENU_STAT_POSITION[0], asset);
            // Eleven textures move a marker one step per index along a Low to High bar. ResetStats
            // casts the selected index straight to NSStakeType, so indexes 0 through 10 must line
            // up in order with that enum's values, and any step added here needs a matching enum
            // value.
            menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), new Texture2D[] {
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ◊·········· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ·◊········· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ··◊········ High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ···◊······· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ····◊······ High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ·····◊····· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ······◊···· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ·······◊··· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ········◊·· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ·········◊· High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "Low ··········◊ High", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero) },
                Layout.MENU_STAT_POSITION[1], asset);
            // Currency choices are cast the same way to NSCurrency. The index is also passed to
            // BetTable.CashToString, so picking the third entry gives index 2, which is used both
            // as the profile filter and as the CashToString currency argument.
            menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), new Texture2D[] {
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< $ Dollars >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< € Euros >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< £ Pounds >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, "< ¥ Yen >", true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero) }, 
                Layout.MENU_STAT_POSITION[2], asset);

            // canSlide is set per row: true for the opponent and currency rows, false for the
            // stake bar.
            menuOption[0].canSlide = true;
            menuOption[1].canSlide = false;
            menuOption[2].canSlide = true;

            // The first figures are read with a fixed filter of computer opponents,
            // NSCurrency.DOLLAR and NSStakeType.DIME. They are only replaced with figures for the
            // current selectors once ResetStats runs after a left or right press. The empty-string
            // prefix turns each returned stat into text.
            gameStats = new MenuOption[6];
            gameStats[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "" + profile.GetProfileStat(true, NSCurrency.DOLLAR, NSStakeType.DIME, StatType.SESSIONS), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.STAT_POSITION[0], asset);
            gameStats[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "" + profile.GetProfileStat(true, NSCurrency.DOLLAR, NSStakeType.DIME, StatType.PLAYERS), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.STAT_POSITION[1], asset);
            gameStats[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "" + profile.GetProfileStat(true, NSCurrency.DOLLAR, NSStakeType.DIME, StatType.WON), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.STAT_POSITION[2], asset);
            gameStats[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "" + profile.GetProfileStat(true, NSCurrency.DOLLAR, NSStakeType.DIME, StatType.HANDS), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.STAT_POSITION[3], asset);
            gameStats[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "" + profile.GetProfileStat(true, NSCurrency.DOLLAR, NSStakeType.DIME, StatType.ALL_IN), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.STAT_POSITION[4], asset);
            gameStats[5] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "" + profile.GetProfileStat(true, NSCurrency.DOLLAR, NSStakeType.DIME, StatType.BUSTED), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.STAT_POSITION[5], asset);
            // Labels are created in the same order as gameStats, so reordering one array without
            // the other pairs a label with the wrong figure.
            statCaptions = new MenuOption[6];
            statCaptions[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, " Sessions Played: ", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.STAT_CAPTION_POSITION[0], asset);
            statCaptions[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, " Players Faced:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.STAT_CAPTION_POSITION[1], asset);
            statCaptions[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, " Hands Won:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.STAT_CAPTION_POSITION[2], asset);
            statCaptions[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, " Hands Played:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.STAT_CAPTION_POSITION[3], asset);
            statCaptions[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, " Times All-In:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.STAT_CAPTION_POSITION[4], asset);
            statCaptions[5] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, " Times Busted:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.STAT_CAPTION_POSITION[5], asset);

            // earningsBorder and earnings share MENU_POSITION[5]. Draw renders the border first,
            // so the earnings text lands over it.
            earningsBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_MENU_UNSELECTED), Layout.MENU_POSITION[5], asset);
            earningsCaption = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, " Earnings:", false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.EARNINGS_CAPTION_POSITION, asset);
            // The first earnings text passes 0 and 0 to CashToString as its last two arguments.
            // ResetStats passes the selected currency and stake indexes there instead.
            earnings = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, BetTable.CashToString(profile.GetProfileStat(true, NSCurrency.DOLLAR, NSStakeType.DIME, StatType.EARNINGS), 0,0), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_POSITION[5], asset);
            // statBorder uses the rules model and border texture at GAME_RULES_POSITION, and Draw
            // renders it first, behind the statistics.
            statBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_RULES), asset.LoadTexture(AssetManager.TEXTURE_RULES_BORDER), Layout.GAME_RULES_POSITION, asset);
        }

        /// <summary>
        /// Runs the base handler first, so any selection change it makes is already in place when
        /// ResetStats reads the selectors. The slide sound plays only while the stake row, index 1,
        /// is the current row.
        /// </summary>
        public override void Button_Left_Pressed() {
            base.Button_Left_Pressed();

            if (currentMenu == 1) {
                audio.PlaySound("menu-slide");
            }
            // ResetStats runs on every left press, whichever row is current, so all seven value
            // textures are rendered again even if no selector changed.
            ResetStats();
        }

        /// <summary>
        /// Mirrors Button_Left_Pressed for the other direction, in the same order: base handler,
        /// then sound, then refresh.
        /// </summary>
        public override void Button_Right_Pressed() {
            base.Button_Right_Pressed();

            if (currentMenu == 1) {
                audio.PlaySound("menu-slide");
            }
            ResetStats();
        }
        /// <summary>
        /// Maps the selector indexes to a profile filter and re-renders the six figures and the
        /// earnings text for it. For example, opponents on Human (index 1), stake index 3 and
        /// currency index 1 give aiGame false, (NSStakeType)3 and (NSCurrency)1, and each
        /// GetProfileStat call receives those three values with its own StatType. Only the Texture
        /// of each existing MenuOption is replaced; positions and models set in CreateMenu stay as
        /// they are.
        /// </summary>
        public void ResetStats() {
            bool aiGame = (menuOption[0].Selected() == 0);
            NSStakeType stake = (NSStakeType)menuOption[1].Selected();
            NSCurrency currency = (NSCurrency)menuOption[2].Selected();

            gameStats[0].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "" + profile.GetProfileStat(aiGame, currency, stake, StatType.SESSIONS), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            gameStats[1].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "" + profile.GetProfileStat(aiGame, currency, stake, StatType.PLAYERS), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            gameStats[2].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "" + profile.GetProfileStat(aiGame, currency, stake, StatType.WON), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            gameStats[3].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "" + profile.GetProfileStat(aiGame, currency, stake, StatType.HANDS), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            gameStats[4].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "" + profile.GetProfileStat(aiGame, currency, stake, StatType.ALL_IN), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            gameStats[5].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.CREATE_STAT_SIZE, "" + profile.GetProfileStat(aiGame, currency, stake, StatType.BUSTED), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);

            // Earnings are formatted by BetTable.CashToString with the currency and stake indexes
            // passed as ints, unlike the other six figures, which are shown as plain numbers
            // through string concatenation.
            earnings.Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_OPTION_SIZE, BetTable.CashToString(profile.GetProfileStat(aiGame, currency, stake, StatType.EARNINGS), (int)currency, (int)stake), true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
        }

        /// <summary>
        /// Draws after the base screen, then switches to non-premultiplied alpha blending and
        /// read-only depth for these textured panels. Since none of them writes depth, each later
        /// draw in this method blends over the earlier ones where they overlap.
        /// </summary>
        public override void Draw() {
            base.Draw();

            graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;

            // The borders and the earnings line are drawn every frame, even while the menu timer
            // runs.
            statBorder.Draw(viewMatrix, projMatrix, false, false);
            earningsBorder.Draw(viewMatrix, projMatrix, false, false);
            earnings.Draw(viewMatrix, projMatrix, false, false);
            earningsCaption.Draw(viewMatrix, projMatrix, false, false);

            // Row captions, figures and stat labels are hidden while menuTimer is running and
            // appear once it stops. The null checks skip any slot that holds no option.
            if (!menuTimer.IsRunning) {
                for (int i = 0; i < menuTitles.Length; i++) {
                    if (menuTitles[i] != null) {
                        menuTitles[i].Draw(viewMatrix, projMatrix, false, false);
                    }
                }

                for (int i = 0; i < gameStats.Length; i++) {
                    if (gameStats[i] != null) {
                        gameStats[i].Draw(viewMatrix, projMatrix, false, false);
                    }
                }

                for (int i = 0; i < statCaptions.Length; i++) {
                    if (statCaptions[i] != null) {
                        statCaptions[i].Draw(viewMatrix, projMatrix, false, false);
                    }
                }
            }

            // Restores blending off and depth writes on so later drawing is not affected.
            graphics.GraphicsDevice.BlendState = BlendState.Opaque;
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
        }

        /// <summary>
        /// Overridden with an empty body, so nothing runs on a state change and the base
        /// implementation is not invoked.
        /// </summary>
        protected override void StateChange() {
        }

        /// <summary>
        /// The A button is overridden to do nothing on this screen, so the base A handling never
        /// runs here.
        /// </summary>
        public override void Button_A_Pressed() { }
    }
}
