/*
 * Kinds of profile statistic, combined with currency and stakes to key each stored value.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum StatType
    {
        SESSIONS,
        HANDS,
        BUSTED,
        PLAYERS,
        FOLDED,
        ALL_IN,
        WON,
        EARNINGS
    };
}
