/*
 * Provides the shared behaviour of the 3D menu screens: it draws a sky, an optional logo, a title,
 * a cancel prompt and a column of option panels, moves a cursor with the gamepad, and animates the
 * panels rotating in or out. EnterState and LeaveState restart menuTimer. While the timer runs,
 * Draw uses DrawRotatingMenu and Update skips input. Once the timer passes
 * Constants.MENU_TRANSITION_TIMER, Update stops it and acts on the popMenu or pushMenu flag set by
 * the B or A handler, calling PopMenu or the subclass's StateChange. Panel models and textures are
 * static, so menu instances share one loaded set.
 */
using System.Diagnostics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace PokerNight
{
    public abstract class BaseMenuState : BaseState
    {
        /// <summary>
        /// Optional title panel; Draw skips it when null, which is what the base CreateMenu leaves.
        /// </summary>
        protected MenuOption menuTitle;
        /// <summary>
        /// Option panels in display order; the index into this array is the cursor position held in
        /// currentMenu.
        /// </summary>
        protected MenuOption[] menuOption;
        /// <summary>
        /// Per-menu replacement for the shared cancel caption; when null, Draw falls back to
        /// cancelTextDefault.
        /// </summary>
        protected MenuOption cancelText;

        /// <summary>
        /// Runs only during a rotate-in or rotate-out transition; IsRunning is what switches Draw
        /// to the rotating path and blocks input in Update.
        /// </summary>
        protected Stopwatch menuTimer;

        /// <summary>
        /// Cursor index into menuOption; -1 turns off the cursor moves and their sounds, though A
        /// and B still start a transition.
        /// </summary>
        protected int currentMenu;
        protected bool showLogo;
        protected bool showShadows;
        protected bool showCancel;
        protected bool rotateOut;
        /// <summary>
        /// These say which action Update takes once the transition finishes: popMenu calls PopMenu,
        /// pushMenu calls StateChange. EnterState and LeaveState clear both.
        /// </summary>
        protected bool popMenu, pushMenu;
        /// <summary>
        /// glowAmount climbs by MENU_GLOW_INCREMENT per Update; glowIn picks whether the selected
        /// panel fades in (alpha glowAmount) or out (alpha 1 - glowAmount), and it flips each time
        /// glowAmount passes MENU_GLOW_RESET.
        /// </summary>
        protected bool glowIn;
        protected float glowAmount;

        /// <summary>
        /// Shared panel backgrounds; selected is drawn behind the option at currentMenu, unselected
        /// behind the rest and in the empty shadow slots.
        /// </summary>
        protected static MenuOption selected, unselected;
        protected static MenuOption logo;
        protected static MenuOption cancelButton;
        protected static MenuOption cancelTextDefault;
        protected static MenuOption skyBackground;

        public BaseMenuState(StateManager newParent)
            : base(newParent)
        {
            camera = new Camera(new Vector3(0, 0, 60), Quaternion.CreateFromYawPitchRoll(0, MathHelper.PiOver2, 0), true);

            // CreateMenu is virtual, so a subclass override runs here, before that subclass's own
            // constructor body has set its fields.
            CreateMenu();
            currentMenu = 0;
            showCancel = true;
            showLogo = false;
            showShadows = false;
            rotateOut = false;
            popMenu = false;
            pushMenu = false;

            menuTimer = new Stopwatch();

            // The first menu constructed loads the static assets and later ones reuse them; the
            // check covers four of them, and cancelButton and cancelTextDefault are created in the
            // same block.
            if (selected == null || unselected == null || logo == null || skyBackground == null)
            {
                selected = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_MENU_SELECTED), Vector3.Zero, asset);
                unselected = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), asset.LoadTexture(AssetManager.TEXTURE_MENU_UNSELECTED), Vector3.Zero, asset);
                logo = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), asset.LoadTexture(AssetManager.TEXTURE_TITLE), Layout.MENU_LOGO_POSITION, asset);
                cancelButton = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU_BUTTON), asset.LoadTexture(AssetManager.TEXTURE_BUTTON_B), Layout.CANCEL_BUTTON_POSITION, asset);
                // The default cancel caption is rendered to a texture through the text service
                // instead of being loaded as an asset.
                cancelTextDefault = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), 
                                                   text.CreateTextOutline(defaultFont,
                                                                          Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET,
                                                                          Constants.MENU_OPTION_SIZE, 
                                                                          " Go Back",
                                                                          false, Constants.MENU_FONT_COLOR, Color.Black, Vector2.Zero),
                                                   Layout.CANCEL_TEXT_POSITION, asset);
                skyBackground = new MenuOption(asset.LoadModel(AssetManager.MODEL_SKY_BACKGROUND), asset.LoadTexture(AssetManager.TEXTURE_SKY_BACKGROUND), 
                                               Layout.SKY_POSITION, asset);
            }
        }

        /// <summary>
        /// Called by Update when a push transition started by Button_A_Pressed finishes; subclasses
        /// change the state stack here.
        /// </summary>
        protected abstract void StateChange();

        /// <summary>
        /// Restarts the timer with rotateOut false so the panels rotate in, and resets the pulse so
        /// the highlight fades in from zero.
        /// </summary>
        public override void EnterState()
        {
            glowAmount = 0f;
            glowIn = true;
            rotateOut = false;
            pushMenu = false; popMenu = false;
            menuTimer.Reset();
            menuTimer.Start();
        }
        /// <summary>
        /// Does the same reset as EnterState but with rotateOut true; it clears both pop and push
        /// flags, so callers must set the flag they want after calling it.
        /// </summary>
        public override void LeaveState()
        {
            glowAmount = 0f;
            glowIn = true;
            rotateOut = true;
            pushMenu = false; popMenu = false;
            menuTimer.Reset();
            menuTimer.Start();
        }

        protected virtual bool ShowCursor()
        {
            return true;
        }

        protected virtual void CreateMenu()
        {
            menuTitle = null;
            menuOption = new MenuOption[0];
        }

        public override void Draw()
        {
            // The view matrix is rebuilt each frame from the camera: rotate, then translate by the
            // negated position.
            viewMatrix = Matrix.CreateFromQuaternion(camera.getRotation()) *
                         Matrix.CreateTranslation(-camera.getPosition());
            // Non-premultiplied blending with read-only depth lets the translucent panels overlay
            // each other, so the draw order below (sky, logo, title, cancel, options) decides the
            // layering.
            graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;

            // Draw sky for menu background
            if(skyBackground != null)
                skyBackground.Draw(viewMatrix, projMatrix, false, false);

            // Draw logo for menu
            if (showLogo)
                logo.Draw(viewMatrix, projMatrix, false, false);

            // Draw menu title if possible
            if (menuTitle != null)
                menuTitle.Draw(viewMatrix, projMatrix, false, false);

            // Draw cancel button
            if (showCancel)
            {
                cancelButton.Draw(viewMatrix, projMatrix, false, 1f);
                if (cancelText == null)
                    cancelTextDefault.Draw(viewMatrix, projMatrix, false, 1f);
                else
                    cancelText.Draw(viewMatrix, projMatrix, false, 1f);
            }

            // Draw menu rotation during state transition
            if(menuTimer.IsRunning)
                DrawRotatingMenu();
            else
                DrawMenu();

            // Blending is turned back off and depth writes back on for drawing after the menu.
            graphics.GraphicsDevice.BlendState = BlendState.Opaque;
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
        }

        protected virtual void DrawMenu()
        {
            // Null entries are skipped, leaving a gap at that slot.
            for (int i = 0; i < menuOption.Length; i++)
            {
                if (menuOption[i] != null)
                {
                    if (i == currentMenu)
                    {
                        // The highlight alpha rises from 0 while glowIn is set and falls from 1
                        // after it flips, which gives a pulse.
                        if (glowIn)
                            selected.Draw(viewMatrix, projMatrix, menuOption[i].position, false, glowAmount);
                        else
                            selected.Draw(viewMatrix, projMatrix, menuOption[i].position, false, 1f - glowAmount);
                        menuOption[i].Draw(viewMatrix, projMatrix, false, false);
                    }
                    else
                    {
                        unselected.Draw(viewMatrix, projMatrix, menuOption[i].position, 1f);
                        menuOption[i].Draw(viewMatrix, projMatrix, false, false);
                    }
                }
            }

            if (showShadows)
            {
                // Fills the unused slots up to six with faint panels: with four options, slots 4
                // and 5 get a half-alpha unselected panel at Layout.MENU_POSITION.
                for (int i = menuOption.Length; i < 6; i++)
                {
                    unselected.Draw(viewMatrix, projMatrix, Layout.MENU_POSITION[i], 0.5f);
                }
            }
        }

        protected virtual void DrawRotatingMenu()
        {
            Matrix rotateX;
            // Rotate-in starts at a quarter turn and shrinks toward zero; rotate-out grows from
            // zero toward -120 degrees. When the elapsed time equals MENU_TRANSITION_TIMER the
            // fraction is 1, so rotate-in ends flat and rotate-out ends at -120 degrees.
            if (!rotateOut)
                rotateX = Matrix.CreateRotationX(MathHelper.PiOver2 -
                    MathHelper.ToRadians(menuTimer.ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER * 90f));
            else
                rotateX = Matrix.CreateRotationX(-MathHelper.ToRadians(menuTimer.ElapsedMilliseconds / Constants.MENU_TRANSITION_TIMER * 120f));

            for (int i = 0; i < menuOption.Length; i++)
            {
                if (menuOption[i] != null)
                {
                    if (i == currentMenu)
                    {
                        selected.Draw(rotateX, viewMatrix, projMatrix, menuOption[i].position, 1f);
                        menuOption[i].Draw(rotateX, viewMatrix, projMatrix, false, true);
                    }
                    else
                    {
                        unselected.Draw(rotateX, viewMatrix, projMatrix, menuOption[i].position, 1f);
                        menuOption[i].Draw(rotateX, viewMatrix, projMatrix, false, false);
                    }
                }
            }
            if (showShadows)
            {
                for (int i = menuOption.Length; i < 6; i++)
                {
                    unselected.Draw(rotateX, viewMatrix, projMatrix, Layout.MENU_POSITION[i], 0.5f);
                }
            }
        }

        // Shared menu update call that calls other methods
        public override void Update(GameTime gameTime)
        {
            // The pulse advances once per Update call, so its speed follows the update rate, not
            // wall time.
            glowAmount += Constants.MENU_GLOW_INCREMENT;
            if (glowAmount > Constants.MENU_GLOW_RESET)
            {
                glowAmount = 0f;
                glowIn = !glowIn;
            }
            // At the end of a transition, stopping the timer switches Draw back to DrawMenu; pop
            // takes precedence if both flags were set.
            if (menuTimer.ElapsedMilliseconds >= Constants.MENU_TRANSITION_TIMER)
            {
                // Detect which animation was playing and perform correct action
                menuTimer.Stop();
                if (popMenu)
                    PopMenu();
                else if (pushMenu)
                    StateChange();
            }
            // Input is ignored while a transition plays; because this check follows the stop
            // above, input resumes on the same frame the timer stops.
            if (!menuTimer.IsRunning)
                HandleInput(gameTime);
        }

        // Shared menu buttons for all menu states
        public override void Button_Left_Trigger_Pressed()
        {
            // The left trigger jumps the cursor to the first option, and the right trigger jumps
            // it to the last.
            if (currentMenu != -1)
            {
                audio.PlaySound("menu-slide");
                currentMenu = 0;
            }
        }
        public override void Button_Right_Trigger_Pressed()
        {
            if (currentMenu != -1)
            {
                audio.PlaySound("menu-slide");
                currentMenu = menuOption.Length - 1;
            }
        }
        public override void Button_A_Pressed()
        {
            // The sound plays only when a cursor exists, but the push transition starts either
            // way.
            if (currentMenu != -1)
                audio.PlaySound("confirm");

            // LeaveState clears both flags, so pushMenu has to be set after it.
            LeaveState();
            popMenu = false; pushMenu = true;
        }
        public override void Button_Down_Pressed()
        {
            if (currentMenu != -1)
            {
                audio.PlaySound("menu-slide");
                // The cursor wraps: with three options, Down from index 2 goes to 0.
                currentMenu++;
                if (currentMenu >= menuOption.Length)
                    currentMenu = 0;
            }
        }
        public override void Button_Up_Pressed()
        {
            if (currentMenu != -1)
            {
                audio.PlaySound("menu-slide");
                // The cursor wraps: with three options, Up from 0 goes to 2.
                currentMenu--;
                if (currentMenu < 0)
                    currentMenu = menuOption.Length - 1;
            }
        }
        public override void Button_Left_Pressed()
        {
            if (currentMenu != -1)
            {
                // Left and Right change the selected option's value through Prev and Next; the
                // slide sound plays only if the option reports canSlide.
                if (menuOption[currentMenu].canSlide)
                    audio.PlaySound("menu-slide");
                menuOption[currentMenu].Prev();
            }
        }

        public override void Button_Right_Pressed()
        {
            if (currentMenu != -1)
            {
                if (menuOption[currentMenu].canSlide)
                    audio.PlaySound("menu-slide");
                menuOption[currentMenu].Next();
            }
        }
        public override void Button_B_Pressed()
        {
            // Starts the rotate-out transition; PopMenu runs when it finishes.
            audio.PlaySound("cancel");
            LeaveState();
            popMenu = true; pushMenu = false;
        }

        public virtual void PopMenu()
        {
            // Marks each signed-in gamer as at a menu before returning to the previous state.
            SetPresence(GamerPresenceMode.AtMenu);
            parent.Pop();
        }
    }
}
