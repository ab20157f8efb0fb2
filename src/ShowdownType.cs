/*
 * Rule set the host applies at showdown; OmahaHoldem passes OMAHA and TexasBluff passes HIGH.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum ShowdownType
    {
        HIGH,
        LOWBALL,
        PAI_GOW,
        OMAHA,
        CHICAGO,
        HI_LO,
        BADUGI,
        ACE_FIVE_LO
    };
}
