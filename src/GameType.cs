/*
 * Every poker variant the program knows, plus a PLAY_ALL entry. The values use default numbering
 * from zero, so reordering members changes the integer each name maps to.
 */
namespace PokerNight
{
    //*************************************************************************
    public enum GameType
    {
        FIVE_CARD_STUD,
        FIVE_CARD_DRAW,
        FIVE_CARD_STUD_BLIND,
        CHICAGO,
        FOLLOW_THE_QUEEN,
        BASEBALL,
        CRAZY_PINEAPPLE,
        PINEAPPLE,
        TEXAS_HOLDEM,
        OMAHA,
        SPIT,
        THREE_CARD_STUD,
        SEVEN_CARD_STUD,
        PAI_GOW_POKER,
        MINI_PAI_GOW_POKER,
        BLIND_MAN_THREE,
        BLIND_MAN_FIVE,
        BLIND_MAN_SEVEN,
        LOWBALL_THREE,
        LOWBALL_FIVE,
        LOWBALL_SEVEN,
        SINGLE_DRAW_LOWBALL,
        TRIPLE_DRAW_LOWBALL,
        CINCINNATI,
        MISSISSIPPI,
        WILDCAT,
        TEXAS_BLUFF,
        FIVE_HI_LO,
        SEVEN_HI_LO,
        OMAHA_HI_LO,
        RAZZ,
        BADUGI,
        /// <summary>
        /// The last member, so its value, 32, equals the number of variants listed before it.
        /// </summary>
        PLAY_ALL
    };
}
