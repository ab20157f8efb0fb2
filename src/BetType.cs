/*
 * Values passed to GameInterface.Bet to say where a betting round begins.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum BetType
    {
        DEALER_LEFT,
        BLIND_LEFT,
        HIGH_HAND,
        LOW_HAND
    };
}
