/*
 * Menu game groups. The explicit values make HI_LO 4, DRAW 5 and LOWBALL 6, so BLIND_MAN continues
 * at 7.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum MenuCategory
    {
        FIVE_CARD,
        SEVEN_CARD,
        THREE_CARD,
        HOLD_EM,
        DRAW = 5,
        HI_LO = 4,
        LOWBALL = 6,
        BLIND_MAN,
        DIFFERENT,
        ALL
    }
}
