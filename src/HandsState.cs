/*
 * Shows a scrollable list of poker hand names from Text.HAND, six rows at a time, next to a panel
 * picturing the highlighted hand. The six MenuOption slots stay at fixed Layout positions while
 * minMenu and maxMenu mark which list entries they show, so entry i is drawn in slot i - minMenu.
 * Each navigation handler moves currentMenu, adjusts that window, then calls ResetMenu to relabel
 * the slots and reload the picture.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PokerNight
{
    public class HandsState : BaseMenuState
    {
        /// <summary>
        /// Indices into Text.HAND of the first and last visible entries; every handler keeps
        /// maxMenu - minMenu at most 5 so the window fits the six slots.
        /// </summary>
        private int minMenu, maxMenu;
        /// <summary>
        /// Picture for the highlighted hand, retextured by ResetMenu; rankBorder keeps a fixed
        /// border texture at the same position.
        /// </summary>
        private MenuOption rankings;
        private MenuOption rankBorder;

        public HandsState(StateManager newParent)
            : base(newParent)
        {
            menuTitle = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU),
                text.CreateTextOutline(defaultTitleFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE,
                "Hands", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Layout.MENU_TITLE_POSITION, asset);

            menuOption = new MenuOption[6];
            menuOption[0] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[0], asset);
            menuOption[1] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[1], asset);
            menuOption[2] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[2], asset);
            menuOption[3] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[3], asset);
            menuOption[4] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[4], asset);
            menuOption[5] = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), Layout.MENU_POSITION[5], asset);

            // Starts on the first hand with the window over entries 0 to 5, so ResetMenu here
            // reads Text.HAND[0] through Text.HAND[5] and needs at least six entries.
            currentMenu = 0;
            minMenu = 0;
            maxMenu = 5;

            //Add some flair, and have cards that corresponds to that specific hand ranking.
            rankings = new MenuOption(asset.LoadModel(AssetManager.MODEL_RULES), Layout.GAME_RULES_POSITION, asset);
            rankBorder = new MenuOption(asset.LoadModel(AssetManager.MODEL_RULES), asset.LoadTexture(AssetManager.TEXTURE_RULES_BORDER), Layout.GAME_RULES_POSITION, asset);

            ResetMenu();
            SetPresence(GamerPresenceMode.WastingTime);
        }

        public override void Draw()
        {
            base.Draw();

            // Non-premultiplied blending lets the panel textures show transparency; the border
            // goes first so the picture sits on top, then opaque is restored for later drawing.
            graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;

            rankBorder.Draw(viewMatrix, projMatrix, false, false);
            rankings.Draw(viewMatrix, projMatrix, false, false);

            graphics.GraphicsDevice.BlendState = BlendState.Opaque;
        }

        protected override void DrawMenu()
        {
            // Subtracting minMenu maps each visible entry to its slot, e.g. window 3..8 draws
            // entry 3 in slot 0; the highlight pulses using glowAmount or its complement depending
            // on glowIn.
            for (int i = minMenu; i <= maxMenu; ++i)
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

            if (showShadows)
            {
                for (int i = 0; i < 6; ++i)
                {
                    if (menuOption[i].Texture == null)
                        unselected.Draw(viewMatrix, projMatrix, Layout.MENU_POSITION[i], 0.5f);
                }
            }
        }

        protected override void DrawRotatingMenu()
        {
            Matrix world;

            // Rotation about X follows elapsed transition time: rotating out runs from 0 to -120
            // degrees, rotating in from 90 down to 0, so halfway through rotating in gives 45
            // degrees.
            if (rotateOut)
                world = Matrix.CreateRotationX(-MathHelper.ToRadians((float)menuTimer.ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER * 120));
            else
                world = Matrix.CreateRotationX(MathHelper.PiOver2 - MathHelper.ToRadians((float)menuTimer.ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER * 90));

            for (int i = minMenu; i <= maxMenu; ++i)
            {
                if (menuOption[i - minMenu].Texture != null)
                {
                    if (i == currentMenu)
                    {
                        // During the transition the highlight is drawn at full alpha with no
                        // pulse, and only the selected label passes true last.
                        selected.Draw(world, viewMatrix, projMatrix, menuOption[i - minMenu].position, 1);
                        menuOption[i - minMenu].Draw(world, viewMatrix, projMatrix, false, true);
                    }
                    else
                    {
                        unselected.Draw(world, viewMatrix, projMatrix, menuOption[i - minMenu].position, 1);
                        menuOption[i - minMenu].Draw(world, viewMatrix, projMatrix, false, false);
                    }
                }
            }

            if (showShadows)
            {
                for (int i = 0; i < 6; ++i)
                {
                    if (menuOption[i].Texture == null)
                        unselected.Draw(world, viewMatrix, projMatrix, Layout.MENU_POSITION[i], 0.5f);
                }
            }
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        /// <summary>
        /// Rebuilds the label of every visible entry so a window shift shows at once, then loads
        /// the picture for currentMenu.
        /// </summary>
        public void ResetMenu()
        {
            for (int i = minMenu; i <= maxMenu; ++i)
            {
                menuOption[i - minMenu].Texture = text.CreateTextOutline(defaultFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.GAME_LIST_FONT_SIZE,
                    Text.HAND[i], true, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero);
            }

            rankings.Texture = asset.LoadHandString(currentMenu);
        }

        public override void Button_Down_Pressed()
        {
            audio.PlaySound("menu-slide");
            // Past the last entry wraps to the top with the first six visible; otherwise stepping
            // below the window slides it down one. With ten entries, window 0..5 and current 5,
            // Down gives current 6 and window 1..6; from current 9, window 4..9, it wraps to 0,
            // window 0..5.
            ++currentMenu;

            if (currentMenu >= Text.HAND.Length)
            {
                currentMenu = 0;
                minMenu = currentMenu;
                maxMenu = Text.HAND.Length - 1;

                if (maxMenu >= 6)
                    maxMenu = 5;
            }

            if (currentMenu > maxMenu)
            {
                ++minMenu;
                ++maxMenu;
            }

            ResetMenu();
        }

        public override void Button_Up_Pressed()
        {
            audio.PlaySound("menu-slide");
            // Mirrors Button_Down_Pressed: above the first entry wraps to the last with the window
            // ending there, clamped to start at 0; stepping above the window slides it up one.
            --currentMenu;

            if (currentMenu < 0)
            {
                currentMenu = Text.HAND.Length - 1;
                maxMenu = currentMenu;
                minMenu = currentMenu - 5;

                if (minMenu < 0)
                    minMenu = 0;
            }

            if (currentMenu < minMenu)
            {
                --minMenu;
                --maxMenu;
            }

            ResetMenu();
        }

        public override void Button_Left_Trigger_Pressed()
        {
            audio.PlaySound("menu-slide");

            // First press jumps to the top visible entry; a second pages up six, clamped at 0,
            // opening six rows from there. With ten entries, window 4..9 and current 4, it reaches
            // -2, clamps to 0, window 0..5.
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

                if (maxMenu >= Text.HAND.Length)
                    maxMenu = Text.HAND.Length - 1;
            }

            ResetMenu();
        }

        public override void Button_Right_Trigger_Pressed()
        {
            audio.PlaySound("menu-slide");

            // First press jumps to the bottom visible entry; a second pages down six, clamped to
            // the last entry, which ends the window. With ten entries, window 0..5 and current 5,
            // it reaches 11, clamps to 9, window 4..9.
            if (currentMenu != maxMenu)
            {
                currentMenu = maxMenu;
            }
            else
            {
                currentMenu += 6;

                if (currentMenu >= Text.HAND.Length)
                    currentMenu = Text.HAND.Length - 1;

                maxMenu = currentMenu;
                minMenu = currentMenu - 5;

                if (minMenu < 0)
                    minMenu = 0;
            }

            ResetMenu();
        }

        /// <summary>
        /// Left, Right and A do nothing on this screen, and a state change adds no extra work.
        /// </summary>
        public override void Button_Left_Pressed() { }
        public override void Button_Right_Pressed() { }
        protected override void StateChange() { }
        public override void Button_A_Pressed() { }
    }
}
