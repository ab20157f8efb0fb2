using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace PokerNight
{
    /// <summary>
    /// Loading screen: a chip spins over the star field while the asset manager finishes loading,
    /// then the title screen is pushed. Only the assets AssetManager pre-loads are drawn here.
    /// </summary>
    public class StartState : BaseState
    {
        private MenuOption starBackground;
        private MenuOption loading;
        private Model chip;
        private Matrix[] transforms;
        private float spin;
        private bool started;

        public StartState(StateManager newParent) : base(newParent)
        {
            SetPresence(GamerPresenceMode.AtMenu);
            starBackground = new MenuOption(asset.LoadModel(AssetManager.MODEL_SKY_BACKGROUND), asset.LoadTexture(AssetManager.TEXTURE_STAR_BACKGROUND), Layout.SKY_POSITION, asset);
            loading = new MenuOption(asset.LoadModel(AssetManager.MODEL_MENU), text.CreateTextOutline(defaultTitleFont, Constants.MENU_OPTION_WIDTH, Constants.MENU_OPTION_HEIGHT, Constants.MENU_FONT_OFFSET, Constants.MENU_TITLE_SIZE, "Loading...", true, Constants.TITLE_FONT_COLOR, Color.Black, Vector2.Zero), Layout.PRESS_START_POSITION, asset);

            chip = asset.LoadModel(AssetManager.MODEL_LOAD_CHIP);
            transforms = new Matrix[chip.Bones.Count];
            chip.CopyAbsoluteBoneTransformsTo(transforms);
            // The chip uses the chip shader, lit as the chip trays are.
            foreach (ModelMesh mesh in chip.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    effect.Parameters["Lamp0Pos"].SetValue(Constants.LIGHT_POSITION);
                    effect.Parameters["Lamp0Color"].SetValue(Constants.LIGHT_COLOR);
                }
            }
        }

        public override void Draw()
        {
            viewMatrix = Matrix.CreateFromQuaternion(camera.getRotation()) * Matrix.CreateTranslation(-camera.getPosition());

            graphics.GraphicsDevice.BlendState = BlendState.NonPremultiplied;
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;
            starBackground.Draw(viewMatrix, projMatrix, false, false);
            loading.Draw(viewMatrix, projMatrix, false, false);
            graphics.GraphicsDevice.BlendState = BlendState.Opaque;
            graphics.GraphicsDevice.DepthStencilState = DepthStencilState.Default;

            // The menu camera looks down the Y axis, so the flat chip faces it and turns about Z.
            foreach (ModelMesh mesh in chip.Meshes)
            {
                foreach (Effect effect in mesh.Effects)
                {
                    Matrix world = transforms[mesh.ParentBone.Index] * Matrix.CreateRotationZ(spin) * Matrix.CreateScale(4f);
                    effect.Parameters["WorldXf"].SetValue(world);
                    effect.Parameters["WorldITXf"].SetValue(Matrix.Transpose(Matrix.Invert(world)));
                    effect.Parameters["WvpXf"].SetValue(world * viewMatrix * projMatrix);
                    effect.Parameters["ViewIXf"].SetValue(Matrix.Invert(viewMatrix));
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Loads a step each frame; once everything is loaded the title screen is pushed, once.
        /// After a sign-out the assets are already loaded, so it is pushed at once.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
            spin += (float)gameTime.ElapsedGameTime.TotalSeconds * MathHelper.Pi;
            asset.LoadIncremental();
            if (!started && asset.IsLoaded())
            {
                started = true;
                parent.Push(new TitleState(parent));
            }
        }
    }
}
