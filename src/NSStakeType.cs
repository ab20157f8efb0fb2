/*
 * Stake levels, from DIME at zero to THOUSAND at ten; they also key the profile statistics.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum NSStakeType
    {
        DIME,
        QUARTER,
        DOLLAR,
        TWO_DOLLAR,
        FIVE_DOLLAR,
        TEN_DOLLAR,
        TWENTY,
        FIFTY,
        HUNDRED,
        FIVE_HUNDRED,
        THOUSAND
    };
}
