using System;

namespace PokerNight
{
    /// <summary>
    /// Two card hand.
    /// </summary>
    public class TwoCardHand : BaseHand
    {
        public TwoCardHand(byte newID): base(newID)
        {
            
        }

        #region Override RankHand and CompareTo
        /// <summary>
        /// Override the RankHand() function for two card special rules
        /// </summary>
        /// <returns></returns>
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

            // Ranks with the two-card routine in place of the five-card poker ranking.
            rank = CheckHand.BestHandTwoCard(out bestHand, dCards);

            return rank;
        }

        /// <summary>
        /// Compare hands with this game's rules
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override int CompareTo(BaseHand other)
        {
            // Ties and ordering follow the two-card rules, whatever kind of hand other is.
            return Compare.TwoCard(this, other);
        }
        #endregion
    }
}
