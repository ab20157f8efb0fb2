/*
 * Shows a poker basics help screen: a list of topics from Text.BASICS, six at a time, beside a
 * rules panel for the highlighted topic. minMenu and maxMenu mark the range of topic indices on
 * screen, and topic i is drawn in slot i - minMenu. Each button handler moves currentMenu and that
 * range, then calls ResetMenu to rebuild the labels and panel. The settled menu is drawn with a
 * pulsing highlight, and the rotating menu is drawn during transitions.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
#endregion

namespace PokerNight
{
    public class BasicsState : BaseMenuState
    {
        /// <summary>
        /// First and last topic indices in the visible range, spanning at most six entries; each
        /// button handler keeps currentMenu inside them.
        /// </summary>
        int minMenu;
        int maxMenu;

        /// <summary>
        /// basics shows the text for the highlighted topic; basicsBorder uses the same model and
        /// position with a border texture.
        /// </summary>
        MenuOption basics;
        MenuOption basicsBorder;

        public BasicsState(StateManager newParent)
            : base(newParent)
        {
            showShadows = true;

            menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateTextOutline(BaseState.defaultTitleFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT,
                    Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE, "Poker Basics", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero),
                    Layout.MENU_TITLE_POSITION, asset);

            // Six fixed slots, one per visible row; ResetMenu assigns their labels.
            menuOption = new MenuOption[6];
            menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[0], asset);
            menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[1], asset);
            menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[2], asset);
            menuOption[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[3], asset);
            menuOption[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[4], asset);
            menuOption[5] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[5], asset);

            currentMenu = 0;
            minMenu = 0;
            maxMenu = 5;

            basics = new MenuOption(asset.LoadModel(AssetManager.MODEL_RULES), Layout.GAME_RULES_POSITION, asset);
            basicsBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_RULES), asset.LoadTexture(AssetManager.TEXTURE_RULES_BORDER), Layout.GAME_RULES_POSITION, asset);

            ResetMenu();
            SetPresence(GamerPresenceMode.WastingTime);
        }

        public override void Draw()
        {
            base.Draw();

            // The border is drawn before the panel so the text lies on top, both with
            // non-premultiplied blending, and blending is then set back to Opaque for later
            // drawing.
            graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;

            basicsBorder.Draw(viewMatrix, projMatrix, false, false);
            basics.Draw(viewMatrix, projMatrix, false, false);

            graphics.GraphicsDevice.BlendState = BlendState.Opaque;

        }
        protected override void DrawMenu()
        {
            // The highlighted row's backdrop uses glowAmount or its complement depending on
            // glowIn, so its opacity runs the other way in each phase and the highlight pulses.
            for (int i = minMenu; i <= maxMenu; i++)
            {
                if (menuOption[i - minMenu].Texture != null)
                {
                    if (i == currentMenu)
                    {
                        if (glowIn)
                            selected.Draw(viewMatrix, projMatrix, menuOption[i - minMenu].position, false, glowAmount);
                        else            
                            selected.Draw(viewMatrix, projMatrix, menuOption[i - minMenu].position, false, 1 - glowAmount);

                        menuOption[i - minMenu].Draw(viewMatrix, projMatrix, false, false);
                    }
                    else
                    {
                        unselected.Draw(viewMatrix, projMatrix, menuOption[i - minMenu].position, 1);
                        menuOption[i - minMenu].Draw(viewMatrix, projMatrix, false, false);
                    }
                }
            }
            // Slots without a label get a half-opacity backdrop as a placeholder.
            if (showShadows)
            {
                for (int i = 0; i < 6; i++)
                {
                    if (menuOption[i].Texture == null)
                    {
                        unselected.Draw(viewMatrix, projMatrix, Layout.MENU_POSITION[i], 0.5f);
                    }
                }
            }
        }

        protected override void DrawRotatingMenu()
        {
            Matrix localTransform;

            // Rotating in, the angle about X falls from 90 degrees at elapsed time 0 to 0 at
            // MENU_TRANSITION_TIMER; rotating out, it goes from 0 to -120 degrees over the same
            // time.
            if (!rotateOut)
            {
                localTransform = Matrix.CreateRotationX(MathHelper.PiOver2 -
                    MathHelper.ToRadians(menuTimer.ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER * 90));
            }
            else
            {
                localTransform = Matrix.CreateRotationX(-MathHelper.ToRadians(menuTimer.ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER * 120));
            }
            for (int i = minMenu; i <= maxMenu; i++)
            {
                if (menuOption[i - minMenu].Texture != null)
                {
                    // During rotation the highlight is drawn at full opacity instead of pulsing.
                    if (i == currentMenu)
                    {                       
                        selected.Draw(localTransform, viewMatrix, projMatrix, menuOption[i - minMenu].position, 1);
                        menuOption[i - minMenu].Draw(localTransform, viewMatrix, projMatrix, false, true);
                    }
                    else
                    {
                        unselected.Draw(localTransform, viewMatrix, projMatrix, menuOption[i - minMenu].position, 1);
                        menuOption[i - minMenu].Draw(localTransform, viewMatrix, projMatrix, false, false);
                    }
                }
            }
            if (showShadows)
            {
                for (int i = 0; i < 6; i++)
                {
                    if (menuOption[i].Texture == null)
                    {
                        unselected.Draw(localTransform, viewMatrix, projMatrix, Layout.MENU_POSITION[i], 0.5f);
                    }
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }
        /// <summary>
        /// Rebuilds the label of every visible topic and loads the panel for currentMenu; each
        /// handler calls it last so the screen matches the new position.
        /// </summary>
        public void ResetMenu()
        {
            for (int i = minMenu; i <= maxMenu; i++)
            {
                menuOption[i - minMenu].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET,
                    Constants.GAME_LIST_FONT_SIZE, Text.BASICS[i], true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            }
            basics.Texture = asset.LoadBasicString(currentMenu);
        }
        #region Button Functions

        /// <summary>
        /// Leaving the bottom of the visible range slides it down one; going past the last topic
        /// wraps to 0 and shows the first six topics, or fewer if the list is shorter. With ten
        /// topics, going from 5 to 6 gives range 1 to 6, and going from 9 gives 0 with range 0 to
        /// 5.
        /// </summary>
        public override void Button_Down_Pressed()
        {
            audio.PlaySound("menu-slide");
            currentMenu++;

            if (currentMenu >= Text.BASICS.Length)
            {
                currentMenu = 0;
                minMenu = currentMenu;
                maxMenu = Text.BASICS.Length - 1;
                if (maxMenu >= 6)
                    maxMenu = 5;
            }

            if (currentMenu > maxMenu)
            {
                minMenu++;
                maxMenu++;
            }
            ResetMenu();
        }

        /// <summary>
        /// Mirrors the down handler: below 0 it wraps to the last topic with the range ending
        /// there, so ten topics give current 9 and range 4 to 9, with the start clamped at 0.
        /// </summary>
        public override void Button_Up_Pressed()
        {
            audio.PlaySound("menu-slide");
            currentMenu--;

            if (currentMenu < 0)
            {
                currentMenu = Text.BASICS.Length - 1;
                maxMenu = currentMenu;
                minMenu = currentMenu - 5;

                if (minMenu < 0)
                    minMenu = 0;
            }

            if (currentMenu < minMenu)
            {
                minMenu--;
                maxMenu--;
            }
            ResetMenu();
        }

        /// <summary>
        /// The first press jumps to the top of the range; a press already at the top pages back
        /// six, clamped at 0. With ten topics, at 4 in range 4 to 9, this gives current 0 and range
        /// 0 to 5.
        /// </summary>
        public override void Button_Left_Trigger_Pressed()
        {
            audio.PlaySound("menu-slide");

            if (currentMenu != minMenu)
            {
                currentMenu = minMenu;
            }
            else
            {
                currentMenu -= 6;

                if (currentMenu < 0)
                    currentMenu = 0;

                minMenu = currentMenu;
                maxMenu = currentMenu + 5;

                if (maxMenu >= Text.BASICS.Length)
                    maxMenu = Text.BASICS.Length - 1;
            }

            ResetMenu();
        }

        /// <summary>
        /// The first press jumps to the bottom of the range; a press already there pages forward
        /// six, clamped to the last topic, with the range ending there. With ten topics, at 5 in
        /// range 0 to 5, 11 is clamped to 9 and the range becomes 4 to 9.
        /// </summary>
        public override void Button_Right_Trigger_Pressed()
        {
            audio.PlaySound("menu-slide");

            if (currentMenu != maxMenu)
            {
                currentMenu = maxMenu;
            }
            else
            {
                currentMenu += 6;

                if (currentMenu >= Text.BASICS.Length)
                    currentMenu = Text.BASICS.Length - 1;

                maxMenu = currentMenu;
                minMenu = currentMenu - 5;

                if (minMenu < 0)
                    minMenu = 0;
            }

            ResetMenu();
        }

        /// <summary>
        /// Left, right and A do nothing on this screen; paging is done with the triggers.
        /// </summary>
        public override void Button_Left_Pressed()
        {
        }

        public override void Button_Right_Pressed()
        {
        }

        #endregion

        protected override void StateChange()
        {
        }

        public override void Button_A_Pressed()
        {
        }
    }
}
