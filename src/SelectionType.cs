/*
 * Purpose passed to PickCard when a player chooses cards.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum SelectionType
    {
        DISCARD,
        REPLACE,
        LOW_HAND
    };
}
