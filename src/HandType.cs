namespace PokerNight
{
    //*************************************************************************
    public enum HandType
    {
        /// <summary>
        /// Which card count or Omaha high/low scoring a hand uses.
        /// </summary>
        TWO_CARD,
        THREE_CARD,
        FIVE_CARD,
        SEVEN_CARD,
        OMAHA_HI,
        OMAHA_LO
    };
}
