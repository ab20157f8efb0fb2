/*
 * Shows the title screen, with a star background, a logo and a "Press Start" prompt that fades in
 * and out on a one-second cycle, while menu music plays. Update reads input first, then flips the
 * fade direction and restarts the stopwatch each time a full second has passed. Draw turns the
 * elapsed time into the prompt's alpha. The first gamepad that newly presses Start or A moves on
 * to storage selection if a gamer is signed in on that pad; otherwise the sign-in guide is opened.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using System.Diagnostics;

namespace PokerNight
{
    public class SelectState : BaseState
    {
        private Stopwatch timer;
        private MenuOption logo;
        private MenuOption title;
        private MenuOption titleBackground;
        private Boolean fadeIn;
        public SelectState(StateManager newParent) : base(newParent)
        {
            timer = new Stopwatch();
            timer.Start();
            fadeIn = true;
            SetPresence(GamerPresenceMode.AtMenu);
            logo = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), asset.LoadTexture(AssetManager.TEXTURE_TITLE), Layout.INSTRUCTION_POSITION, asset);
            title = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultTitleFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE, "Press Start", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Layout.PRESS_START_POSITION, asset);
            titleBackground = new MenuOption(asset.LoadModel(AssetManager.MODEL_SKY_BACKGROUND), asset.LoadTexture(AssetManager.TEXTURE_STAR_BACKGROUND), Layout.SKY_POSITION, asset);
            camera = new Camera(new Vector3(0, 0, 60), Quaternion.CreateFromYawPitchRoll(0, (float)Math.PI / 2.0f, 0), true);
            audio.PlayMusic("track-menu");
        }

        public override void Draw()
        {
            // An orbit camera builds its view from its rotation and negated position; other
            // cameras use a look-at along their heading.
            if (camera.isOrbit)
            {
                viewMatrix = Matrix.CreateFromQuaternion(camera.getRotation()) * Matrix.CreateTranslation(-camera.getPosition());
            }
            else
            {
                viewMatrix = Matrix.CreateLookAt(camera.getPosition(), camera.getPosition() + camera.getHeading(), camera.getUp());
            }
            // Non-premultiplied blending lets the fading prompt blend by alpha, and read-only
            // depth keeps these layered quads from hiding each other; both states are reset to the
            // defaults afterwards so later drawing is unaffected.
            graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;
            titleBackground.Draw(viewMatrix, projMatrix, false, false);
            logo.Draw(viewMatrix, projMatrix, false, false);
            if (fadeIn)
            {
                // Alpha rises with elapsed time: 250 ms gives 0.25.
                title.Draw(viewMatrix, projMatrix, false, timer.ElapsedMilliseconds / 1000.0f);
            } 
            else
            {
                // Alpha falls instead: 250 ms gives 0.75.
                title.Draw(viewMatrix, projMatrix, false, 1 - timer.ElapsedMilliseconds / 1000.0f);
            }
            graphics.GraphicsDevice.BlendState = BlendState.Opaque;
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
        }

        public override void Update(GameTime gameTime)
        {
            HandleInput(gameTime);
            if (timer.ElapsedMilliseconds >= 1000)
            {
                timer.Reset();
                timer.Start();
                fadeIn = !fadeIn;
            }
        }

        public override void HandleInput(GameTime gameTime)
        {
            if (!parent.Game.IsActive)
            {
                return;
            }
            // Checks the four gamepad slots in order.
            for (int i = 0; i < 4; i++)
            {
                currentGamepadState = input.GetCurrentGamePadState((PlayerIndex)(i));
                lastGamepadState = input.GetLastGamePadState((PlayerIndex)(i));
                // Button down now but up last frame means a fresh press, so holding a button does
                // not fire again each frame.
                if ((currentGamepadState.IsButtonDown(Buttons.Start) && lastGamepadState.IsButtonUp(Buttons.Start)) || (currentGamepadState.IsButtonDown(Buttons.A) && lastGamepadState.IsButtonUp(Buttons.A)))
                {
                    audio.PlaySound("confirm");
                    // The gamer signed in on the pressing pad is passed on.
                    if (Gamer.SignedInGamers[(PlayerIndex)i] != null)
                    {
                        parent.Push(new StorageState(parent, Gamer.SignedInGamers[(PlayerIndex)i]));
                    }
                    else if (!Guide.IsVisible)
                    {
                        // Opened only when the guide is not already showing; asks for one sign-in
                        // pane, not limited to online profiles.
                        Guide.ShowSignIn(1, false);
                    }
                    // Stops after the first pad that pressed, so one press causes one action.
                    break;
                }
            }
        }
    }
}
