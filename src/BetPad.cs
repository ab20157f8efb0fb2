using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PokerNight
{
	/// <summary>
	/// This derived class of the Pad class specifically handles
    /// betting and wagering actions that occur in Video Poker and Hold'em.
	/// This class handles glow animation and drawing buttons relevant
    /// to betting. This class can handle drawing a 2D texture above the
    /// pad. It is safer to use a 2D texture, as a 3D object pokes through
    /// the menu GUI.
	/// </summary>
	public class BetPad : Pad
	{
        #region Members
        /// <summary>
        /// Static value to keep track of how long to glow a button
        /// </summary>
		private static int MAX_COUNT = 10;

        /// <summary>
        /// Private value to keep track of how long to glow a button
        /// </summary>
		private int drawCount;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor sets the bet model textures and calls base constructor
        /// </summary>
        /// <param name="asset">IAssetManager object used to make calls to load assets</param>
        /// <param name="newText">Module interface with which to pass to other modules in the game for text</param>
        /// <param name="projMatrix">A Matrix representing the projection matrix to draw with</param>
		public BetPad(IAssetInterface asset, ITextInterface newText, Matrix projMatrix) :
			base(asset, newText, projMatrix)
		{
			// Label order must match button order: 0 is +Bet, 1 is -Bet, 2 is -5x and 3 is +5x.
			// Each label is drawn with the button at the same index.
			actionModels[0].texture = text.CreateTextOutline(Constants.GAME_FONT, 512, 384, 6.0f, 1.0f, "+ Bet",
				true, Microsoft.Xna.Framework.Color.White, Microsoft.Xna.Framework.Color.Black, Vector2.Zero);
			actionModels[1].texture = text.CreateTextOutline(Constants.GAME_FONT, 512, 384, 6.0f, 1.0f, "- Bet",
				true, Microsoft.Xna.Framework.Color.White, Microsoft.Xna.Framework.Color.Black, Vector2.Zero);
			actionModels[2].texture = text.CreateTextOutline(Constants.GAME_FONT, 512, 384, 6.0f, 1.0f, "-5x Bet",
				true, Microsoft.Xna.Framework.Color.White, Microsoft.Xna.Framework.Color.Black, Vector2.Zero);
			actionModels[3].texture = text.CreateTextOutline(Constants.GAME_FONT, 512, 384, 6.0f, 1.0f, "+5x Bet",
				true, Microsoft.Xna.Framework.Color.White, Microsoft.Xna.Framework.Color.Black, Vector2.Zero);
		}
        #endregion

        #region Drawing
        /// <summary>
        /// Draws each button on the pad with various states depending on whether buttons are selected or visible
        /// </summary>
        /// <param name="viewMatrix">Matrix representing the view matrix to use for relative positioning in 3D space</param>
		public override void Draw(Matrix viewMatrix)
		{
			for (int i = 0; i < buttonModels.Length; ++i)
			{
				if (types[i] == Type.SELECTED)
				{
					drawCount++;
					// The lerp amount is 1 - drawCount/10. For example, drawCount 1 gives 0.9,
					// which is near glowMax, and drawCount 10 gives 0, which is glowMin[i]. So the
					// glow fades over ten draws.
					buttonModels[i].Draw(viewMatrix, Vector3.Lerp(Pad.glowMin[i], glowMax, (1.0f - (float)drawCount / MAX_COUNT)));
					actionModels[i].Draw(viewMatrix, Vector3.Lerp(Pad.glowMin[i], glowMax, (1.0f - (float)drawCount / MAX_COUNT)));
				}
				else if (types[i] == Type.VISIBLE)
				{
					buttonModels[i].Draw(viewMatrix, Vector3.One);
					actionModels[i].Draw(viewMatrix, Vector3.One);
				}
				else
				{
					// Buttons that are neither selected nor visible are drawn dimmed at 0.5 with
					// no action label.
					buttonModels[i].Draw(viewMatrix, Vector3.Zero, 0.5f);
				}

				// drawCount is one counter shared by all buttons. When it reaches MAX_COUNT, the
				// button at the current index goes back to VISIBLE and the glow ends.
				if (drawCount >= MAX_COUNT)
				{
					drawCount = 0;
					types[i] = Type.VISIBLE;
				}
			}
		}
        #endregion
	}
}
