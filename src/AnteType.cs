/*
 * Chooses how forced bets open a hand: per-player antes or blinds.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum AnteType
    {
        ANTE,
        BLINDS
    };
}
