/*
 * Shows the title logo fading in over one second, holding it for one second, then fading it out
 * over one second before pushing the selection screen. A single stopwatch drives both methods:
 * Update moves fadeState on and restarts the timer each time a full second has passed, and Draw
 * turns the elapsed milliseconds into the logo's alpha for the current phase. The star field is
 * static, so it is loaded once and shared by later title screens.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using System.Diagnostics;

namespace PokerNight
{
    /// <summary>
    /// Title state.
    /// </summary>
    public class TitleState : BaseState
    {
        Stopwatch timer;
        /// <summary>
        /// Phase of the title: 0 fades in, 1 holds and 2 fades out.
        /// </summary>
        int fadeState;
        MenuOption menuOption;
        protected static MenuOption starBackground;             // The star field

        //constructor
        public TitleState(StateManager newParent): base(newParent)
        {
            fadeState = 0;
            timer = new Stopwatch();
            timer.Start();

            SetPresence(GamerPresenceMode.AtMenu);

            menuOption = new MenuOption(asset.LoadModel(AssetManager.MODEL_TITLE), asset.LoadTexture(AssetManager.TEXTURE_LOGO), Layout.INSTRUCTION_POSITION, asset);
            // Only the first title screen loads the star field.
            if (starBackground == null)
                starBackground = new MenuOption(asset.LoadModel(AssetManager.MODEL_SKY_BACKGROUND), asset.LoadTexture(AssetManager.TEXTURE_STAR_BACKGROUND), Layout.SKY_POSITION, asset);   // The star field texture
        }

        //draw
        public override void Draw()
        {
            if (camera.isOrbit)
                viewMatrix = Matrix.CreateFromQuaternion(camera.getRotation()) * Matrix.CreateTranslation(-camera.getPosition());
            else
                viewMatrix = Matrix.CreateLookAt(camera.getPosition(), camera.getPosition() + camera.getHeading(), camera.getUp());

            graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;                                //Enable alpha testing
            // Depth is tested but not written while the translucent layers draw.
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;

            if (starBackground != null)                                                                 //If there is a star field backgroud
                starBackground.Draw(viewMatrix, projMatrix, false, false);                              //Draw it

            switch (fadeState)
            {
                case 0:     // Fade In
                    // Alpha rises with the timer, so at 250 ms the logo draws at 0.25.
                    menuOption.Draw(viewMatrix, projMatrix, false, (float)timer.ElapsedMilliseconds / 1000f);
                    break;
                case 1:     // Main Screen
                default:
                    menuOption.Draw(viewMatrix, projMatrix, false, 1f);
                    break;
                case 2:     // Fade Out
                    // Alpha falls with the timer, so at 250 ms the logo draws at 0.75.
                    menuOption.Draw(viewMatrix, projMatrix, false, 1f - (float)timer.ElapsedMilliseconds / 1000f);
                    break;
            }

            // Puts the device back to opaque, depth-writing drawing for whatever draws next.
            graphics.GraphicsDevice.BlendState = BlendState.Opaque;                               //Turn off alpha testing
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;
        }

        //update
        public override void Update(GameTime gameTime)
        {
            // The timer restarts at each phase change, so each phase gets its own second.
            if (timer.ElapsedMilliseconds >= 1000)                          //Give some time for fading
            {
                timer.Reset();                                              //Restart timer
                timer.Start();
                
                switch (fadeState)
                {
                    case 0:     // Fade In
                        fadeState++;
                        break;
                    case 1:     // Main Screen
                        fadeState++;
                        break;
                    case 2:     // Fade Out
                        // The timer stops just after its reset, so elapsed time stays near zero
                        // and this branch does not fire again.
                        timer.Stop();
                        parent.Push(new SelectState(parent));      //Display next screen

                        break;
                }
            }
        }
    }
}
