/*
 * Wild card options with NO_WILDS at zero. Some entries, such as ONE_EYED_JACKS and SUICIDE_KING,
 * name single cards rather than whole ranks.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum Wild
    {
        NO_WILDS,
        TWOS,
        THREES,
        FOURS,
        FIVES,
        SIXS,
        SEVENS,
        EIGHTS,
        NINES,
        TENS,
        JACKS,
        ONE_EYED_JACKS,
        QUEENS,
        KINGS,
        SUICIDE_KING,
        ACES
    };
}
