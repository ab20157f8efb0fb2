/*
 * Hand categories from HIGHCARD (0) up to FIVEKIND (10); the first eleven HandType members follow
 * this same order.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum HandRank
    {
        HIGHCARD,
        PAIR,
        TWOPAIR,
        THREEKIND,
        STRAIGHT,
        FLUSH,
        FULLHOUSE,
        FOURKIND,
        STRAIGHTFLUSH,
        ROYALFLUSH,
        FIVEKIND
    };
}
