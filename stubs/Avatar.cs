// Stands in for XNA 3.1's avatar types in Microsoft.Xna.Framework.GamerServices (AvatarDescription,
// AvatarRenderer, AvatarAnimation): descriptions are valid, renderers are loaded with BoneCount identity
// bones, and drawing draws nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// XNA's first eight presets, in XNA's order; the game uses Stand1 to Stand7.
    /// </summary>
    public enum AvatarAnimationPreset { Stand0, Stand1, Stand2, Stand3, Stand4, Stand5, Stand6, Stand7 }

    public struct AvatarExpression { }

    public class AvatarDescription
    {
        public AvatarDescription(byte[] data)
        {
            Description = data;
        }

        public byte[] Description { get; private set; }
        public bool IsValid { get { return true; } }

        public static AvatarDescription CreateRandom()
        {
            return new AvatarDescription(new byte[1021]);
        }
    }

    public class AvatarRenderer
    {
        public const int BoneCount = 71;

        static ReadOnlyCollection<Matrix> bindPose;
        static ReadOnlyCollection<int> parentBones;

        static AvatarRenderer()
        {
            Matrix[] pose = new Matrix[BoneCount];
            int[] parents = new int[BoneCount];
            for (int i = 0; i < BoneCount; i++)
            {
                pose[i] = Matrix.Identity;
                parents[i] = i == 0 ? -1 : 0;
            }
            bindPose = new ReadOnlyCollection<Matrix>(pose);
            parentBones = new ReadOnlyCollection<int>(parents);
        }

        public AvatarRenderer(AvatarDescription avatarDescription) { }

        public AvatarRenderer(AvatarDescription avatarDescription, bool useLoadingEffect) { }

        public ReadOnlyCollection<Matrix> BindPose { get { return bindPose; } }
        /// <summary>
        /// Bone 0 is the root (-1); every other bone hangs from it.
        /// </summary>
        public ReadOnlyCollection<int> ParentBones { get { return parentBones; } }
        public bool IsLoaded { get { return true; } }
        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public Vector3 LightDirection { get; set; }
        public Vector3 LightColor { get; set; }
        public Vector3 AmbientLightColor { get; set; }

        public void Draw(IList<Matrix> bones, AvatarExpression expression) { }
    }

    public class AvatarAnimation
    {
        public AvatarAnimation(AvatarAnimationPreset animationPreset) { }

        public AvatarExpression Expression { get { return new AvatarExpression(); } }

        public void Update(TimeSpan elapsedAnimationTime, bool loop) { }
    }
}
