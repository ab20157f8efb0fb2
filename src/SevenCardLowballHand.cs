using System;
using System.Linq;

namespace PokerNight
{
    /// <summary>
    /// Seven card hand
    /// </summary>
    public class SevenCardLowballHand : BaseHand
    {
        public SevenCardLowballHand(byte newID): base(newID)
        {
        }
        #region Override RankHand, CompareTo
        /// <summary>
        /// Override the RankHand() function for Lowball special rules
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

            // Picks the lowest hand, so bestHand holds the lowest combination and not the highest.
            rank = CheckHand.WorstHandPoker(out bestHand, dCards);

            return rank;
        }

        /// <summary>
        /// Compare hands with this game's rules
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override int CompareTo(BaseHand other)
        {
            // The wild list is passed along because comparing lowball hands needs to know which
            // cards are wild.
            return Compare.SevenCardLowball(this, other, this.wilds);
        }
        #endregion
    }
}
