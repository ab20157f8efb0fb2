using System;
using Microsoft.Xna.Framework.Graphics;
using PokerNight.Animation;

namespace PokerNight
{
    //*************************************************************************
    public interface IAssetInterface
    {
        /// <summary>
        /// Asset getters map ids or enums to loaded content.
        /// </summary>
        Model LoadModel(int assetID);

        // Load default menu effect for title.
        Effect LoadMenuEffect();

        Texture2D LoadTexture(int assetID);
        Texture2D[] LoadDeckSmall();
        Texture2D[] LoadDeckLarge();
        Texture2D[] LoadBorders();
        Texture2D[] LoadPotBorders();
        Texture2D LoadHandRank(HandRank rank);
        Texture2D LoadSmallRank(HandRank rank);
        Texture2D LoadSubhandRank(HandRank rank);
        Texture2D LoadBadugiRank(HandRank rank);

        // Load Animation data from .XML file.
        AnimationData LoadAnimation(AnimationType type);

        Model[] LoadChipset();
        Texture2D LoadRuleString(int stringID);
        Texture2D LoadHandString(int stringID);
        Texture2D LoadBasicString(int stringID);
        Texture2D LoadGameString(int stringID);

        // Load objects decreasingly by priority.
        // Use this at level start to allow quick access to render.
        void LoadIncremental();

        // Return true if everything is loaded.
        Boolean IsLoaded();
    }
}
