/*
 * Compares two poker hands and returns 1 when the first wins, -1 when the second wins and 0 on a
 * tie, with one public entry point per game. Each game method first compares the HandRank
 * category. Only on a tie does it pull out the card arrays, turn wild cards into jokers (and aces
 * into low aces for the low games), sort them, and route them by category to a tie-break helper
 * such as HighCard, TwoPair, CommonKind or Straight. The seven-card, Omaha and low variants
 * instead copy the first five cards of bestHand into a fresh FiveCardHand or AceFiveLoHand, rank
 * it, and let that hand's CompareTo decide. Several methods rewrite the card entries they were
 * given in place, so callers see ranks and suits changed after a call.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PokerNight
{
    /// <summary>
    /// Every public comparer here uses the same sign convention, 1 for the first argument, -1 for
    /// the second and 0 for a tie, so results can be passed straight to sort routines or summed
    /// across hands.
    /// </summary>
    public static class Compare
    {
        // This one is for regular Poker only
        // returns 1 if first > second
        // returns 0 if first == second
        // returns -1 if first < second
        public static int FiveCard(BaseHand first, BaseHand second, List<Card> wilds)
        {
            // The category decides on its own whenever it differs; card-level work below runs only
            // when both hands share the same HandRank.
            if (first.Ranking > second.Ranking)
                return 1;
            if (second.Ranking > first.Ranking)
                return -1;
            // we have equal rankings
            // need to compare the cards
            Card[] firstCards = first.Cards;
            Card[] secondCards = second.Cards;
            // Hands of different sizes are treated as a tie rather than compared, because every
            // tie-break helper below indexes both arrays at the same positions.
            if (firstCards.Length != secondCards.Length)
                return 0;

            // Each card found in the wild list is rewritten in place to joker rank and joker suit.
            // List.Contains goes through Card's equality to decide membership. A null wilds list
            // skips the rewrite, so no card is treated as wild.
            for (int i = 0; i < firstCards.Length; i++)
            {
                if (wilds != null && wilds.Contains(firstCards[i]))
                {
                    firstCards[i].cardRank = Rank.RANK_JOKER;
                    firstCards[i].cardSuit = Suit.SUIT_JOKER;
                }
            }

            for (int i = 0; i < secondCards.Length; i++)
            {
                if (wilds != null && wilds.Contains(secondCards[i]))
                {
                    secondCards[i].cardRank = Rank.RANK_JOKER;
                    secondCards[i].cardSuit = Suit.SUIT_JOKER;
                }
            }

            // The helpers assume both arrays are sorted by Card's own ordering, with the highest
            // card last, because HighCard and TwoPair read positions from the end.
            Array.Sort(firstCards);
            Array.Sort(secondCards);
            int returnValue = 0;
            // A category with no case here, including any rank value not listed, leaves
            // returnValue at 0, so those hands tie.
            switch (first.Ranking)
            {
                case HandRank.HIGHCARD:
                    returnValue = HighCard(firstCards, secondCards);
                    break;
                case HandRank.PAIR:
                    returnValue = Pair(firstCards, secondCards);
                    break;
                case HandRank.TWOPAIR:
                    returnValue = TwoPair(firstCards, secondCards);
                    break;
                case HandRank.THREEKIND:
                    returnValue = ThreeKind(firstCards, secondCards);
                    break;
                case HandRank.STRAIGHT:
                    returnValue = Straight(firstCards, secondCards);
                    break;
                case HandRank.FLUSH:
                    returnValue = Flush(firstCards, secondCards);
                    break;
                case HandRank.FULLHOUSE:
                    returnValue = FullHouse(firstCards, secondCards);
                    break;
                case HandRank.FOURKIND:
                    returnValue = FourKind(firstCards, secondCards);
                    break;
                case HandRank.STRAIGHTFLUSH:
                    returnValue = StraightFlush(firstCards, secondCards);
                    break;
                case HandRank.ROYALFLUSH:
                    returnValue = RoyalFlush(firstCards, secondCards);
                    break;
                case HandRank.FIVEKIND:
                    returnValue = FiveKind(firstCards, secondCards);
                    break;
            }

            return returnValue;
        }

        // This one is for pai gow FiveCard only
        // returns 1 if first > second
        // returns 0 if first == second
        // returns -1 if first < second
        public static int PaiGowFiveCard(BaseHand first, BaseHand second, List<Card> wilds)
        {
            // Same category check and wild rewrite as FiveCard; the difference is in how jokers
            // are scored once the categories tie.
            if (first.Ranking > second.Ranking)
                return 1;
            if (second.Ranking > first.Ranking)
                return -1;
            // we have equal rankings
            // need to compare the cards
            Card[] firstCards = first.Cards;
            Card[] secondCards = second.Cards;
            if (firstCards.Length != secondCards.Length)
                return 0;

            for (int i = 0; i < firstCards.Length; i++)
            {
                if (wilds != null && wilds.Contains(firstCards[i]))
                {
                    firstCards[i].cardRank = Rank.RANK_JOKER;
                    firstCards[i].cardSuit = Suit.SUIT_JOKER;
                }
            }

            for (int i = 0; i < secondCards.Length; i++)
            {
                if (wilds != null && wilds.Contains(secondCards[i]))
                {
                    secondCards[i].cardRank = Rank.RANK_JOKER;
                    secondCards[i].cardSuit = Suit.SUIT_JOKER;
                }
            }

            // Sorting happens while wild cards still carry joker rank, so their positions follow
            // the joker value, not the ace value they receive further down.
            Array.Sort(firstCards);
            Array.Sort(secondCards);
            int returnValue = 0;

            // first check straight, flush, straightflush, royal flush
            switch (first.Ranking)
            {
                // Straight and flush types are settled first while jokers are still jokers, so
                // HighStraight can use them to fill gaps. Every other category leaves returnValue
                // at 0 here and is decided by the second switch.
                case HandRank.STRAIGHT:
                    returnValue = Straight(firstCards, secondCards);
                    break;
                case HandRank.FLUSH:
                    returnValue = Flush(firstCards, secondCards);
                    break;
                case HandRank.STRAIGHTFLUSH:
                    returnValue = StraightFlush(firstCards, secondCards);
                    break;
                case HandRank.ROYALFLUSH:
                    returnValue = RoyalFlush(firstCards, secondCards);
                    break;
            }

            // the reset the jokers to aces so we sort correctly
            for (int i = 0; i < firstCards.Length; i++)
            {
                // The joker's rank becomes ace but its suit stays SUIT_JOKER. That way the
                // pair-type tie-breaks below count each joker as an ace, not as a wild rank.
                if (firstCards[i].cardRank == Rank.RANK_JOKER)
                {
                    firstCards[i].cardRank = Rank.RANK_ACE;
                }
            }

            for (int i = 0; i < secondCards.Length; i++)
            {
                if (secondCards[i].cardRank == Rank.RANK_JOKER)
                {
                    secondCards[i].cardRank = Rank.RANK_ACE;
                }
            }

            // This switch never lists the straight or flush categories, so the result from the
            // first switch for those hands survives unchanged.
            switch (first.Ranking)
            {
                // now determine the winner using the other methods
                case HandRank.HIGHCARD:
                    returnValue = HighCard(firstCards, secondCards);
                    break;
                case HandRank.PAIR:
                    returnValue = Pair(firstCards, secondCards);
                    break;
                case HandRank.TWOPAIR:
                    returnValue = TwoPair(firstCards, secondCards);
                    break;
                case HandRank.THREEKIND:
                    returnValue = ThreeKind(firstCards, secondCards);
                    break;
                case HandRank.FULLHOUSE:
                    returnValue = FullHouse(firstCards, secondCards);
                    break;
                case HandRank.FOURKIND:
                    returnValue = FourKind(firstCards, secondCards);
                    break;
                case HandRank.FIVEKIND:
                    returnValue = FiveKind(firstCards, secondCards);
                    break;
            }

            return returnValue;
        }

        // This one is for regular 5 card low poker
        // returns 1 if first > second
        // returns 0 if first == second
        // returns -1 if first < second
        public static int FiveCardLo(BaseHand first, BaseHand second, List<Card> wilds)
        {
            // Category comparison is the same as in the high games: a larger HandRank still
            // returns 1. Any low-hand inversion has to happen in the caller.
            if (first.Ranking > second.Ranking)
                return 1;
            if (second.Ranking > first.Ranking)
                return -1;
            // we have equal rankings
            // need to compare the cards
            Card[] firstCards = first.Cards;
            Card[] secondCards = second.Cards;
            if (firstCards.Length != secondCards.Length)
                return 0;

            // go through and set aces to low aces
            for (int i = 0; i < firstCards.Length; i++)
            {
                // Wild cards become jokers, and only non-wild aces are moved to RANK_LOW_ACE, so a
                // wild ace is scored as a joker, not as a low ace.
                if (wilds != null && wilds.Contains(firstCards[i]))
                {
                    firstCards[i].cardRank = Rank.RANK_JOKER;
                    firstCards[i].cardSuit = Suit.SUIT_JOKER;
                }
                else
                {
                    if (firstCards[i].cardRank == Rank.RANK_ACE)
                    {
                        firstCards[i].cardRank = Rank.RANK_LOW_ACE;
                    }
                }

            }

            for (int i = 0; i < secondCards.Length; i++)
            {
                if (wilds != null && wilds.Contains(secondCards[i]))
                {
                    secondCards[i].cardRank = Rank.RANK_JOKER;
                    secondCards[i].cardSuit = Suit.SUIT_JOKER;
                }
                else
                {
                    if (secondCards[i].cardRank == Rank.RANK_ACE)
                    {
                        secondCards[i].cardRank = Rank.RANK_LOW_ACE;
                    }
                }
            }

            // After the ace rewrite, low aces sort by RANK_LOW_ACE's position in the enum rather
            // than at the top.
            Array.Sort(firstCards);
            Array.Sort(secondCards);
            int returnValue = 0;
            // Straights and flushes have no case in this switch, so two equal-category hands of
            // those kinds tie with 0.
            switch (first.Ranking)
            {
                case HandRank.HIGHCARD:
                    returnValue = HighCard(firstCards, secondCards);
                    break;
                case HandRank.PAIR:
                    returnValue = Pair(firstCards, secondCards);
                    break;
                case HandRank.TWOPAIR:
                    returnValue = TwoPair(firstCards, secondCards);
                    break;
                case HandRank.THREEKIND:
                    returnValue = ThreeKind(firstCards, secondCards);
                    break;
                case HandRank.FULLHOUSE:
                    returnValue = FullHouse(firstCards, secondCards);
                    break;
                case HandRank.FOURKIND:
                    returnValue = FourKind(firstCards, secondCards);
                    break;
                case HandRank.FIVEKIND:
                    returnValue = FiveKind(firstCards, secondCards);
                    break;
            }

            return returnValue;
        }

        // This one is for three cards only
        // full house and quads are removed
        // trip, straight, flush, straight flush are kept
        public static int ThreeCard(BaseHand first, BaseHand second, List<Card> wilds)
        {
            // Categories are compared after remapping to the three-card order; see
            // ConvertThreeCardRank. Hand-rank values outside the six it maps, such as two pair,
            // full house or four of a kind, all collapse to HIGHCARD and tie with each other at
            // this step.
            if (ConvertThreeCardRank(first.Ranking) > ConvertThreeCardRank(second.Ranking))
                return 1;
            if (ConvertThreeCardRank(second.Ranking) > ConvertThreeCardRank(first.Ranking))
                return -1;
            // we have equal rankings
            // need to compare the cards
            Card[] firstCards = first.Cards;
            Card[] secondCards = second.Cards;
            if (firstCards.Length != secondCards.Length)
                return 0;

            for (int i = 0; i < firstCards.Length; i++)
            {
                if (wilds != null && wilds.Contains(firstCards[i]))
                {
                    firstCards[i].cardRank = Rank.RANK_JOKER;
                    firstCards[i].cardSuit = Suit.SUIT_JOKER;
                }
            }

            for (int i = 0; i < secondCards.Length; i++)
            {
                if (wilds != null && wilds.Contains(secondCards[i]))
                {
                    secondCards[i].cardRank = Rank.RANK_JOKER;
                    secondCards[i].cardSuit = Suit.SUIT_JOKER;
                }
            }

            Array.Sort(firstCards);
            Array.Sort(secondCards);
            int returnValue = 0;
            // The tie-break switches on the original first.Ranking. When two different original
            // ranks collapse to the same converted rank, the first hand's category picks the
            // helper.
            switch (first.Ranking)
            {
                case HandRank.HIGHCARD:
                    returnValue = HighCard(firstCards, secondCards);
                    break;
                case HandRank.PAIR:
                    returnValue = Pair(firstCards, secondCards);
                    break;
                case HandRank.THREEKIND:
                    returnValue = ThreeKind(firstCards, secondCards);
                    break;
                case HandRank.STRAIGHT:
                    returnValue = Straight(firstCards, secondCards);
                    break;
                case HandRank.FLUSH:
                    returnValue = Flush(firstCards, secondCards);
                    break;
                case HandRank.STRAIGHTFLUSH:
                    returnValue = StraightFlush(firstCards, secondCards);
                    break;
            }

            return returnValue;
        }

        // returns 1 if first > second
        // returns 0 if first == second
        // returns -1 if first < second
        public static int TwoCard(BaseHand first, BaseHand second)
        {
            // Two-card hands get no wild handling and only two tie-break paths. Any other equal
            // category returns 0.
            if (first.Ranking > second.Ranking)
                return 1;
            if (second.Ranking > first.Ranking)
                return -1;
            // we have equal rankings
            // need to compare the cards
            Card[] firstCards = first.Cards;
            Card[] secondCards = second.Cards;
            if (firstCards.Length != secondCards.Length)
                return 0;

            // Sorting is done in place on the arrays returned by Cards.
            Array.Sort(firstCards);
            Array.Sort(secondCards);
            int returnValue = 0;
            switch (first.Ranking)
            {
                case HandRank.HIGHCARD:
                    returnValue = HighCard(firstCards, secondCards);
                    break;
                case HandRank.PAIR:
                    returnValue = Pair(firstCards, secondCards);
                    break;
            }

            return returnValue;
        }

        // This one is for regular Badugi poker
        // returns 1 if first > second
        // returns 0 if first == second
        // returns -1 if first < second
        public static int Badugi(BaseHand first, BaseHand second)
        {
            // A larger HandRank wins outright; within the same rank the lower cards win, as the
            // negated HighCard below shows.
            if (first.Ranking > second.Ranking)
                return 1;
            if (second.Ranking > first.Ranking)
                return -1;
            // we have equal rankings
            // need to compare the cards
            Card[] firstCards = first.bestHand.ToArray<Card>();
            Card[] secondCards = second.bestHand.ToArray<Card>();
            if (firstCards.Length != secondCards.Length)
                return 0;

            // go through and set aces to low aces
            for (int i = 0; i < firstCards.Length; i++)
            {
                // Aces move to RANK_LOW_ACE before sorting so they take the low end of the order
                // in the highest-first comparison.
                if (firstCards[i].cardRank == Rank.RANK_ACE)
                {
                    firstCards[i].cardRank = Rank.RANK_LOW_ACE;
                }
            }

            for (int i = 0; i < secondCards.Length; i++)
            {
                if (secondCards[i].cardRank == Rank.RANK_ACE)
                {
                    secondCards[i].cardRank = Rank.RANK_LOW_ACE;
                }
            }

            Array.Sort(firstCards);
            Array.Sort(secondCards);
            // HighCard favours the higher top card, so negating it makes the lower hand win. For
            // example, with sorted ranks 3,5,6,7 against 2,3,4,8, the top cards 7 and 8 differ,
            // HighCard returns -1, and the result is 1 for the first hand.
            int returnValue = -HighCard(firstCards, secondCards);

            // reset all the aces back
            for (int i = 0; i < firstCards.Length; i++)
            {
                // Low aces are restored to RANK_ACE after the result is computed, so the cards
                // read as ordinary aces again once the method returns.
                if (firstCards[i].cardRank == Rank.RANK_LOW_ACE)
                {
                    firstCards[i].cardRank = Rank.RANK_ACE;
                }
            }

            for (int i = 0; i < secondCards.Length; i++)
            {
                if (secondCards[i].cardRank == Rank.RANK_LOW_ACE)
                {
                    secondCards[i].cardRank = Rank.RANK_ACE;
                }
            }

            return returnValue;
        }

        // This one is for Texas Hold Em and Lowball
        // returns 1 if first > second
        // returns 0 if first == second
        // returns -1 if first < second
        public static int SevenCard(BaseHand first, BaseHand second, List<Card> wilds)
        {
            if (first.Ranking > second.Ranking)
                return 1;
            if (second.Ranking > first.Ranking)
                return -1;

            // On a category tie, the first five entries of each bestHand are copied into fresh
            // FiveCardHand objects and re-ranked. The tie-break then comes from
            // FiveCardHand.CompareTo rather than the helpers in this class.
            FiveCardHand firstBest = new FiveCardHand(0);
            FiveCardHand secondBest = new FiveCardHand(0);
            // The method reads bestHand positions 0 through 4, so each bestHand must already hold
            // at least five cards or the indexing throws.
            firstBest.AddCard(first.bestHand[0]);
            firstBest.AddCard(first.bestHand[1]);
            firstBest.AddCard(first.bestHand[2]);
            firstBest.AddCard(first.bestHand[3]);
            firstBest.AddCard(first.bestHand[4]);
            firstBest.RankHand();
            
            secondBest.AddCard(second.bestHand[0]);
            secondBest.AddCard(second.bestHand[1]);
            secondBest.AddCard(second.bestHand[2]);
            secondBest.AddCard(second.bestHand[3]);
            secondBest.AddCard(second.bestHand[4]);
            secondBest.RankHand();
                        
            // The result is whatever CompareTo returns for the two rebuilt hands.
            return firstBest.CompareTo(secondBest);
        }

        // This one is for Lowball
        // returns 1 if first > second
        // returns 0 if first == second
        // returns -1 if first < second
        public static int SevenCardLowball(BaseHand first, BaseHand second, List<Card> wilds)
        {
            if (first.Ranking > second.Ranking)
                return 1;
            if (second.Ranking > first.Ranking)
                return -1;

            // The body is the same as SevenCard: FiveCardHand ordering decides ties, with no
            // low-specific conversion in this method.
            FiveCardHand firstBest = new FiveCardHand(0);
            FiveCardHand secondBest = new FiveCardHand(0);
            firstBest.AddCard(first.bestHand[0]);
            firstBest.AddCard(first.bestHand[1]);
            firstBest.AddCard(first.bestHand[2]);
            firstBest.AddCard(first.bestHand[3]);
            firstBest.AddCard(first.bestHand[4]);
            firstBest.RankHand();

            secondBest.AddCard(second.bestHand[0]);
            secondBest.AddCard(second.bestHand[1]);
            secondBest.AddCard(second.bestHand[2]);
            secondBest.AddCard(second.bestHand[3]);
            secondBest.AddCard(second.bestHand[4]);
            secondBest.RankHand();

            return firstBest.CompareTo(secondBest);
        }

        // returns 1 if first > second
        // returns 0 if first == second
        // returns -1 if first < second
        public static int Omaha(BaseHand first, BaseHand second)
        {
            if (first.Ranking > second.Ranking)
                return 1;
            if (second.Ranking > first.Ranking)
                return -1;
            // we have equal rankings
            // need to compare the cards
            FiveCardHand firstBest = new FiveCardHand(0);
            FiveCardHand secondBest = new FiveCardHand(0);
            firstBest.AddCard(first.bestHand[0]);
            firstBest.AddCard(first.bestHand[1]);
            firstBest.AddCard(first.bestHand[2]);
            firstBest.AddCard(first.bestHand[3]);
            firstBest.AddCard(first.bestHand[4]);
            firstBest.RankHand();

            secondBest.AddCard(second.bestHand[0]);
            secondBest.AddCard(second.bestHand[1]);
            secondBest.AddCard(second.bestHand[2]);
            secondBest.AddCard(second.bestHand[3]);
            secondBest.AddCard(second.bestHand[4]);
            secondBest.RankHand();

            return firstBest.CompareTo(secondBest);
        }

        // Omaha 8 Lo or better
        // returns 1 if first > second
        // returns 0 if first == second
        // returns -1 if first < second
        public static int OmahaLo(BaseHand first, BaseHand second)
        {
            if (first.Ranking > second.Ranking)
                return 1;
            if (second.Ranking > first.Ranking)
                return -1;
            // we have equal rankings
            // need to compare the cards
            AceFiveLoHand firstBest = new AceFiveLoHand(0);
            AceFiveLoHand secondBest = new AceFiveLoHand(0);
            firstBest.AddCard(first.bestHand[0]);
            firstBest.AddCard(first.bestHand[1]);
            firstBest.AddCard(first.bestHand[2]);
            firstBest.AddCard(first.bestHand[3]);
            firstBest.AddCard(first.bestHand[4]);
            firstBest.RankHand();

            secondBest.AddCard(second.bestHand[0]);
            secondBest.AddCard(second.bestHand[1]);
            secondBest.AddCard(second.bestHand[2]);
            secondBest.AddCard(second.bestHand[3]);
            secondBest.AddCard(second.bestHand[4]);
            secondBest.RankHand();

            // The comparison result is captured before the ace restoration below, so changing
            // ranks afterwards cannot affect it.
            int returnValue = firstBest.CompareTo(secondBest);
            // Any card left at RANK_LOW_ACE inside either temporary hand is set back to RANK_ACE
            // through the hand's indexer, walking Size entries.
            for (int i = 0; i < firstBest.Size; i++)
            {
                if (firstBest[i].cardRank == Rank.RANK_LOW_ACE)
                {
                    firstBest[i].cardRank = Rank.RANK_ACE;
                }
            }

            for (int i = 0; i < secondBest.Size; i++)
            {
                if (secondBest[i].cardRank == Rank.RANK_LOW_ACE)
                {
                    secondBest[i].cardRank = Rank.RANK_ACE;
                }
            }

            return returnValue;
        }

        // returns 1 if first > second
        // returns 0 if first == second
        // returns -1 if first < second
        public static int SevenCardLo(BaseHand first, BaseHand second, List<Card> wilds)
        {
            if (first.Ranking > second.Ranking)
                return 1;
            if (second.Ranking > first.Ranking)
                return -1;

            // Same flow as OmahaLo: five cards from each bestHand go into an AceFiveLoHand, which
            // ranks them and compares.
            AceFiveLoHand firstBest = new AceFiveLoHand(0);
            AceFiveLoHand secondBest = new AceFiveLoHand(0);
            firstBest.AddCard(first.bestHand[0]);
            firstBest.AddCard(first.bestHand[1]);
            firstBest.AddCard(first.bestHand[2]);
            firstBest.AddCard(first.bestHand[3]);
            firstBest.AddCard(first.bestHand[4]);
            firstBest.RankHand();

            secondBest.AddCard(second.bestHand[0]);
            secondBest.AddCard(second.bestHand[1]);
            secondBest.AddCard(second.bestHand[2]);
            secondBest.AddCard(second.bestHand[3]);
            secondBest.AddCard(second.bestHand[4]);
            secondBest.RankHand();

            int returnValue = firstBest.CompareTo(secondBest);
            // Low aces are restored after the result is taken, the same way OmahaLo does it.
            for (int i = 0; i < firstBest.Size; i++)
            {
                if (firstBest[i].cardRank == Rank.RANK_LOW_ACE)
                {
                    firstBest[i].cardRank = Rank.RANK_ACE;
                }
            }

            for (int i = 0; i < secondBest.Size; i++)
            {
                if (secondBest[i].cardRank == Rank.RANK_LOW_ACE)
                {
                    secondBest[i].cardRank = Rank.RANK_ACE;
                }
            }

            return returnValue;
        }

        // This one is for three card hand comparison
        private static HandRank ConvertThreeCardRank(HandRank rank)
        {
            // The mapping reorders categories for three-card hands. Taking HandRank in the order
            // the FiveCard switch lists it, it ranks straight flush above three of a kind, then
            // straight, flush, pair and high card. Only the relative order of the returned values
            // matters; the returned names are not the real categories.
            switch (rank)
            {
                case HandRank.STRAIGHTFLUSH:
                    return HandRank.FLUSH;
                case HandRank.THREEKIND:
                    return HandRank.STRAIGHT;
                case HandRank.STRAIGHT:
                    return HandRank.THREEKIND;
                case HandRank.FLUSH:
                    return HandRank.TWOPAIR;
                case HandRank.PAIR:
                    return HandRank.PAIR;
                default:
                    return HandRank.HIGHCARD;
            }
        }

        // compare two hands given they are of the same rank
        // return 0 is they are equal
        // retern 1 if hand1 wins
        // return -1 if hand2 wins
        public static int EqualHands(Card[] hand1, Card[] hand2, HandRank rank)
        {
            // Both arrays are sorted in place, and no wild or ace rewriting is done here, so
            // callers must prepare jokers themselves before calling.
            int returnValue = 0;
            Array.Sort(hand1);
            Array.Sort(hand2);

            switch (rank)
            {
                case HandRank.HIGHCARD:
                    returnValue = HighCard(hand1, hand2);
                    break;
                case HandRank.PAIR:
                    returnValue = Pair(hand1, hand2);
                    break;
                case HandRank.TWOPAIR:
                    returnValue = TwoPair(hand1, hand2);
                    break;
                case HandRank.THREEKIND:
                    returnValue = ThreeKind(hand1, hand2);
                    break;
                case HandRank.STRAIGHT:
                    returnValue = Straight(hand1, hand2);
                    break;
                case HandRank.FLUSH:
                    returnValue = Flush(hand1, hand2);
                    break;
                case HandRank.FULLHOUSE:
                    returnValue = FullHouse(hand1, hand2);
                    break;
                case HandRank.FOURKIND:
                    returnValue = FourKind(hand1, hand2);
                    break;
                case HandRank.STRAIGHTFLUSH:
                    returnValue = StraightFlush(hand1, hand2);
                    break;
                case HandRank.ROYALFLUSH:
                    returnValue = RoyalFlush(hand1, hand2);
                    break;
                case HandRank.FIVEKIND:
                    returnValue = FiveKind(hand1, hand2);
                    break;
            }

            return returnValue;
        }

        // hands can be a wild only hand when evaluating hands with wild cards
        // returns 1 if hand1 wins
        // returns -1 if hand2 wins
        // returns 0 if push
        public static int HighCard(Card[] hand1, Card[] hand2)
        {
            int returnValue = 0;
            // Walks from the last index down and stops at the first rank difference. For example,
            // 2,5,9,J,K against 3,4,9,Q,K: the kings match, then J is below Q, giving -1. The loop
            // runs over hand1's length and reads hand2 at the same indices, and two equal
            // sequences return 0.
            for (int i = hand1.Length - 1; i >= 0; i--)
            {
                if (hand1[i].cardRank > hand2[i].cardRank)
                {
                    returnValue = 1;
                    break;
                }
                if (hand2[i].cardRank > hand1[i].cardRank)
                {
                    returnValue = -1;
                    break;
                }
            }

            return returnValue;
        }

        // returns 1 if hand1 wins
        // returns -1 if hand2 wins
        // returns 0 if push
        public static int Pair(Card[] hand1, Card[] hand2)
        {
            // Pairs share the generic same-rank comparison with trips, full houses and quads.
            return CommonKind(hand1, hand2);
        }

        // returns 1 if hand1 wins
        // returns -1 if hand2 wins
        // returns 0 if push
        public static int TwoPair(Card[] hand1, Card[] hand2)
        {
            // This expects exactly five cards sorted ascending, which leaves three layouts for two
            // pair. The default assumes the kicker sits in the middle, as in 3,3,7,9,9. If the top
            // two ranks differ, the kicker is last, as in 3,3,7,7,K, so the high pair comes from
            // index 3. If the bottom two differ, the kicker is first, as in 2,5,5,8,8, so the low
            // pair comes from index 1.
            Rank pair1Card1 = hand1[4].cardRank;
            Rank pair1Card2 = hand1[0].cardRank;
            Rank highCard1 = hand1[2].cardRank;
            if (hand1[4].cardRank != hand1[3].cardRank)
            {
                highCard1 = hand1[4].cardRank;
                pair1Card1 = hand1[3].cardRank;
            }
            else if (hand1[0].cardRank != hand1[1].cardRank)
            {
                highCard1 = hand1[0].cardRank;
                pair1Card2 = hand1[1].cardRank;
            }

            Rank pair2Card1 = hand2[4].cardRank;
            Rank pair2Card2 = hand2[0].cardRank;
            Rank highCard2 = hand2[2].cardRank;
            if (hand2[4].cardRank != hand2[3].cardRank)
            {
                highCard2 = hand2[4].cardRank;
                pair2Card1 = hand2[3].cardRank;
            }
            else if (hand2[0].cardRank != hand2[1].cardRank)
            {
                highCard2 = hand2[0].cardRank;
                pair2Card2 = hand2[1].cardRank;
            }

            // Comparison is lexicographic: high pair first, then low pair, then kicker. For
            // example, 9,9,3,3,7 against 9,9,3,3,K ties on both pairs, so the kicker gives -1.
            if (pair1Card1 > pair2Card1 ||
                    (pair1Card1 == pair2Card1 && 
                    (pair1Card2 > pair2Card2 ||
                    (pair1Card2 == pair2Card2 && highCard1 > highCard2))))
            {
                return 1;
            }

            if (pair2Card1 > pair1Card1 ||
                    (pair1Card1 == pair2Card1 &&
                    (pair2Card2 > pair1Card2 ||
                    (pair1Card2 == pair2Card2 && highCard2 > highCard1))))
            {
                return -1;
            }
            
            return 0;
        }
    
        // returns 1 if hand1 wins
        // returns -1 if hand2 wins
        // returns 0 if push
        public static int ThreeKind(Card[] hand1, Card[] hand2)
        {
            return CommonKind(hand1, hand2);
        }

        // returns 1 if hand1 wins
        // returns -1 if hand2 wins
        // returns 0 if push
        public static int Straight(Card[] hand1, Card[] hand2)
        {
            // Only the top card of each straight matters, as worked out by HighStraight, which
            // also accounts for jokers and ace placement.
            Rank highCardHand1 = HighStraight(hand1);
            Rank highCardHand2 = HighStraight(hand2);

            if (highCardHand1 > highCardHand2)
                return 1;
            if (highCardHand2 > highCardHand1)
                return -1;

            return 0;
        }

        // returns 1 if hand1 wins
        // returns -1 if hand2 wins
        // returns 0 if push
        public static int Flush(Card[] hand1, Card[] hand2)
        {
            // Fresh Card objects are built so the joker-to-ace change below stays in the temporary
            // arrays and leaves the caller's cards alone.
            Card[] tempHand1 = new Card[hand1.Length];
            Card[] tempHand2 = new Card[hand2.Length];
            // set temp with all aces high
            for(int i = 0; i < hand1.Length; i++)
            {
                // Jokers count as aces for flush ranking. The copies keep the original array order
                // and are not re-sorted before HighCard reads them from the end.
                tempHand1[i] = new Card(hand1[i].cardSuit, hand1[i].cardRank);
                if (tempHand1[i].cardRank == Rank.RANK_JOKER)
                {
                    tempHand1[i].cardRank = Rank.RANK_ACE;
                }
            }
            
            for (int i = 0; i < hand2.Length; i++)
            {
                tempHand2[i] = new Card(hand2[i].cardSuit, hand2[i].cardRank);
                if (tempHand2[i].cardRank == Rank.RANK_JOKER)
                {
                    tempHand2[i].cardRank = Rank.RANK_ACE;
                }
            }

            return HighCard(tempHand1, tempHand2);
        }

        // returns 1 if hand1 wins
        // returns -1 if hand2 wins
        // returns 0 if push
        public static int FullHouse(Card[] hand1, Card[] hand2)
        {
            return CommonKind(hand1, hand2);
        }

        // returns 1 if hand1 wins
        // returns -1 if hand2 wins
        // returns 0 if push
        public static int FourKind(Card[] hand1, Card[] hand2)
        {
            return CommonKind(hand1, hand2);
        }

        // returns 1 if hand1 wins
        // returns -1 if hand2 wins
        // returns 0 if push
        public static int StraightFlush(Card[] hand1, Card[] hand2)
        {
            // A straight flush is broken only by its top card, the same way as a plain straight.
            return Straight(hand1, hand2);
        }

        // returns 1 if hand1 wins
        // returns -1 if hand2 wins
        // returns 0 if push
        public static int FiveKind(Card[] hand1, Card[] hand2)
        {
            int returnValue = 0;
            // Only index 0 is compared, since all five cards of the hand are taken to share one
            // rank.
            if (hand1[0].cardRank > hand2[0].cardRank)
                returnValue = 1;
            else if (hand2[0].cardRank > hand1[0].cardRank)
                returnValue = -1;

            return returnValue;
        }

        // returns 1 if hand1 wins
        // returns -1 if hand2 wins
        // returns 0 if push
        public static int RoyalFlush(Card[] hand1, Card[] hand2)
        {
            // Every royal flush ties with every other, since all of them share the same ranks.
            return 0;
        }

        // returns 1 if hand1 wins
        // returns -1 if hand2 wins
        // returns 0 if push
        // takes care of pair, three kind, four kind, full house
        public static int CommonKind(Card[] hand1, Card[] hand2)
        {
            int returnValue = 0;
            // Each hand's play rank comes from CheckHand.FindMost, and the higher play rank wins
            // straight away.
            Rank playRank1 = CheckHand.FindMost(hand1);
            Rank playRank2 = CheckHand.FindMost(hand2);
            if (playRank1 > playRank2)
            {
                returnValue = 1;
            }
            else if (playRank2 > playRank1)
            {
                returnValue = -1;
            }
            else
            {
                // go through and remove that rank
                // and compare left over cards
                List<Card> copyHand1 = new List<Card>();
                List<Card> copyHand2 = new List<Card>();

                // When the play ranks match, cards of that rank and all jokers are dropped,
                // leaving only the kickers. For example, a pair of nines with 2,5,K against a pair
                // of nines with 3,5,K leaves kickers 2,5,K and 3,5,K. The kings and fives match,
                // and 2 against 3 gives -1.
                for (int i = 0; i < hand1.Length;  i++)
                {
                    if (hand1[i].cardRank != Rank.RANK_JOKER && hand1[i].cardRank != playRank1)
                    {
                        copyHand1.Add(hand1[i]);
                    }
                }

                for (int i = 0; i < hand2.Length; i++)
                {
                    if (hand2[i].cardRank != Rank.RANK_JOKER && hand2[i].cardRank != playRank2)
                    {
                        copyHand2.Add(hand2[i]);
                    }
                }

                // When nothing is left after the removal, as with two matching five-of-a-kind
                // hands, the hands tie without calling HighCard.
                if (copyHand1.Count == 0 && copyHand2.Count == 0)
                {
                    returnValue=0;
                }
                else
                {
                    // The leftover lists keep the order of the sorted input, so HighCard still
                    // reads the highest kicker last.
                    returnValue = HighCard(copyHand1.ToArray(), copyHand2.ToArray());
                }
            }
            
            return returnValue;
        }

        /// <summary>
        /// Works out the top rank of a straight whose gaps may be filled by jokers. It scans the
        /// non-joker, non-ace cards for the lowest and highest rank, then either places an ace or
        /// stretches the run upward with the spare cards.
        /// </summary>
        public static Rank HighStraight(Card[] cards)
        {
            // find the low card in the straight
            // find the count of cards in straight
            // add provide the count of wild cards
            // and a highcard
            bool foundAce = false;
            // RANK_JOKER serves as a not-yet-set marker for low and hi, which is why each
            // comparison below also accepts the joker value.
            Rank low = Rank.RANK_JOKER;
            Rank hi = Rank.RANK_JOKER;
            // check for first card in straight including wild
            int i;
            for (i = 0; i < cards.Length; i++)
            {
                if (cards[i].cardRank != Rank.RANK_JOKER)
                {   // not wild
                    // Aces are only flagged here and kept out of low and hi, since an ace can sit
                    // at either end of a straight.
                    if (cards[i].cardRank == Rank.RANK_ACE)
                    {
                        // aces are special, so store it away
                        foundAce = true;
                    }
                    else
                    {
                        if (cards[i].cardRank < low || low == Rank.RANK_JOKER)
                        {
                            low = cards[i].cardRank;
                        }
                        if (cards[i].cardRank > hi || hi == Rank.RANK_JOKER)
                        {
                            hi = cards[i].cardRank;
                        }
                    }
                }
            }

            if (foundAce)
            {
                // special case
                // if there are enough wild cards
                // after the last card, build normal
                if (((int)Rank.RANK_ACE - (int)low) >= cards.Length)
                {
                    // This returns the Rank whose underlying value is cards.Length - 1, taking the
                    // ace as the bottom of the straight.
                    return (Rank)(cards.Length -1);
                }
                // Otherwise the ace tops the straight, with jokers filling any gaps below it.
                return Rank.RANK_ACE; // all others in straight with aces high
            }

            Rank hiCardRank = Rank.RANK_ACE;
            // top card is hi plus the cards left over once the distance from low to hi is filled
            int topCard = (int)hi + (cards.Length - ((int)hi - (int)low) - 1);
            // The top is capped at ace. For example, J,Q,K with two jokers has two spare cards,
            // and K plus two passes the ace, so the result is ace.
            if (topCard >= (int)Rank.RANK_ACE)
            {
                hiCardRank = Rank.RANK_ACE;
            }
            else
            {
                hiCardRank = (Rank)topCard;
            }

            return hiCardRank;
        }
    }
}
