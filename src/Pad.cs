using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PokerNight
{
    /// <summary>
    /// The four-way action pad shown on the local player's turn. Each direction has a button and a
    /// label naming the betting action it stands for; the selected button glows.
    /// </summary>
    public class Pad
    {
        /// <summary> Directions index every per-button array, so they must stay 0 to 3 in this order. </summary>
        public enum Direction { UP, DOWN, LEFT, RIGHT }

        /// <summary> Values from CHECK on match GameAction, so Text.ACTION gives each label. </summary>
        public enum Action { NONE, CHECK = 2, BET, RAISE, ALL_IN, BRING_IN, FOLD, CALL }

        /// <summary> A hidden button is dimmed, has no label and cannot be selected. </summary>
        public enum Type { HIDDEN, VISIBLE, SELECTED }

        #region Members
        /// <summary> Tint each button glows from: yellow up, red down, blue left, green right. </summary>
        protected static Vector3[] glowMin = { new Vector3(1, 1, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1), new Vector3(0, 1, 0) };
        protected static Vector3 glowMax = Vector3.One;

        protected BasicModel[] buttonModels;
        protected BasicModel[] actionModels;
        protected Type[] types;
        protected ITextInterface text;
        private Direction selected;
        #endregion

        #region Constructor
        /// <summary>
        /// Builds the four buttons around Layout.PAD_POSITION and their empty labels, all visible.
        /// </summary>
        /// <param name="asset">IAssetManager object used to make calls to load assets</param>
        /// <param name="newText">Module interface with which to pass to other modules in the game for text</param>
        /// <param name="projMatrix">A Matrix representing the projection matrix to draw with</param>
        public Pad(IAssetInterface asset, ITextInterface newText, Matrix projMatrix)
        {
            text = newText;
            buttonModels = new BasicModel[4];
            actionModels = new BasicModel[4];
            types = new Type[4];
            for (int i = 0; i < 4; i++)
            {
                buttonModels[i] = new BasicModel(asset.LoadModel(AssetManager.MODEL_PAD_UP + i), projMatrix,
                    asset.LoadTexture(AssetManager.TEXTURE_PAD_UP + i), Layout.PAD_POSITION);
                actionModels[i] = new BasicModel(asset.LoadModel(AssetManager.MODEL_PAD_TEXT), projMatrix, null, Layout.PAD_TEXT_POSITION[i]);
                types[i] = Type.VISIBLE;
            }
        }
        #endregion

        /// <summary>
        /// The selected direction. Setting a hidden direction is ignored; otherwise it is marked
        /// SELECTED and every other shown button goes back to VISIBLE.
        /// </summary>
        public Direction Selected
        {
            get
            {
                return selected;
            }
            set
            {
                if (types[(int)value] == Type.HIDDEN)
                    return;
                selected = value;
                for (int i = 0; i < types.Length; i++)
                {
                    if (types[i] != Type.HIDDEN)
                        types[i] = Type.VISIBLE;
                }
                types[(int)value] = Type.SELECTED;
            }
        }

        /// <summary>
        /// Labels each direction with its action; a direction given NONE is hidden.
        /// </summary>
        public void SetActions(Action up, Action down, Action left, Action right)
        {
            Action[] actions = { up, down, left, right };
            for (int i = 0; i < actions.Length; i++)
            {
                if (actions[i] == Action.NONE)
                {
                    types[i] = Type.HIDDEN;
                }
                else
                {
                    types[i] = Type.VISIBLE;
                    actionModels[i].texture = text.CreateTextOutline(Constants.GAME_FONT, 512, 384, 6.0f, 1.0f, Text.ACTION[(int)actions[i]],
                        true, Color.White, Color.Black, Vector2.Zero);
                }
            }
        }

        #region Drawing
        /// <summary>
        /// Draws the selected button pulsing between its tint and white, visible buttons in white and
        /// hidden ones dimmed, with labels on all but the hidden ones.
        /// </summary>
        /// <param name="viewMatrix">Matrix representing the view matrix to use for relative positioning in 3D space</param>
        public virtual void Draw(Matrix viewMatrix)
        {
            // One pulse takes about 1.3 seconds.
            float pulse = (float)Math.Sin(Environment.TickCount / 200.0) * 0.5f + 0.5f;
            for (int i = 0; i < buttonModels.Length; ++i)
            {
                if (types[i] == Type.SELECTED)
                {
                    buttonModels[i].Draw(viewMatrix, Vector3.Lerp(glowMin[i], glowMax, pulse));
                    actionModels[i].Draw(viewMatrix, Vector3.Lerp(glowMin[i], glowMax, pulse));
                }
                else if (types[i] == Type.VISIBLE)
                {
                    buttonModels[i].Draw(viewMatrix, Vector3.One);
                    actionModels[i].Draw(viewMatrix, Vector3.One);
                }
                else
                {
                    buttonModels[i].Draw(viewMatrix, Vector3.Zero, 0.5f);
                }
            }
        }
        #endregion
    }
}
