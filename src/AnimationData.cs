using System;
using System.Collections.Generic;

namespace PokerNight.Animation
{
    /// <summary>
    /// One avatar animation as loaded from content: a name, a length and its keyframes in time
    /// order. The content reader fills the public fields in declaration order.
    /// </summary>
    public class AnimationData
    {
        public string Name;
        public TimeSpan Length;
        public List<Keyframe> Keyframes;
    }
}
