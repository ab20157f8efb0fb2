/*
 * Card ranks. The ace appears twice: RANK_LOW_ACE (0) below the two and RANK_ACE (13) above the
 * king. RANK_JOKER follows at 14.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum Rank
    {
        RANK_LOW_ACE,
        RANK_TWO,
        RANK_THREE,
        RANK_FOUR,
        RANK_FIVE,
        RANK_SIX,
        RANK_SEVEN,
        RANK_EIGHT,
        RANK_NINE,
        RANK_TEN,
        RANK_JACK,
        RANK_QUEEN,
        RANK_KING,
        RANK_ACE,
        RANK_JOKER
    };
}
