/*
 * Card suits: SUIT_JOKER takes zero, and the four real suits are numbered one to four.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum Suit
    {
        SUIT_JOKER,
        SUIT_HEART,
        SUIT_DIAMOND,
        SUIT_CLUB,
        SUIT_SPADE
    };
}
