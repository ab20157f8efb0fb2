/*
 * Game selection for a networked session: DEALERS_CHOICE at zero, then single variants, then
 * grouped selections through HI_LO_ONLY at fourteen.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum NSGameType
    {
        DEALERS_CHOICE,
        TEXAS_HOLDEM,
        FIVE_CARD_STUD,
        SEVEN_CARD_STUD,
        OMAHA,
        OMAHA_HI_LO,
        RAZZ,
        BADUGI,
        HORSE,
        HOSE,
        ROSE,
        BRO,
        ANTE_ONLY,
        BLIND_ONLY,
        HI_LO_ONLY,
    };
}
