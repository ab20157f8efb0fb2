/*
 * Subpot values are distinct powers of two, with NONE as zero, so they can be OR-combined into one
 * mask.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum SubpotID
    {
        NONE = 0,
        ONE = 1,
        TWO = 2,
        THREE = 4,
        FOUR = 8,
        FIVE = 16,
        SIX = 32,
    };
}
