namespace PokerNight
{
    //*************************************************************************
    public enum AnimationType
    {
        /// <summary>
        /// Idle Animation
        /// </summary>
        IDLE,

        /// <summary>
        /// Idle Animation With Cards
        /// </summary>
        IDLE_CARDS,

        /// <summary>
        /// Bet Animations that include Cards
        /// </summary>
        BET_CARDS,

        /// <summary>
        /// Fold Animations that include Cards
        /// </summary>
        FOLD_CARDS,

        /// <summary>
        /// Begin Draw with Cards
        /// </summary>
        DRAW_FIRST,

        /// <summary>
        /// Discard a single card
        /// </summary>
        DISCARD,

        /// <summary>
        /// Check Animation that include Cards
        /// </summary>
        CHECK_CARDS
    };
}
