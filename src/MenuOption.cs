using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;

namespace PokerNight
{
    /// <summary>
    /// This class is the base for all objects displayed in the menu.
    /// It can switch textures, slide between textures, and draw with different
    /// properties (render color, alpha, lighting, and position)
    /// </summary>
    public class MenuOption
    {
        #region Members

        /// <summary> The model to draw with.</summary>
        private Model model;

        /// <summary> Transform matrix for the model. </summary>
        private Matrix[] transforms;

        /// <summary> The 3D position to draw the model at. </summary>
        public Vector3 position;

        /// <summary> The index of the current texture to display. </summary>
        private int currentSelection; // Current texture to display

        /// <summary> The index of the last texture displayed. </summary>
        private int lastSelection; // Last Texture Displayed

        /// <summary> Keep track of how far we're into a slide animation. </summary>
        private int offset; // For cycling between images

        /// <summary> Which direction we're sliding. </summary>
        private bool slideLeft; // True if we should be sliding left

        /// <summary> Are we currently sliding? </summary>
        private bool sliding; // True if slide in progress

        /// <summary> Can we slide? </summary>
        public bool canSlide;

        /// <summary> Set to true if this object should apply a color key. </summary>
        public bool isKeyed;

        /// <summary>Array containing all the textures for this object.</summary>
        public Texture2D[] texture;

        /// <summary> Gets or sets the texture object. </summary>
        public Texture2D Texture
        {
            // Indexes the array directly, so the array must be non-null and currentSelection must
            // be in range before this is read or set.
            get
            {
                return texture[currentSelection];
            }
            set
            {
                // Replaces only the texture at the current index and leaves the rest of the array
                // alone.
                texture[currentSelection] = value;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Creates a MenuOption object with default values
        /// </summary>
        /// <param name="newModel">Model object to use</param>
        /// <param name="newPosition">3D Position to draw at</param>
        /// <param name="asset">IAssetInterface object for SetModelEffect calls</param>
        public MenuOption(Model newModel, Vector3 newPosition, IAssetInterface asset)
            : this(newModel, new Texture2D[1], newPosition, asset)
        {
        }

        /// <summary>
        /// Creates a MenuOption object with a single texture
        /// </summary>
        /// <param name="newModel">Model object to use</param>
        /// <param name="newTexture">Texture2D object to use</param>
        /// <param name="newPosition">3D Position to draw at</param>
        /// <param name="asset">IAssetInterface object for SetModelEffect calls</param>
        public MenuOption(Model newModel, Texture2D newTexture, Vector3 newPosition, IAssetInterface asset)
            : this(newModel, new Texture2D[] { newTexture }, newPosition, asset)
        {
        }

        /// <summary>
        /// Creates a MenuOption object with an array of textures
        /// </summary>
        /// <param name="newModel">Model object to use</param>
        /// <param name="newTextures">Array of Texture2Ds to use</param>
        /// <param name="newPosition">3D Position to draw at</param>
        /// <param name="asset">IAssetInterface object for SetModelEffect calls</param>
        public MenuOption(Model newModel, Texture2D[] newTextures, Vector3 newPosition, IAssetInterface asset)
        {
            // A colour key is off by default. Callers turn it on by setting isKeyed, which Draw
            // reads every frame.
            isKeyed = false; // We default to not using a color key

            // Object initialization
            model = newModel;
            // The array is stored as passed, not copied, so later changes by the caller show up
            // here. The single-model constructor passes a one-slot array holding null, and Draw
            // skips drawing until that slot is filled.
            texture = newTextures;
            position = newPosition;

            // Matrix initialization
            transforms = new Matrix[model.Bones.Count];
            // Bone transforms are read once here. Draw reuses them as each mesh's base world
            // matrix, so changing the model's bones afterwards has no effect.
            model.CopyAbsoluteBoneTransformsTo(transforms);

            // Set effect to the menu effect
            Effect menuEffect = asset.LoadMenuEffect();
            // Every mesh part gets the same menu effect. The parameter names set below and in Draw
            // must all exist in that effect.
            foreach (var mesh in model.Meshes)
                foreach (var part in mesh.MeshParts)
                    part.Effect = menuEffect;

            // Setting the lighting on the effect
            // Eye position and direction remain the same
            // for all menu objects
            foreach (ModelMesh mesh in model.Meshes)
            {
                // After the loop above, mesh.Effects holds the menu effect, so these values go
                // into that shader.
                foreach (Effect effect in mesh.Effects)
                {
                    // Eye and light stay fixed for every menu object. Only the matrices, glow,
                    // highlight, alpha, key and textures change in Draw.
                    effect.Parameters["EyePosition"].SetValue(new Vector3(0, 10, 110));
                    effect.Parameters["DirLight0Direction"].SetValue(new Vector3(0, -1, 0));
                    effect.Parameters["DirLight0DiffuseColor"].SetValue(Vector3.One);
                }
            }
        }
        #endregion

        #region Draw Functions

        // There is an overload for various common need-cases
        // for drawing this object. Draw uses the Identity matrix rotation matrix
        // for the overloads that don't specify one. The rotation matrix is
        // useful if the object is acting as a skybox and doesn't need to turn
        // to face the camera.

        /// <summary>
        /// Draws this object in the menu with no rotation component
        /// </summary>
        /// <param name="viewMatrix">A Matrix representing the view matrix to draw with</param>
        /// <param name="projMatrix">A Matrix representing the projection matrix to draw with</param>
        /// <param name="useLighting">If true, shift color based on lighting effects</param>
        /// <param name="selected">If true, draw the object as highlighted</param>
        public void Draw(Matrix viewMatrix, Matrix projMatrix, bool useLighting, bool selected)
        {
            // Every overload forwards to the eight-argument Draw. Missing values default to
            // identity rotation, full alpha 1.0 and no glow 0.0.
            Draw(Matrix.Identity, viewMatrix, projMatrix, position, useLighting, selected, 1.0f, 0.0f);
        }

        /// <summary>
        /// Draws this object in the menu with a rotation component
        /// </summary>
        /// <param name="rotMatrix">A Matrix representing the rotation matrix to draw with</param>
        /// <param name="viewMatrix">A Matrix representing the view matrix to draw with</param>
        /// <param name="projMatrix">A Matrix representing the projection matrix to draw with</param>
        /// <param name="useLighting">If true, shift color based on lighting effects</param>
        /// <param name="selected">If true, draw the object as highlighted</param>
        public void Draw(Matrix rotMatrix, Matrix viewMatrix, Matrix projMatrix, bool useLighting, bool selected)
        {
            Draw(rotMatrix, viewMatrix, projMatrix, position, useLighting, selected, 1.0f, 0.0f);
        }


        /// <summary>
        /// Draws this object with no rotation component, no lighting, no highlight, and a fade effect component
        /// </summary>
        /// <param name="viewMatrix">A Matrix representing the view matrix to draw with</param>
        /// <param name="projMatrix">A Matrix representing the projection matrix to draw with</param>
        /// <param name="fadeAlpha">A float descrbing whether to apply a fade effect and how much to apply it over 1.0</param>
        public void Draw(Matrix viewMatrix, Matrix projMatrix, bool useLighting, float fadeAlpha)
        {
            // The fade overloads always draw unselected. Only the highlight overloads pass
            // selected through.
            Draw(Matrix.Identity, viewMatrix, projMatrix, position, useLighting, false, fadeAlpha, 0.0f);
        }

        /// <summary>
        /// Draws this object with a rotation component, no lighting, no highlight, and a fade effect component
        /// </summary>
        /// <param name="rotMatrix">A Matrix representing the rotation matrix to draw with</param>
        /// <param name="viewMatrix">A Matrix representing the view matrix to draw with</param>
        /// <param name="projMatrix">A Matrix representing the projection matrix to draw with</param>
        /// <param name="fadeAlpha">A float descrbing whether to apply a fade effect and how much to apply it over 1.0</param>
        public void Draw(Matrix rotMatrix, Matrix viewMatrix, Matrix projMatrix, bool useLighting, float fadeAlpha)
        {
            Draw(rotMatrix, viewMatrix, projMatrix, position, useLighting, false, fadeAlpha, 0.0f);
        }

        /// <summary>
        /// Draws this object with no rotation component, no lighting, no highlight, 
        /// a fade effect component, and a specified position to draw at
        /// </summary>
        /// <param name="viewMatrix">A Matrix representing the view matrix to draw with</param>
        /// <param name="projMatrix">A Matrix representing the projection matrix to draw with</param>
        /// <param name="drawPosition">3D Vector descripting the position to draw at</param>
        /// <param name="fadeAlpha">A float descrbing whether to apply a fade effect and how much to apply it over 1.0</param>
        public void Draw(Matrix viewMatrix, Matrix projMatrix, Vector3 drawPosition, float fadeAlpha)
        {
            // Drawing at an explicit position leaves the stored position field unchanged.
            Draw(Matrix.Identity, viewMatrix, projMatrix, drawPosition, false, false, fadeAlpha, 0.0f);
        }

        /// <summary>
        /// Draws this object with no rotation component, no lighting, a specified position,
        /// a specified highlight color, and a glow component
        /// </summary>
        /// <param name="viewMatrix">A Matrix representing the view matrix to draw with</param>
        /// <param name="projMatrix">A Matrix representing the projection matrix to draw with</param>
        /// <param name="drawPosition">3D Vector descripting the position to draw at</param>
        /// <param name="selected">If true, draw the object as highlighted</param>
        /// <param name="glowAmount">A float descrbing the glow component</param>
        public void Draw(Matrix viewMatrix, Matrix projMatrix, Vector3 drawPosition, bool selected, float glowAmount)
        {
            // Glow is only passed in this overload. All the others send 0.
            Draw(Matrix.Identity, viewMatrix, projMatrix, drawPosition, false, selected, 1.0f, glowAmount);
        }

        /// <summary>
        /// Draws this object with a rotation component, no lighting, no highlight, 
        /// a fade effect component, and a specified position to draw at
        /// </summary>
        /// <param name="rotMatrix">A Matrix representing the rotation matrix to draw with</param>
        /// <param name="viewMatrix">A Matrix representing the view matrix to draw with</param>
        /// <param name="projMatrix">A Matrix representing the projection matrix to draw with</param>
        /// <param name="drawPosition">3D Vector descripting the position to draw at</param>
        /// <param name="fadeAlpha">A float descrbing whether to apply a fade effect and how much to apply it over 1.0</param>
        public void Draw(Matrix rotMatrix, Matrix viewMatrix, Matrix projMatrix, Vector3 drawPosition, float fadeAlpha)
        {
            Draw(rotMatrix, viewMatrix, projMatrix, drawPosition, false, false, fadeAlpha, 0.0f);
        }

        /// <summary>
        /// Draws this object with no rotation component, a specified position, 
        /// no color key, a specified highlight component, a specified lighting component, 
        /// and a specified fade component
        /// </summary>
        /// <param name="viewMatrix">A Matrix representing the view matrix to draw with</param>
        /// <param name="projMatrix">A Matrix representing the projection matrix to draw with</param>
        /// <param name="drawPosition">3D Vector descripting the position to draw at</param>
        /// <param name="useLighting">If true, shift color based on lighting effects</param>
        /// <param name="selected">If true, draw the object as highlighted</param>
        /// <param name="fadeAlpha">A float descrbing whether to apply a fade effect and how much to apply it over 1.0</param>
        public void Draw(Matrix viewMatrix, Matrix projMatrix, Vector3 drawPosition, bool useLighting, bool selected, float fadeAlpha)
        {
            Draw(Matrix.Identity, viewMatrix, projMatrix, drawPosition, useLighting, selected, fadeAlpha, 0.0f);
        }

        /// <summary>
        /// Draws this object with a specified rotation component, a specified position, 
        /// no color key, a specified highlight component, a specified lighting component, 
        /// and a specified fade component
        /// </summary>
        /// <param name="rotMatrix">A Matrix representing the rotation matrix to draw with</param>
        /// <param name="viewMatrix">A Matrix representing the view matrix to draw with</param>
        /// <param name="projMatrix">A Matrix representing the projection matrix to draw with</param>
        /// <param name="drawPosition">3D Vector descripting the position to draw at</param>
        /// <param name="useLighting">If true, shift color based on lighting effects</param>
        /// <param name="selected">If true, draw the object as highlighted</param>
        /// <param name="fadeAlpha">A float descrbing whether to apply a fade effect and how much to apply it over 1.0</param>
        public void Draw(Matrix rotMatrix, Matrix viewMatrix, Matrix projMatrix, Vector3 drawPosition, bool useLighting, bool selected, float fadeAlpha)
        {
            Draw(rotMatrix, viewMatrix, projMatrix, drawPosition, useLighting, selected, fadeAlpha, 0.0f);
        }

        /// <summary>
        /// Draws this object with a specified rotation component, a specified position, 
        /// no color key, a specified highlight component, a specified lighting component, 
        /// a specific glow amount, and a specified fade component
        /// </summary>
        /// <param name="rotMatrix">A Matrix representing the rotation matrix to draw with</param>
        /// <param name="viewMatrix">A Matrix representing the view matrix to draw with</param>
        /// <param name="projMatrix">A Matrix representing the projection matrix to draw with</param>
        /// <param name="drawPosition">3D Vector descripting the position to draw at</param>
        /// <param name="useLighting">If true, shift color based on lighting effects</param>
        /// <param name="selected">If true, draw the object as highlighted</param>
        /// <param name="fadeAlpha">A float descrbing whether to apply a fade effect and how much to apply it over 1.0</param>
        /// <param name="glowAmount">A float descrbing the glow component</param>
        public void Draw(Matrix rotMatrix, Matrix viewMatrix, Matrix projMatrix, Vector3 drawPosition, bool useLighting, bool selected, float fadeAlpha, float glowAmount)
        {
            // Make sure there is a texture to draw
            if (texture[currentSelection] != null)
            {
                // Loop through the effects and apply them
                foreach (ModelMesh mesh in model.Meshes)
                {
                    // World is bone transform, then rotation, then translation, so the rotation
                    // spins the model in place before it is moved to drawPosition.
                    foreach (Effect effect in mesh.Effects)
                    {
                        // Setting world, view, and projection matrices
                        effect.Parameters["World"].SetValue(transforms[mesh.ParentBone.Index] * rotMatrix * Matrix.CreateTranslation(drawPosition));
                        effect.Parameters["View"].SetValue(viewMatrix);
                        effect.Parameters["Projection"].SetValue(projMatrix);

                        // Setting Glow
                        effect.Parameters["EmissiveColor"].SetValue(glowAmount);

                        // Setting highlight
                        if (selected == false)
                            effect.Parameters["DiffuseColor"].SetValue(Vector3.One);
                        else
                            effect.Parameters["DiffuseColor"].SetValue(Vector3.Zero);

                        // Fade effect
                        effect.Parameters["Alpha"].SetValue(fadeAlpha);
                        // UseKey is written on every draw because all objects share the effect.
                        // Without this, the key state of the last object drawn would carry over.
                        if (isKeyed)
                        {
                            effect.Parameters["UseKey"].SetValue(true);
                        }
                        else
                        {
                            effect.Parameters["UseKey"].SetValue(false);
                        }

                        // Blending animation between textures
                        if (sliding == true)
                        {
                            // Sliding left blends from the last texture to the current one as
                            // Offset rises from 0 to 1.
                            if (slideLeft == true)
                            {
                                effect.Parameters["BasicTexture1"].SetValue(texture[lastSelection]);
                                effect.Parameters["BasicTexture2"].SetValue(texture[currentSelection]);
                                // offset goes up in steps of 32 to 512, so a slide takes 16 draws.
                                // For example, offset 256 gives 256/512 = 0.5, and SmoothStep of
                                // 0.5 is still 0.5, so the ends of the slide are eased.
                                effect.Parameters["Offset"].SetValue(MathHelper.SmoothStep(0.0f, 1.0f, (float)offset / 512));
                            }
                            else
                            {
                                effect.Parameters["BasicTexture1"].SetValue(texture[currentSelection]);
                                effect.Parameters["BasicTexture2"].SetValue(texture[lastSelection]);
                                // Sliding right swaps the two textures and runs Offset from 1 down
                                // toward 0, so the slide moves the other way.
                                effect.Parameters["Offset"].SetValue(MathHelper.SmoothStep(0.0f, 1.0f, (float)(512 - offset) / 512));
                            }
                        }
                        else
                        {
                            // When not sliding, both texture slots are still filled because the
                            // shared effect would otherwise keep textures from another object.
                            effect.Parameters["BasicTexture1"].SetValue(texture[currentSelection]);
                            effect.Parameters["BasicTexture2"].SetValue(texture[lastSelection]);
                            effect.Parameters["Offset"].SetValue(0); // offset of 0 shows first texture, so we keep it 0 here
                        }
                    }

                    // Draw the object
                    mesh.Draw();
                }

                // Cycle between textures if we're still sliding between two
                if (sliding == true)
                {
                    // The slide moves forward once per Draw call, so its speed depends on how
                    // often the object is drawn. A missing texture pauses it because this block is
                    // skipped.
                    offset += 32;

                    // At 512 the slide is done. Offset goes back to 0 so the next Next or Prev
                    // starts from the beginning.
                    if (offset >= 512)
                    {
                        offset = 0;
                        sliding = false;
                    }
                }
            }
        }
        #endregion

        #region Control Functions

        /// <summary>
        /// Switches to the next texture in the array of textures
        /// </summary>
        public void Next()
        {
            // With a null array there is nothing to move through, so the index is pinned at 0.
            if (texture != null)
            {
                // If change occurs, start slide effect
                lastSelection = currentSelection;
                // lastSelection is always saved, but the slide only starts when canSlide is set.
                // Otherwise the change shows at once.
                if (canSlide == true)
                {
                    slideLeft = true;
                    sliding = true;
                    offset = 0; // Offset is our slide amount, we just started so zero it
                }

                // Next texture logic
                currentSelection++;
                // Wraps from the last texture back to the first. With a one-texture array the
                // index stays 0, but a slide still runs between the same texture.
                if (currentSelection >= texture.Length)
                {
                    currentSelection = 0;
                }
            }
            else
            {
                currentSelection = 0; // Nothing to cycle
            }
        }

        /// <summary>
        /// Switches to the previous texture in the array of textures
        /// </summary>
        public void Prev()
        {
            if (texture != null)
            {
                // If change occurs, start slide effect
                lastSelection = currentSelection;
                if (canSlide == true)
                {
                    slideLeft = false;
                    sliding = true;
                    offset = 0;  // Offset is our slide amount, we just started so zero it
                }

                // Previous texture logic
                currentSelection--;
                // Wraps from the first texture to the last.
                if (currentSelection < 0)
                {
                    currentSelection = texture.Length - 1;
                }
            }
            else
            {
                currentSelection = 0; // Nothing to cycle
            }
        }

        /// <summary>
        /// Switches to the first texture in the texture array
        /// </summary>
        public void First()
        {
            // Immediately show the first texture
            currentSelection = 0;
        }

        /// <summary>
        /// Switches to the last texture in the texture array
        /// </summary>
        public void Last()
        {
            // Immediately show last texture
            if (texture != null)
            {
                // An empty array would give -1 here, so callers need at least one texture.
                currentSelection = texture.Length - 1;
            }
            else
            {
                currentSelection = 0; // Nothing else to show
            }
        }

        /// <summary>
        /// Gets the index of the currently displayed texture
        /// </summary>
        /// <returns>The 0-based index of the currently displayed texture</returns>
        public int Selected()
        {
            return currentSelection;
        }

        /// <summary>
        /// Sets which texture should be displayed
        /// </summary>
        /// <param name="newSelection">The 0-based index of the texture to now display</param>
        public void SetSelected(int newSelection)
        {
            if (texture != null)
            {
                // An index at or past the end is clamped to the last texture.
                if (newSelection < texture.Length)
                    currentSelection = newSelection;
                else
                    currentSelection = texture.Length - 1;
            }
            else
                currentSelection = 0;
            // Setting both indices the same means the next slide starts from the newly chosen
            // texture and not an older one.
            lastSelection = currentSelection; // We use last texture to animate transitions
        }
        #endregion
    }
}
