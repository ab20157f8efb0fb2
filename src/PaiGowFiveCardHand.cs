namespace PokerNight
{
    /// <summary>
    /// Hand for the five-card Pai Gow variant. Wild cards are ranked as jokers.
    /// </summary>
    public class PaiGowFiveCardHand : BaseHand
    {
        /// <summary>
        /// Constructor calls base constructor
        /// </summary>
        /// <param name="newID">Byte specifying the ID of the player</param>
        public PaiGowFiveCardHand(byte newID)
            : base(newID)
        {
        }

        /// <summary>
        /// Best hand ranking logic for Pai Gow
        /// </summary>
        /// <returns>The rank of the best hand</returns>
        public override HandRank RankHand()
        {
            Card[] handTemp = Cards;

            // Check each wild against each card in the hand for match
            for (int i = 0; i < handTemp.Length; i++)
            {
                // Any card found in the wild set is turned into a joker in both rank and suit, so
                // BestHandPaiGow can treat it as wild.
                if (wilds.Contains(handTemp[i]))
                {
                    handTemp[i].cardRank = Rank.RANK_JOKER;
                    handTemp[i].cardSuit = Suit.SUIT_JOKER;
                }
            }
            // Get the rank of the hand
            rank = CheckHand.BestHandPaiGow(out bestHand, handTemp);

            return rank;
        }

        // Compares hand based on Pai Gow ruleset
        public override int CompareTo(BaseHand other)
        {
            // The same wild set is passed in so that comparing hands follows the same wild rule as
            // ranking them.
            return Compare.PaiGowFiveCard(this, other, wilds);
        }
    }
}
