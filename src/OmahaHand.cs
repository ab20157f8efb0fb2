namespace PokerNight
{
    /// <summary>
    /// Omaha high hand: the best five cards from exactly two of the first four (down) cards and
    /// three of the community cards.
    /// </summary>
    public class OmahaHand : BaseHand
    {
        public OmahaHand(byte newID): base(newID)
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
            }

            rank = CheckHand.BestHandOmaha(out bestHand, dCards);

            return rank;
        }

        public override int CompareTo(BaseHand other)
        {
            return Compare.Omaha(this, other);
        }
    }
}
