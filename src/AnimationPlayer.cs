using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace PokerNight.Animation
{
    /// <summary>
    /// Plays keyframes into a set of avatar bone transforms.
    /// </summary>
    public class AnimationPlayer
    {
        private List<Keyframe> keyframes;
        private Matrix[] boneTransforms;
        private TimeSpan currentTime;

        /// <summary> Index of the next keyframe to apply; keyframes are in time order. </summary>
        private int currentKeyframe;

        public TimeSpan Length { get; private set; }

        /// <summary> One transform per avatar bone, identity until a keyframe sets it. </summary>
        public IList<Matrix> BoneTransforms
        {
            get { return boneTransforms; }
        }

        /// <summary>
        /// The name is not needed to play the animation and is not kept.
        /// </summary>
        public AnimationPlayer(string name, TimeSpan length, List<Keyframe> newKeyframes)
        {
            Length = length;
            keyframes = newKeyframes;
            boneTransforms = new Matrix[AvatarRenderer.BoneCount];
            ResetBones();
        }

        private void ResetBones()
        {
            for (int i = 0; i < boneTransforms.Length; i++)
                boneTransforms[i] = Matrix.Identity;
            currentKeyframe = 0;
        }

        /// <summary>
        /// Moves the time on by elapsed, wrapping at the end when looping and stopping there
        /// otherwise, then applies every keyframe reached. A wrap starts again from identity.
        /// </summary>
        public void Update(TimeSpan elapsed, bool loop)
        {
            TimeSpan time = currentTime + elapsed;
            if (time >= Length)
                time = loop ? TimeSpan.FromTicks(time.Ticks % Length.Ticks) : Length;
            if (time < currentTime)
                ResetBones();
            currentTime = time;

            while (currentKeyframe < keyframes.Count && keyframes[currentKeyframe].Time <= currentTime)
            {
                boneTransforms[keyframes[currentKeyframe].Bone] = keyframes[currentKeyframe].Transform;
                currentKeyframe++;
            }
        }
    }
}
