using System;
using Microsoft.Xna.Framework;

namespace PokerNight.Animation
{
    /// <summary>
    /// The transform one bone takes from a given time into an animation. The content reader fills
    /// the public fields in declaration order.
    /// </summary>
    public class Keyframe
    {
        public int Bone;
        public TimeSpan Time;
        public Matrix Transform;
    }
}
