/*
 * Three-card hand that ranks itself after turning wild cards into jokers and compares through
 * Compare.ThreeCard.
 */
using System;

namespace PokerNight
{
    public class ThreeCardHand : BaseHand
    {
        public ThreeCardHand(byte newID) :
            base(newID){ }

        public override HandRank RankHand()
        {
            Card[] handCards = Cards;

            // Each card found in wilds becomes a joker in rank and suit so the ranking treats it
            // as wild; the result is kept in rank and bestHand.
            for (int i = 0; i < handCards.Length; ++i)
            {
                if (wilds.Contains(handCards[i]))
                {
                    handCards[i].cardRank = Rank.RANK_JOKER;
                    handCards[i].cardSuit = Suit.SUIT_JOKER;
                }
            }

            rank = CheckHand.BestHandThreeCard(out bestHand, handCards);
            return rank;
        }

        public override int CompareTo(BaseHand other)
        {
            return Compare.ThreeCard(this, other, wilds);
        }
    }
}
