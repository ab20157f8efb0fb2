namespace PokerNight
{
    //*************************************************************************
    public enum HandType
    {
        /// <summary>
        /// Indexes Text.HAND; the first eleven follow HandRank's order, then the four Badugi sizes.
        /// </summary>
        HIGH,
        PAIR,
        TWO_PAIR,
        THREE,
        STRAIGHT,
        FLUSH,
        FULL,
        FOUR,
        STRAIGHT_FLUSH,
        ROYAL,
        FIVE_OAK,
        ONE_CARD,
        TWO_CARD,
        THREE_CARD,
        FOUR_CARD
    };
}
