using System;
using System.Linq;

namespace PokerNight
{
    public class AceFiveLoHand : BaseHand
    {
        public AceFiveLoHand(byte newID)
            : base(newID)
        {

        }

        /// <summary>
        /// Ranks the hand with aces counted as the lowest card, then turns aces in the best hand
        /// back to high for display.
        /// </summary>
        public override HandRank RankHand()
        {
            // Cards returns copies, so the wild and ace changes below never reach the hand's own
            // cards.
            Card[] modifedHand = this.Cards;
            //set the ace to low for evaluation
            for (int i = 0; i < modifedHand.Length; i++)
            {
                // Wild cards become jokers for the evaluator. They are not restored afterwards.
                if (wilds.Contains(modifedHand[i]))
                {
                    modifedHand[i].cardRank = Rank.RANK_JOKER;
                    modifedHand[i].cardSuit = Suit.SUIT_JOKER;
                }
                else if (modifedHand[i].cardRank == Rank.RANK_ACE)
                    modifedHand[i].cardRank = Rank.RANK_LOW_ACE;
            }
            rank = CheckHand.BestHandHiLo(out bestHand, modifedHand);

            //set the best hand aces back to high
            for (int i = 0; i < bestHand.Count; i++)
            {
                // Only aces inside bestHand are restored; low aces outside it stay RANK_LOW_ACE.
                if (bestHand[i].cardRank == Rank.RANK_LOW_ACE)
                    bestHand[i].cardRank = Rank.RANK_ACE;
            }

            return rank;
        }

        public override int CompareTo(BaseHand other)
        {
            return Compare.FiveCardLo(this, other, wilds);
        }
    }
}
