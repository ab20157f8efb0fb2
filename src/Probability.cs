namespace PokerNight
{
    /// <summary>
    /// Keys of the AI hand strength tables.
    /// </summary>
    public static class Probability
    {
        /// <summary>
        /// Returns the same key for the same cards in any order. Bits 0 to 51 mark the cards
        /// ((suit - 1) * 13 + rank, a low ace counted as an ace); each joker adds 1 from bit 52 up.
        /// </summary>
        public static long EntryID(params Card[] cards)
        {
            long id = 0;
            for (int i = 0; i < cards.Length; i++)
            {
                if (cards[i].cardRank == Rank.RANK_JOKER || cards[i].cardSuit == Suit.SUIT_JOKER)
                {
                    id += 1L << 52;
                }
                else
                {
                    id |= 1L << (((int)cards[i].cardSuit - 1) * 13 + ((int)cards[i].cardRank + 12) % 13);
                }
            }
            return id;
        }
    }
}
