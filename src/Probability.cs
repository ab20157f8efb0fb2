namespace PokerNight
{
    /// <summary>
    /// Keys of the AI hand strength tables.
    /// </summary>
    public static class Probability
    {
        /// <summary>
        /// Returns the same key for the same cards in any order, from what the hand rankings read:
        /// the count of each rank in three bits from bit 0 (two to ace, a low ace counted as an
        /// ace), the count of jokers from bit 39, and bit 42 when all the cards but the jokers
        /// share a suit. So one key serves every set that ranks alike.
        /// </summary>
        public static long EntryID(params Card[] cards)
        {
            long id = 0;
            Suit suit = Suit.SUIT_JOKER;
            bool suited = true;
            for (int i = 0; i < cards.Length; i++)
            {
                if (cards[i].cardRank == Rank.RANK_JOKER || cards[i].cardSuit == Suit.SUIT_JOKER)
                {
                    id += 1L << 39;
                }
                else
                {
                    id += 1L << (((int)cards[i].cardRank + 12) % 13 * 3);
                    if (suit != Suit.SUIT_JOKER && cards[i].cardSuit != suit)
                    {
                        suited = false;
                    }
                    suit = cards[i].cardSuit;
                }
            }
            if (suited)
            {
                id |= 1L << 42;
            }
            return id;
        }
    }
}
