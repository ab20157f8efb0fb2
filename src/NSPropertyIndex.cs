/*
 * Indexes eight session property slots, from VERSION at zero through RESERVED_7 at seven.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum NSPropertyIndex
    {
        VERSION,
        LIMIT_TYPE,
        STAKE_TYPE,
        GAME_TYPE,
        CURRENCY,
        DEAL_TYPE,
        AI_PLAYERS,
        RESERVED_7
    };
}
