/*
 * Currency a session's amounts use; it also keys the profile statistics.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum NSCurrency
    {
        DOLLAR,
        EURO,
        POUND,
        YEN
    };
}
