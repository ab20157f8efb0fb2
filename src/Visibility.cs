/*
 * How dealt cards are shown; Deal and DealSpitable each take one of these.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum Visibility
    {
        DOWN,
        BLIND,
        UP,
        COMMUNITY
    };
}
