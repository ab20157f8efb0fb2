/*
 * Named phases of a hand; most of them match GameInterface operations by name, such as Ante, Bet
 * and BurnCard.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum Substate
    {
        GAME_SELECT,
        ANTE,
        BET,
        DEAL_ALL,
        DEAL_SPIT,
        DEAL_COMMUNITY,
        DEAL_EXTRA,
        CARD_SELECTION,
        BURN,
        SHOWDOWN,
        HAND_OVER
    };
}
