using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace PokerNight
{
    /// <summary>
    /// The game itself: owns the graphics device, the managers (each a component registered as the
    /// service its interface names) and the state manager, which runs the screens.
    /// </summary>
    public class Game1 : Game
    {
        GraphicsDeviceManager graphics;
        StateManager stateManager;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            // AssetManager loads from several threads at once, so loads go through one lock.
            Content = new SharedContentManager(Services);
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// Adds the managers in the order they need each other; the state manager comes last, since
        /// its first screen reads every service.
        /// </summary>
        protected override void Initialize()
        {
            Layout.SetAspectRatio(GraphicsDevice.Viewport.AspectRatio);

            InputManager input = new InputManager(this);
            TextManager text = new TextManager(this);
            AssetManager asset = new AssetManager(this);
            AudioManager audio = new AudioManager(this);
            ProfileManager profile = new ProfileManager(this);

            Components.Add(input);
            Components.Add(text);
            Components.Add(asset);
            Components.Add(audio);
            Components.Add(profile);
            Components.Add(new GamerServicesComponent(this));

            Services.AddService(typeof(IInputInterface), input);
            Services.AddService(typeof(ITextInterface), text);
            Services.AddService(typeof(IAssetInterface), asset);
            Services.AddService(typeof(IAudioInterface), audio);
            Services.AddService(typeof(IProfileInterface), profile);

            stateManager = new StateManager(this);
            Components.Add(stateManager);
            stateManager.AllowInvites();

            base.Initialize();
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Constants.BACKGROUND_COLOR);
            base.Draw(gameTime);
        }

        /// <summary>
        /// A content manager whose loads may come from several threads.
        /// </summary>
        class SharedContentManager : ContentManager
        {
            public SharedContentManager(GameServiceContainer services)
                : base(services) { }

            public override T Load<T>(string assetName)
            {
                lock (this)
                {
                    return base.Load<T>(assetName);
                }
            }
        }
    }
}
