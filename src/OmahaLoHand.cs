using System;

namespace PokerNight
{
    public class OmahaLoHand : BaseHand
    {
        public OmahaLoHand(byte newID): base(newID)
	    {
	    }

        #region Override RankHand and CompareTo
        /// <summary>
        /// Override the RankHand() function for Omaha Lo special rules
        /// </summary>
        /// <returns></returns>
        public override HandRank RankHand()
        {
            Card[] dCards = this.Cards;

            for (int i = 0; i < dCards.Length; ++i)
            {
                if (wilds.Contains(dCards[i]))                                      //If the card is a wild it reduces to a joker
                {
                    dCards[i].cardRank = Rank.RANK_JOKER;                           //Change wilds to jokers
                    dCards[i].cardSuit = Suit.SUIT_JOKER;
                }
                else if (dCards[i].cardRank == Rank.RANK_ACE)                       //The ACE has its value changed from a high ace
                {                                                                   //to a low ace. This is better then have ace have 
                    dCards[i].cardRank = Rank.RANK_LOW_ACE;                         //two values.
                }
            }

            // Only after every ace has become a low ace is the hand ranked, so aces always count
            // low in this ranking.
            rank = CheckHand.BestHandOmahaLo(out bestHand, dCards);

            // Aces in bestHand go back to normal aces for display. The cards in bestHand come from
            // the copies, so the held cards were never changed.
            for (int i = 0; i < bestHand.Count; ++i)
            {         
                if (bestHand[i].cardRank == Rank.RANK_LOW_ACE)
                {
                    bestHand[i].cardRank = Rank.RANK_ACE;                           //Card value is changed back to a normal ace
                }
            }

            return rank;
        }

        /// <summary>
        /// Compare hands with this game's rules
        /// </summary>
        /// <param name="other"></param>
        /// <returns></returns>
        public override int CompareTo(BaseHand other)
        {
            return Compare.OmahaLo(this, other);
        }
        #endregion
    }
}
