namespace PokerNight
{
    /// <summary>
    /// The lowest 'Ace-Five' hand of five out of up to seven cards: aces are low, straights and
    /// flushes do not count.
    /// </summary>
    public class SevenCardLoHand : BaseHand
    {
        public SevenCardLoHand(byte newID): base(newID)
        {
        }

        public override HandRank RankHand()
        {
            Card[] dCards = this.Cards;

            for (int i = 0; i < dCards.Length; ++i)
            {
                if (wilds.Contains(dCards[i]))
                {
                    dCards[i].cardRank = Rank.RANK_JOKER;
                    dCards[i].cardSuit = Suit.SUIT_JOKER;
                }
                else if (dCards[i].cardRank == Rank.RANK_ACE)
                {
                    dCards[i].cardRank = Rank.RANK_LOW_ACE;
                }
            }

            rank = CheckHand.BestSevenLoHand(out bestHand, dCards);

            // Aces in bestHand go back to normal aces for display and the low qualifier.
            for (int i = 0; i < bestHand.Count; ++i)
            {
                if (bestHand[i].cardRank == Rank.RANK_LOW_ACE)
                {
                    bestHand[i].cardRank = Rank.RANK_ACE;
                }
            }

            return rank;
        }

        public override int CompareTo(BaseHand other)
        {
            return Compare.SevenCardLo(this, other, wilds);
        }
    }
}
