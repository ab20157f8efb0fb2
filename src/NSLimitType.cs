/*
 * Betting limit structure chosen for a networked session.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum NSLimitType
    {
        LIMIT,
        NO_LIMIT,
        POT_LIMIT,
        SPREAD_LIMIT
    };
}
