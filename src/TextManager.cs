using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.GamerServices;

namespace PokerNight
{
    /// <summary>
    /// Text Manager loads fonts and renders text into a texture buffer.
    /// </summary>
    class TextManager : GameComponent, ITextInterface
    {
        SpriteFont[] fonts;

        //Constructor
        public TextManager(Game game)
            : base(game)
        {
        }

        //Load Fonts
        public override void Initialize()
        {
            // Every CreateText method indexes this array by FontType, so none of them may run
            // before Initialize has filled it. Each FontType used must cast to 0, 1 or 2.
            fonts = new SpriteFont[3];
            fonts[(int)FontType.TUFFY] = Game.Content.Load<SpriteFont>(@".\Fonts\tuffy");
            fonts[(int)FontType.WHITE_RABBIT] = Game.Content.Load<SpriteFont>(@".\Fonts\rabbit");
            fonts[(int)FontType.MENU] = Game.Content.Load<SpriteFont>(@".\Fonts\menu");

            // The fonts load before base.Initialize, so they are ready by the time anything else
            // in the component initialises.
            base.Initialize();
        }

        /// <summary>
        /// Not really doing anything yet
        /// </summary>
        /// <param name="gameTime"></param>
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        /// <summary>
        /// Create a basic text texture
        /// </summary>
        /// <param name="font">The sprite font to be used</param>
        /// <param name="width">Text texture width</param>
        /// <param name="height">Text texture height</param>
        /// <param name="scale">Text texture size scale</param>
        /// <param name="text">Text to be output (no carriage returns)</param>
        /// <param name="centered">Center text</param>
        /// <param name="color">Text color</param>
        /// <returns></returns>
        public Texture2D CreateText(FontType font, int width, int height, float scale, string text, bool centered, Color color)
        {
            // A zero offset leaves the text exactly where the centering or left alignment puts it.
            return CreateText(font, width, height, scale, text, centered, color, Vector2.Zero);
        }

        /// <summary>
        /// Create a basic text texture
        /// </summary>
        /// <param name="font">The sprite font to be used</param>
        /// <param name="width">Text texture width</param>
        /// <param name="height">Text texture height</param>
        /// <param name="scale">Text texture size scale</param>
        /// <param name="text">Text to be output (no carriage returns)</param>
        /// <param name="centered">Center text</param>
        /// <param name="color">Text color</param>
        /// <param name="offset">Offset the text drawing</param>
        /// <returns></returns>
        public Texture2D CreateText(FontType font, int width, int height, float scale, string text, bool centered, Color color, Vector2 offset)
        {
            // This builds a new texture on each call; the caller owns the texture it gets back.
            // The current render target and blend state are saved so the caller's drawing carries
            // on where it left off once the caption is done.
            RenderTarget2D textTarget = new RenderTarget2D(Game.GraphicsDevice, width, height, false, SurfaceFormat.Color, DepthFormat.None, Game.GraphicsDevice.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);
            RenderTargetBinding[] oldRenderTarget = Game.GraphicsDevice.GetRenderTargets();
            BlendState oldBlend = Game.GraphicsDevice.BlendState;

            // The target has no depth buffer, so a caption texture larger than the back buffer can
            // still be drawn to.

            Game.GraphicsDevice.SetRenderTarget(textTarget);
            // The transparent clear means only glyph pixels carry alpha when the texture is
            // blended into the scene later.
            Game.GraphicsDevice.Clear(Color.Transparent);
            SpriteBatch spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            // Begin gets the device's own depth and rasterizer states and the old blend state is set
            // again after End, so building a caption never changes those settings of the frame.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, null, Game.GraphicsDevice.DepthStencilState, Game.GraphicsDevice.RasterizerState);

            if (centered)
            {
                // The origin is half the measured text plus the offset, so the text's centre lands
                // on the texture's centre. A positive offset moves the text up and left, because
                // the origin is subtracted from the position. Take a 256x64 texture and text
                // measuring 100x30 at scale 1: position (128,32) with origin (50,15) starts the
                // glyphs at (78,17).
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(width / 2f, height / 2f), color, 0f, fonts[(int)font].MeasureString(text) / 2f + offset, scale, SpriteEffects.None, 0f);
            }
            else
            {
                // Left aligned: only half the text height goes into the origin, so the text starts
                // at x = 0 and is centred vertically.
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(0, height / 2f), color, 0f, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2f) + offset, scale, SpriteEffects.None, 0f);
            }

            spriteBatch.End();
            spriteBatch.Dispose();

            Game.GraphicsDevice.BlendState = oldBlend;
            // The previous target is set again so drawing goes on where it was; the render target
            // is itself the texture returned.
            Game.GraphicsDevice.SetRenderTargets(oldRenderTarget);

            return textTarget;
        }

        /// <summary>
        /// Create a text texture with a text colored shadow below and to the right.
        /// </summary>
        /// <param name="font">The sprite font to be used</param>
        /// <param name="width">Text texture width</param>
        /// <param name="height">Text texture height</param>
        /// <param name="shadowOffset">Draw shadow offset</param>
        /// <param name="scale">Text texture size scale</param>
        /// <param name="text">Text to be output (no carriage returns)</param>
        /// <param name="centered">Center text</param>
        /// <param name="color">Text color</param>
        /// <param name="shadowColor">Shdow text color</param>
        /// <param name="offset">Offset the text drawing</param>
        /// <returns></returns>
        public Texture2D CreateTextShadow(FontType font, int width, int height, float shadowOffset, float scale, string text, bool centered, Color color, Color shadowColor, Vector2 offset)
        {
            RenderTarget2D textTarget = new RenderTarget2D(Game.GraphicsDevice, width, height, false, SurfaceFormat.Color, DepthFormat.None, Game.GraphicsDevice.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);
            RenderTargetBinding[] oldRenderTarget = Game.GraphicsDevice.GetRenderTargets();
            BlendState oldBlend = Game.GraphicsDevice.BlendState;


            Game.GraphicsDevice.SetRenderTarget(textTarget);
            Game.GraphicsDevice.Clear(Color.Transparent);
            SpriteBatch spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            // Deferred sorting keeps the draw order, so whatever is drawn later sits on top.
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, null, Game.GraphicsDevice.DepthStencilState, Game.GraphicsDevice.RasterizerState);
            if (centered)
            {
                // The shadow is drawn first so the main text covers it. Its position moves by
                // -shadowOffset in x and +shadowOffset in y, which is left and down on screen.
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(width / 2f - shadowOffset, height / 2f + shadowOffset), shadowColor, 0f, fonts[(int)font].MeasureString(text) / 2f + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(width / 2f, height / 2f), color, 0f, fonts[(int)font].MeasureString(text) / 2f + offset, scale, SpriteEffects.None, 0f);
            }
            else
            {
                // The shadow copy starts at a negative x, so any part of it left of the texture
                // edge is clipped.
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(0 - shadowOffset, height / 2f + shadowOffset), shadowColor, 0f, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2f) + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(0, height / 2f), color, 0f, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2f) + offset, scale, SpriteEffects.None, 0f);
            }

            spriteBatch.End();
            spriteBatch.Dispose();

            Game.GraphicsDevice.BlendState = oldBlend;
            Game.GraphicsDevice.SetRenderTargets(oldRenderTarget);

            return textTarget;
        }

        /// <summary>
        /// Create a text texture with a text colored outline.
        /// </summary>
        /// <param name="font">The sprite font to be used</param>
        /// <param name="width">Text texture width</param>
        /// <param name="height">Text texture height</param>
        /// <param name="outline">Outline size</param>
        /// <param name="scale">Text texture size scale</param>
        /// <param name="text">Text to be output (no carriage returns)</param>
        /// <param name="centered">Center text</param>
        /// <param name="color">Text color</param>
        /// <param name="outlineColor">Outline text color</param>
        /// <param name="offset">Offset the text drawing</param>
        /// <returns></returns>
        public Texture2D CreateTextOutline(FontType font, int width, int height, float outline, float scale, string text, bool centered, Color color, Color outlineColor, Vector2 offset)
        {
            RenderTarget2D textTarget = new RenderTarget2D(Game.GraphicsDevice, width, height, false, SurfaceFormat.Color, DepthFormat.None, Game.GraphicsDevice.PresentationParameters.MultiSampleCount, RenderTargetUsage.PreserveContents);
            RenderTargetBinding[] oldRenderTarget = Game.GraphicsDevice.GetRenderTargets();
            BlendState oldBlend = Game.GraphicsDevice.BlendState;


            Game.GraphicsDevice.SetRenderTarget(textTarget);
            Game.GraphicsDevice.Clear(Color.Transparent);
            SpriteBatch spriteBatch = new SpriteBatch(Game.GraphicsDevice);
            spriteBatch.Begin(SpriteSortMode.Deferred, BlendState.NonPremultiplied, null, Game.GraphicsDevice.DepthStencilState, Game.GraphicsDevice.RasterizerState);
            // Scaling by about sin 45° puts the diagonal copies at the same distance, outline,
            // from the text as the copies on the axes. An outline of 2 gives about 1.414 on each
            // axis.
            float cos45 = outline * .707f;

            if (centered)
            {
                // Eight outline copies go down first: four on the axes, then four on the
                // diagonals. The real text is drawn last so it sits above all of them.
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(width / 2f - outline, height / 2f), outlineColor, 0f, fonts[(int)font].MeasureString(text) / 2f + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(width / 2f, height / 2f + outline), outlineColor, 0f, fonts[(int)font].MeasureString(text) / 2f + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(width / 2f + outline, height / 2f), outlineColor, 0f, fonts[(int)font].MeasureString(text) / 2f + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(width / 2f, height / 2f - outline), outlineColor, 0f, fonts[(int)font].MeasureString(text) / 2f + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(width / 2f - cos45, height / 2f + cos45), outlineColor, 0f, fonts[(int)font].MeasureString(text) / 2f + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(width / 2f - cos45, height / 2f - cos45), outlineColor, 0f, fonts[(int)font].MeasureString(text) / 2f + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(width / 2f + cos45, height / 2f + cos45), outlineColor, 0f, fonts[(int)font].MeasureString(text) / 2f + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(width / 2f + cos45, height / 2f - cos45), outlineColor, 0f, fonts[(int)font].MeasureString(text) / 2f + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(width / 2f, height / 2f), color, 0f, fonts[(int)font].MeasureString(text) / 2f + offset, scale, SpriteEffects.None, 0f);
            }
            else
            {
                // The left-aligned outline copies follow the same eight offsets, and the copies at
                // negative x are partly clipped at the texture edge.
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(0 - outline, height / 2f), outlineColor, 0f, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2f) + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(0, height / 2f + outline), outlineColor, 0f, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2f) + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(0 + outline, height / 2f), outlineColor, 0f, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2f) + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(0, height / 2f - outline), outlineColor, 0f, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2f) + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(0 - cos45, height / 2f + cos45), outlineColor, 0f, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2f) + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(0 - cos45, height / 2f - cos45), outlineColor, 0f, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2f) + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(0 + cos45, height / 2f + cos45), outlineColor, 0f, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2f) + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(0 + cos45, height / 2f - cos45), outlineColor, 0f, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2f) + offset, scale, SpriteEffects.None, 0f);
                spriteBatch.DrawString(fonts[(int)font], text, new Vector2(0, height / 2f), color, 0f, new Vector2(0, fonts[(int)font].MeasureString(text).Y / 2f) + offset, scale, SpriteEffects.None, 0f);
            }

            spriteBatch.End();
            spriteBatch.Dispose();

            Game.GraphicsDevice.BlendState = oldBlend;
            Game.GraphicsDevice.SetRenderTargets(oldRenderTarget);

            return textTarget;
        }
    }
}
