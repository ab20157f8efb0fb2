namespace PokerNight
{
    /// <summary>
    /// Badugi hand: aces are low, and the ranking HIGHCARD to THREEKIND stands for a badugi of one
    /// to four cards.
    /// </summary>
    public class BadugiHand : BaseHand
    {
        public BadugiHand(byte newID): base(newID)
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

            // BestHandBadugi turns the low aces it keeps back into aces.
            rank = CheckHand.BestHandBadugi(out bestHand, dCards);

            return rank;
        }

        public override int CompareTo(BaseHand other)
        {
            return Compare.Badugi(this, other);
        }
    }
}
