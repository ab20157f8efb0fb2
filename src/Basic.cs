namespace PokerNight
{
    //*************************************************************************
    /// <summary>
    /// Indexes Text.BASICS; the basics screen shows them in this order.
    /// </summary>
    public enum Basic
    {
        ANTE,
        BLIND,
        CALL,
        CHECK,
        RAISE,
        FOLD,
        BRING_IN,
        ALL_IN,
        RANK,
        SUIT,
        WILD_CARDS,
        LIMIT,
        NO_LIMIT,
        POT_LIMIT,
        SPREAD_LIMIT,
        ACE_FIVES,
        BADUGI,
        SIDE_POTS
    };
}
