/*
 * Wraps a loaded model with its own texture, position and rotation so it can be drawn with a
 * chosen view, tint and transparency. The constructor caches the absolute bone transforms and sets
 * up every mesh effect once, with lighting off, texturing on and the projection fixed. Draw then
 * fills in only the per-frame values for each effect and draws each mesh. Every mesh effect must
 * be a BasicEffect, or the casts in both loops throw.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PokerNight
{
    public class BasicModel
    {

        private Model model;
        private Matrix[] transforms;
        public Matrix rotation;
        public Texture2D texture;
        public Vector3 position;

        public BasicModel(Model newModel, Matrix projMatrix, Texture2D newTexture, Vector3 newPosition)
            : this(newModel, projMatrix, Matrix.Identity, newTexture, newPosition)
        {
            
        }

        public BasicModel(Model newModel, Matrix projMatrix, Matrix rotMatrix, Texture2D newTexture, Vector3 newPosition)
        {
            model = newModel;
            texture = newTexture;
            position = newPosition;
            rotation = rotMatrix;
            
            // Absolute transforms are copied once here, so bone changes made to the model later
            // are not picked up by Draw.
            transforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(transforms);
            
            foreach (ModelMesh mesh in model.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.LightingEnabled = false;
                    effect.TextureEnabled = true;
                    effect.Projection = projMatrix;
                }
            }
        }

        /// <summary>
        /// Fully opaque draw; forwards with alpha 1.0.
        /// </summary>
        public void Draw(Matrix viewMatrix, Vector3 color)
        {
            Draw(viewMatrix, color, 1.0f);
        }

        public void Draw(Matrix viewMatrix, Vector3 color, float alpha)
        {
            // With no texture nothing is drawn at all.
            if (texture != null)
            {
                foreach (ModelMesh mesh in model.Meshes)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        // Translation comes before rotation, so the model turns about the world
                        // origin rather than its own centre: at position (10,0,0), a 90-degree
                        // turn about Y moves it onto the Z axis.
                        effect.World = transforms[mesh.ParentBone.Index] * Matrix.CreateTranslation(position) * rotation;
                        effect.View = viewMatrix;
                        effect.DiffuseColor = color;
                        effect.Alpha = alpha;
                        effect.Texture = texture;
                    }
                    mesh.Draw();
                }
            }
        }
    }
}
