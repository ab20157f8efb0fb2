/*
 * Selects the typeface that the ITextInterface methods use when rendering text.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum FontType
    {
        TUFFY,
        WHITE_RABBIT,
        MENU
    };
}
