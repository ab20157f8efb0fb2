/*
 * Ranks poker hands for several game variants in one of two ways: it classifies a given card set
 * into a HandRank, or it tries every five-card combination (two-card for four Omaha cards) and
 * keeps the highest or lowest ranked one. The searching methods walk increasing index tuples, rank
 * each tuple with one of the private Rank methods, and settle equal categories with
 * Compare.EqualHands. The Rank methods combine the Is predicates, which treat RANK_JOKER both as a
 * wild card and as a "not set yet" marker. LegalPaiGowHand instead checks a player's split of
 * cards into a high hand and a two-card low hand. There are no fields, but the Pai Gow and Badugi
 * paths rewrite cardRank on the Card objects they are given, so callers see those changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PokerNight
{
    /// <summary>
    /// Static and stateless: every result comes from the arguments. Any lasting effect lands on the
    /// Card objects or arrays passed in, through cardRank rewrites or Array.Sort reordering.
    /// </summary>
    public static class CheckHand
    {
        /// <summary>
        /// Returns true when no card other than a RANK_ACE ranks above qualifier; an ace passes
        /// whatever qualifier is given. A RANK_LOW_ACE or a joker is compared by its Rank value
        /// like any other card. An empty array qualifies because the flag starts true. For example,
        /// with an eight as qualifier, 3-5-7-8-A passes, while 2-3-4-5-9 fails as soon as the nine
        /// is reached.
        /// </summary>
        public static bool QualifiesLo(Card[] cards, Rank qualifier)
        {
            bool qualifies = true;
            for (int i = 0; i < cards.Length; i++)
            {
                if (cards[i].cardRank != Rank.RANK_ACE)
                {
                    if (cards[i].cardRank > qualifier)
                    {
                        qualifies = false;
                        // Once one card is too high the answer cannot change, so the scan stops
                        // there.
                        break;
                    }
                }
            }

            return qualifies;
        }

        /// <summary>
        /// Checks a Pai Gow split. Cards whose selection flag is true go to the two-card low hand
        /// and the rest go to the high hand. The split is accepted only when the high hand ranks at
        /// least as well as the low hand: categories are compared first, and equal categories go to
        /// the card comparisons below. selection is indexed in step with cards, so it must be at
        /// least as long as cards.
        /// </summary>
        public static bool LegalPaiGowHand(Card[] cards, bool[] selection)
        {
            BaseHand highHand;
            // Exactly seven cards make a five-card high hand; every other count builds a
            // ThreeCardHand, so the number of cards passed decides which game is checked.
            if (cards.Length == 7)
            {
                highHand = new PaiGowFiveCardHand(0);
            }
            else
            {
                highHand = new ThreeCardHand(0);
            }
            PaiGowTwoCardHand lowHand = new PaiGowTwoCardHand(0);

            for (int i = 0; i < cards.Length; i++)
            {
                // The number of true flags is not checked here; each side is ranked with however
                // many cards it receives.
                if (selection[i])
                {
                    lowHand.AddCard(cards[i]);
                }
                else
                {
                    highHand.AddCard(cards[i]);
                }
            }
            // Ranking is read only after RankHand has run on each hand with all of its cards
            // added.
            highHand.RankHand();
            lowHand.RankHand();

            // HandRank values are compared as ordered enum values, so a higher category alone
            // settles the result.
            if (highHand.Ranking > lowHand.Ranking)
            {
                return true;
            }
            else if (lowHand.Ranking > highHand.Ranking)
            {
                return false;
            }
            else
            {
                // Both hands are PAIR. The low hand holds a pair, so its first card gives the pair
                // rank. FindMost returns the most common non-joker rank of the high hand, taking
                // the higher rank on a tie and ace when only jokers remain. The split is legal
                // when that rank is at least the low pair's, or when the high pair is aces against
                // a low hand whose first card is a joker. Example: kings in the high hand over
                // queens in the low hand pass; queens over kings fail.
                if (highHand.Ranking == HandRank.PAIR)
                {
                    Rank highPair = FindMost(highHand.Cards);
                    if (highPair >= lowHand[0].cardRank ||
                        (highPair == Rank.RANK_ACE &&
                        lowHand[0].cardRank == Rank.RANK_JOKER))
                    {
                        return true;
                    }

                    return false;
                }
                else
                {
                    // Equal categories other than PAIR reach here. After sorting, the last element
                    // is read as each hand's top card and the one before it as the next card, so
                    // the high hand needs at least two cards.
                    Card[] hCards = highHand.Cards;
                    Card[] lCards = lowHand.Cards;

                    // Array.Sort uses Card's own ordering; the joker tests below look for a joker
                    // in the top slot after this sort.
                    Array.Sort(hCards);
                    Array.Sort(lCards);

                    // The low hand's top card is a joker.
                    if (lCards[1].cardRank == Rank.RANK_JOKER)
                    {
                        // Both hands show a joker on top, and the decision comes from comparing
                        // those two top ranks.
                        if (hCards[hCards.Length - 1].cardRank == Rank.RANK_JOKER)
                        {
                            if (lCards[1].cardRank < hCards[hCards.Length - 1].cardRank)
                            {
                                return true;
                            }

                            // Top ranks that do not favour the high hand reject the split.
                            return false;
                        }
                        else
                        {
                            // Only the low hand has a joker, and it counts as an ace here. The
                            // high hand must also show an ace on top, and its second card must
                            // then be at least the low hand's other card. Example: high A-K-x
                            // against low joker-Q passes; a high hand topped by a king against low
                            // joker-2 fails, because the king is below RANK_ACE.
                            if (hCards[hCards.Length - 1].cardRank < Rank.RANK_ACE ||
                                (hCards[hCards.Length - 1].cardRank == Rank.RANK_ACE &&
                                lCards[0].cardRank > hCards[hCards.Length - 2].cardRank))
                            {
                                return false;
                            }

                            return true;
                        }
                    }
                    else
                    {
                        // Only the high hand has a joker, so it counts as an ace and always beats
                        // or ties the low hand's top card. On a tie with a low ace the second
                        // cards decide.
                        if (hCards[hCards.Length - 1].cardRank == Rank.RANK_JOKER)
                        {
                            // Example: high joker-Q-x against low A-K is rejected because the king
                            // is above the queen; against low A-J it passes.
                            if (lCards[1].cardRank == Rank.RANK_ACE && lCards[0].cardRank > hCards[hCards.Length - 2].cardRank)
                            {
                                return false;
                            }

                            return true;
                        }
                        else
                        {
                            // With no jokers, the low hand is rejected when its top card is
                            // higher, or when the top cards match and its second card is higher.
                            // When both cards tie, the split is accepted. Example: high A-9-x
                            // against low A-10 fails; against low A-9 it passes.
                            if ((lCards[1].cardRank > hCards[hCards.Length - 1].cardRank) ||
                                (lCards[1].cardRank == hCards[hCards.Length - 1].cardRank &&
                                lCards[0].cardRank > hCards[hCards.Length - 2].cardRank))
                            {
                                return false;
                            }

                            return true;
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Builds a Badugi set from four cards: a subset with no repeated rank or suit, chosen case
        /// by case from how the ranks repeat, favouring lower cards. Any other card count is copied
        /// to bestHand unchanged and reported as HIGHCARD. The returned HandRank encodes how many
        /// cards were kept, not a poker category; the switch at the end gives the mapping.
        /// </summary>
        public static HandRank BestHandBadugi(out List<Card> bestHand, params Card[] cards)
        {
            bestHand = new List<Card>();
            if (cards.Length != 4)
            {
                for (int i = 0; i < cards.Length; i++)
                {
                    bestHand.Add(cards[i]);
                }

                return HandRank.HIGHCARD;
            }

            // Sorting reorders the array the caller passed. The index choices below read cards[0]
            // as the lowest card and expect equal ranks to sit next to each other, which rests on
            // Card's ordering.
            Array.Sort(cards);
            // RankBadugi names the rank-repeat pattern (four, three, two pair, one pair or none),
            // and each case then chooses which cards to keep.
            switch (RankBadugi(cards))
            {
                // All four share one rank, with jokers counting toward it, so only one card can be
                // kept.
                case HandRank.FOURKIND:
                    bestHand.Add(cards[0]);
                    break;

                // Three of one rank plus one odd card. If cards[0] differs from cards[1], the odd
                // card is cards[0] and the trips follow; otherwise the trips lead and the odd card
                // is cards[3]. The odd card is kept with one trip card of another suit. Example:
                // three of clubs, seven of clubs, seven of diamonds, seven of hearts keeps the
                // three with the seven of diamonds, since the seven of clubs shares clubs.
                case HandRank.THREEKIND:
                    if (cards[0].cardRank != cards[1].cardRank)
                    {
                        if (cards[0].cardSuit != cards[1].cardSuit)
                        {
                            bestHand.Add(cards[0]);
                            bestHand.Add(cards[1]);
                        }
                        else
                        {
                            bestHand.Add(cards[0]);
                            bestHand.Add(cards[2]);
                        }
                    }
                    else
                    {
                        // Odd card on top: it is kept with cards[0] unless they share a suit, in
                        // which case cards[1] takes cards[0]'s place.
                        if (cards[0].cardSuit != cards[3].cardSuit)
                        {
                            bestHand.Add(cards[0]);
                            bestHand.Add(cards[3]);
                        }
                        else
                        {
                            bestHand.Add(cards[1]);
                            bestHand.Add(cards[3]);
                        }
                    }
                    break;

                // Two pairs, sorted as a a b b: one card of each rank is kept, cards[0] with
                // cards[2], or cards[0] with cards[3] when cards[0] and cards[2] share a suit.
                case HandRank.TWOPAIR:
                    if (cards[0].cardSuit != cards[2].cardSuit)
                    {
                        bestHand.Add(cards[0]);
                        bestHand.Add(cards[2]);
                    }
                    else
                    {
                        bestHand.Add(cards[0]);
                        bestHand.Add(cards[3]);
                    }
                    break;

                // One pair and two singles. The four index variables locate the pair and the
                // singles, so the suit tests below are written only once.
                case HandRank.PAIR:
                    int secondPairIndex;
                    int firstPairIndex;
                    int lowSingleIndex;
                    int highSingleIndex;

                    // When cards[0] matches nothing, it is the low single, and the pair sits
                    // either at cards[1..2] with cards[3] as the high single, or at cards[2..3]
                    // with cards[1] as the high single. Otherwise the pair is cards[0..1] and the
                    // singles are cards[2] and cards[3]. Example: 2-5-5-9 gives low single 2, pair
                    // 5-5 and high single 9.
                    if (cards[0].cardRank != cards[1].cardRank && 
                        cards[0].cardRank != cards[2].cardRank &&
                        cards[0].cardRank != cards[3].cardRank)
                    {
                        lowSingleIndex = 0;
                        if (cards[1].cardRank == cards[2].cardRank)
                        {
                            highSingleIndex = 3;
                            firstPairIndex = 1;
                            secondPairIndex = 2;
                        }
                        else
                        {
                            highSingleIndex = 1;
                            firstPairIndex = 2;
                            secondPairIndex = 3;
                        }
                    }
                    else
                    {
                        firstPairIndex = 0;
                        secondPairIndex = 1;
                        lowSingleIndex = 2;
                        highSingleIndex = 3;
                    }

                    // The low single is always kept; the tests below decide how many of the other
                    // two ranks can join it.
                    bestHand.Add(cards[lowSingleIndex]);
                    // Neither single shares a suit with the other single or with either pair card,
                    // so three cards fit: both singles and the first pair card.
                    if (cards[lowSingleIndex].cardSuit != cards[highSingleIndex].cardSuit &&
                        cards[lowSingleIndex].cardSuit != cards[firstPairIndex].cardSuit &&
                        cards[lowSingleIndex].cardSuit != cards[secondPairIndex].cardSuit &&
                        cards[highSingleIndex].cardSuit != cards[firstPairIndex].cardSuit &&
                        cards[highSingleIndex].cardSuit != cards[secondPairIndex].cardSuit)
                    {
                        bestHand.Add(cards[highSingleIndex]);
                        bestHand.Add(cards[firstPairIndex]);
                    }
                    else if (cards[lowSingleIndex].cardSuit == cards[highSingleIndex].cardSuit)
                    {
                        // The singles share a suit and cannot both stay, so only the low single
                        // and one pair card of another suit are kept, two cards in all.
                        if (cards[firstPairIndex].cardSuit != cards[lowSingleIndex].cardSuit)
                        {
                            bestHand.Add(cards[firstPairIndex]);
                        }
                        else
                        {
                            bestHand.Add(cards[secondPairIndex]);
                        }
                    }
                    else if ((cards[lowSingleIndex].cardSuit != cards[firstPairIndex].cardSuit &&
                        cards[lowSingleIndex].cardSuit != cards[secondPairIndex].cardSuit) ||
                        (cards[highSingleIndex].cardSuit != cards[firstPairIndex].cardSuit &&
                        cards[highSingleIndex].cardSuit != cards[secondPairIndex].cardSuit))
                    {
                        // The singles differ in suit and at least one of them avoids both pair
                        // suits. The high single is kept, and the first pair card is preferred
                        // when its suit differs from both singles; otherwise the second pair card
                        // is used.
                        bestHand.Add(cards[highSingleIndex]);
                        if (cards[firstPairIndex].cardSuit != cards[lowSingleIndex].cardSuit &&
                            cards[firstPairIndex].cardSuit != cards[highSingleIndex].cardSuit)
                        {
                            bestHand.Add(cards[firstPairIndex]);
                        }
                        else
                        {
                            bestHand.Add(cards[secondPairIndex]);
                        }
                    }
                    else if (cards[firstPairIndex].cardRank > cards[lowSingleIndex].cardRank &&
                        cards[firstPairIndex].cardRank > cards[highSingleIndex].cardRank)
                    {
                        // Each single shares a suit with a pair card, so only two cards stay. If
                        // the pair outranks both singles, the two singles are kept. Otherwise, in
                        // the sorted order, the pair ranks below the high single, so a pair card
                        // takes the high single's place in the branches below.
                        bestHand.Add(cards[highSingleIndex]);
                    }
                    else if (cards[firstPairIndex].cardSuit != cards[lowSingleIndex].cardSuit)
                    {
                        // The pair card kept is one whose suit differs from the low single's.
                        bestHand.Add(cards[firstPairIndex]);
                    }
                    else
                    {
                        bestHand.Add(cards[secondPairIndex]);
                    }
                    break;

                // No repeated rank. Scanning from the top, each card is kept only if its suit
                // differs from every lower card, and cards[0] is always kept. Example: two of
                // spades, five of hearts, nine of spades, king of diamonds keeps the king, the
                // five and the two, because the nine shares spades with the two. Three kept cards
                // then report TWOPAIR.
                default:
                    if (cards[3].cardSuit != cards[2].cardSuit &&
                        cards[3].cardSuit != cards[1].cardSuit &&
                        cards[3].cardSuit != cards[0].cardSuit)
                    {
                        bestHand.Add(cards[3]);
                    }
                    if (cards[2].cardSuit != cards[1].cardSuit &&
                        cards[2].cardSuit != cards[0].cardSuit)
                    {
                        bestHand.Add(cards[2]);
                    }
                    if (cards[1].cardSuit != cards[0].cardSuit)
                    {
                        bestHand.Add(cards[1]);
                    }
                    bestHand.Add(cards[0]);

                    break;
            }

            // Cards that have RANK_LOW_ACE are reported as aces in the kept set. This changes the
            // shared Card objects.
            for (int i = 0; i < bestHand.Count; i++)
            {
                if (bestHand[i].cardRank == Rank.RANK_LOW_ACE)
                {
                    bestHand[i].cardRank = Rank.RANK_ACE;
                }
            }

            // The kept count is mapped onto HandRank: four cards give THREEKIND, three give
            // TWOPAIR, two give PAIR, and one gives HIGHCARD.
            switch (bestHand.Count)
            {
                case 4:
                    return HandRank.THREEKIND;

                case 3:
                    return HandRank.TWOPAIR;

                case 2:
                    return HandRank.PAIR;

                default:
                    return HandRank.HIGHCARD;
            }
        }

        /// <summary>
        /// Finds the best Pai Gow five-card hand by ranking every five-card combination with
        /// RankPaiGow. A higher category replaces the kept choice; on an equal category, an
        /// EqualHands result of 1 does. fOne..fFive start on the first combination, so that
        /// combination stays chosen unless something beats it.
        /// </summary>
        public static HandRank BestHandPaiGow(out List<Card> bestHand, params Card[] cards)
        {
            HandRank bestRank = HandRank.HIGHCARD;
            bestHand = new List<Card>();
            // Fewer than five cards are ranked as they are. ToArray gives a new array holding the
            // same Card objects, so RankPaiGow's joker-to-ace change reaches bestHand, and this
            // path returns without turning them back into jokers.
            if (cards.Length < 5)
            {
                for (int i = 0; i < cards.Length; i++)
                {
                    bestHand.Add(cards[i]);
                }
                return RankPaiGow(bestHand.ToArray());
            }

            // one..five are the indices of the current combination and always increase from left
            // to right; fOne..fFive hold the best combination so far.
            int one = 0;
            int two = 1;
            int three = 2;
            int four = 3;
            int five = 4;
            int fOne = one;
            int fTwo = two;
            int fThree = three;
            int fFour = four;
            int fFive = five;
            // The loop ends only at the break, when the first index runs out.
            while (true)
            {
                //cycle through the cards
                HandRank current = RankPaiGow(cards[one], cards[two], cards[three], cards[four], cards[five]);
                if (current > bestRank)
                {
                    bestRank = current;
                    fOne = one;
                    fTwo = two;
                    fThree = three;
                    fFour = four;
                    fFive = five;
                }
                else if (current == bestRank)
                {
                    // Same category: EqualHands compares the candidate, passed first, with the
                    // kept hand. Both arrays hold Card objects whose jokers RankPaiGow has already
                    // turned into aces.
                    if (Compare.EqualHands(new Card[] { cards[one], cards[two], cards[three], cards[four], cards[five] },
                        new Card[] { cards[fOne], cards[fTwo], cards[fThree], cards[fFour], cards[fFive] }, current) == 1)
                    {
                        bestRank = current;
                        fOne = one;
                        fTwo = two;
                        fThree = three;
                        fFour = four;
                        fFive = five;
                    }
                }

                // The indices advance like an odometer: the last index moves first, and when an
                // index passes its limit, the one to its left steps up and every index to its
                // right restarts just after it. Example with seven cards: (0,1,2,3,6) becomes
                // (0,1,2,4,5). After (2,3,4,5,6) the first index reaches 3, which is cards.Length
                // - 4, and the search ends after 21 combinations.
                five++;

                //cycle to next outer-most card
                if (five >= cards.Length)
                {
                    four++;
                    // The index in position p (counting from zero) stops at cards.Length - 4 + p,
                    // which leaves room for the indices to its right.
                    if (four >= cards.Length - 1)
                    {
                        three++;
                        if (three >= cards.Length - 2)
                        {
                            two++;
                            if (two >= cards.Length - 3)
                            {
                                one++;
                                if (one >= cards.Length - 4)
                                {
                                    break;
                                }
                                two = one + 1;
                            }
                            three = two + 1;
                        }
                        four = three + 1;
                    }
                    five = four + 1;
                }
            }
            // The rank of the best five is the only result kept. RankPaiGow has already set any
            // joker in cards to ace, so cards with no suit get their joker rank back here. This
            // loop relies on only jokers having SUIT_JOKER.
            bestHand.Add(cards[fOne]);
            bestHand.Add(cards[fTwo]);
            bestHand.Add(cards[fThree]);
            bestHand.Add(cards[fFour]);
            bestHand.Add(cards[fFive]);

            for (int i = 0; i < bestHand.Count; i++)
            {
                if (bestHand[i].cardSuit == Suit.SUIT_JOKER)
                {
                    bestHand[i].cardRank = Rank.RANK_JOKER;
                }
            }
            // bestRank comes from RankPaiGow, where a joker was wild for straights and flushes and
            // counted as an ace for same-rank groups.
            return bestRank;
        }

        /// <summary>
        /// Two cards give PAIR when IsOfAKind finds two of one rank; a joker pairs with any card,
        /// and two jokers also count. Any other count is copied unchanged and reported as HIGHCARD.
        /// </summary>
        public static HandRank BestHandTwoCard(out List<Card> bestHand, params Card[] cards)
        {
            bestHand = new List<Card>();
            if (cards.Length != 2)
            {
                for (int i = 0; i < cards.Length; i++)
                {
                    bestHand.Add(cards[i]);
                }
                return HandRank.HIGHCARD;
            }

            bestHand.Add(cards[0]);
            bestHand.Add(cards[1]);

            if (IsOfAKind(2, cards))
            {
                return HandRank.PAIR;
            }

            return HandRank.HIGHCARD;
        }

        /// <summary>
        /// Ranks exactly three cards in this order: straight flush, three of a kind, straight,
        /// flush, pair, high card. In this ranking a straight outranks a flush and trips outrank a
        /// straight, and jokers are wild in each test. Example: a joker with a suited nine and ten
        /// passes IsFlush, and passes IsStraight because the span from nine to ten is below the
        /// card count of three, so the result is STRAIGHTFLUSH.
        /// </summary>
        public static HandRank BestHandThreeCard(out List<Card> bestHand, params Card[] cards)
        {
            bestHand = new List<Card>();
            if (cards.Length != 3)
            {
                for (int i = 0; i < cards.Length; i++)
                {
                    bestHand.Add(cards[i]);
                }
                return HandRank.HIGHCARD;
            }

            bestHand.Add(cards[0]);
            bestHand.Add(cards[1]);
            bestHand.Add(cards[2]);

            if (IsStrFlush(cards))
            {
                return HandRank.STRAIGHTFLUSH;
            }
            else if (IsOfAKind(3, cards))
            {
                return HandRank.THREEKIND;
            }
            else if (IsStraight(cards))
            {
                return HandRank.STRAIGHT;
            }
            else if (IsFlush(cards))
            {
                return HandRank.FLUSH;
            }
            else if (IsOfAKind(2, cards))
            {
                return HandRank.PAIR;
            }
            return HandRank.HIGHCARD;
        }

        /// <summary>
        /// Copies every card into bestHand and ranks the whole array with RankHiLo, which never
        /// reports straights or flushes; no combination is searched.
        /// </summary>
        public static HandRank BestHandHiLo(out List<Card> bestHand, params Card[] cards)
        {
            bestHand = new List<Card>();
            // Both branches copy every card; the five-card branch only spells the copy out.
            if (cards.Length != 5)
            {
                for (int i = 0; i < cards.Length; i++)
                {
                    bestHand.Add(cards[i]);
                }
            }
            else
            {
                bestHand.Add(cards[0]);
                bestHand.Add(cards[1]);
                bestHand.Add(cards[2]);
                bestHand.Add(cards[3]);
                bestHand.Add(cards[4]);
            }

            return RankHiLo(cards);
        }

        /// <summary>
        /// Omaha high: cards[0..3] are taken as hole cards and cards[4..] as the board. With
        /// exactly four cards it picks the best two hole cards. With more, it ranks every hand made
        /// of two hole cards and three board cards through RankFiveCard. Fewer than four cards are
        /// copied and reported as HIGHCARD, and equal categories keep the new hand when
        /// Compare.EqualHands returns 1.
        /// </summary>
        public static HandRank BestHandOmaha(out List<Card> bestHand, params Card[] cards)
        {
            HandRank bestRank = HandRank.HIGHCARD;
            HandRank curHand;
            int max = 0;
            int one = 0;
            int two = 1;
            // three, four and five start on the first three board cards, so the five-card walk
            // reads cards[6] on its first pass and expects at least seven cards.
            int three = 4;
            int four = 5;
            int five = 6;
            int fOne = one;
            int fTwo = two;
            int fThree = three;
            int fFour = four;
            int fFive = five;
            bestHand = new List<Card>();

            // Four cards only: the six pairs (0,1), (0,2), (0,3), (1,2), (1,3) and (2,3) are
            // ranked with RankTwoCard; after (2,3) the first index reaches 3 and the loop ends.
            if (cards.Length == 4)
            {
                //we have to cycle through the two cards
                while (true)
                {
                    //cycle through the cards
                    curHand = RankTwoCard(cards[one], cards[two]);
                    // A pair beats two unpaired cards; an equal category goes to EqualHands.
                    if (curHand > bestRank)
                    {
                        bestRank = curHand;
                        fOne = one;
                        fTwo = two;
                    }
                    else if (curHand == bestRank)
                    {
                        if (Compare.EqualHands(new Card[] { cards[one], cards[two] },
                                new Card[] { cards[fOne], cards[fTwo] }, curHand) == 1)
                        {
                            bestRank = curHand;
                            fOne = one;
                            fTwo = two;
                        }
                    }

                    two++;

                    //cycle to next outer-most card
                    if (two >= 4)
                    {
                        one++;
                        if (one >= 3)
                        {
                            break;
                        }
                        two = one + 1;
                    }
                }
                // The four-card path returns just the two chosen cards, ranked PAIR or HIGHCARD.
                bestHand.Add(cards[fOne]);
                bestHand.Add(cards[fTwo]);
                return bestRank;
            }
            else if (cards.Length > 4)
            {
                // max bounds the board indices; the hole indices stay below 4 however many cards
                // are passed.
                max = cards.Length;
            }
            else
            {
                for (int i = 0; i < cards.Length; i++)
                {
                    bestHand.Add(cards[i]);
                }
                return bestRank;
            }

            // one and two never reach index 4, and three to five never drop below it, so every
            // hand uses exactly two hole cards.
            while (true)
            {
                //cycle through the cards
                curHand = RankFiveCard(cards[one], cards[two], cards[three], cards[four], cards[five]);
                // A higher category replaces the kept hand; on a tie, an EqualHands result of 1
                // does.
                if (curHand > bestRank)
                {
                    bestRank = curHand;
                    fOne = one;
                    fTwo = two;
                    fThree = three;
                    fFour = four;
                    fFive = five;
                }
                else if (curHand == bestRank)
                {
                    if (Compare.EqualHands(new Card[] { cards[one], cards[two], cards[three], cards[four], cards[five] },
                        new Card[] { cards[fOne], cards[fTwo], cards[fThree], cards[fFour], cards[fFive] }, curHand) == 1)
                    {
                        bestRank = curHand;
                        fOne = one;
                        fTwo = two;
                        fThree = three;
                        fFour = four;
                        fFive = five;
                    }
                }

                // The board indices advance like an odometer within 4..max-1. When they run out,
                // the second hole index steps up and the board restarts at (4,5,6). Example with
                // nine cards: each of the six hole pairs meets ten board triples, 60 hands in all.
                five++;

                //cycle to next outer-most card
                if (five >= max)
                {
                    four++;
                    if (four >= max - 1)
                    {
                        three++;
                        if (three >= max - 2)
                        {
                            two++;
                            if (two >= 4)
                            {
                                one++;
                                if (one >= 3) { break; }
                                two = one + 1;
                            }
                            three = 4;
                        }
                        four = three + 1;
                    }
                    five = four + 1;
                }
            }
            // The chosen cards come out as two hole cards followed by three board cards.
            bestHand.Add(cards[fOne]);
            bestHand.Add(cards[fTwo]);
            bestHand.Add(cards[fThree]);
            bestHand.Add(cards[fFour]);
            bestHand.Add(cards[fFive]);
            return bestRank;
        }

        /// <summary>
        /// Omaha low: the same hole-and-board walk as BestHandOmaha, but it keeps the lowest
        /// category and ranks with RankHiLo, so straights and flushes never count against a hand.
        /// worstRank starts at FIVEKIND so that the first hand ranked lower replaces it. Ties go to
        /// the hand for which Compare.EqualHands returns -1. With fewer than four cards, FIVEKIND
        /// is returned unchanged.
        /// </summary>
        public static HandRank BestHandOmahaLo(out List<Card> bestHand, params Card[] cards)
        {
            HandRank worstRank = HandRank.FIVEKIND;
            HandRank curHand;
            int max = 0;
            int one = 0;
            int two = 1;
            int three = 4;
            int four = 5;
            int five = 6;
            int fOne = one;
            int fTwo = two;
            int fThree = three;
            int fFour = four;
            int fFive = five;
            bestHand = new List<Card>();

            // Four cards: the six hole pairs are ranked with RankTwoCard, and the lower category,
            // HIGHCARD before PAIR, is kept.
            if (cards.Length == 4)
            {
                //we have to cycle through the two cards
                while (true)
                {
                    //cycle through the cards
                    curHand = RankTwoCard(cards[one], cards[two]);
                    if (curHand < worstRank)
                    {
                        worstRank = curHand;
                        fOne = one;
                        fTwo = two;
                    }
                    else if (curHand == worstRank)
                    {
                        if (Compare.EqualHands(new Card[] { cards[one], cards[two] },
                                new Card[] { cards[fOne], cards[fTwo] }, curHand) == -1)
                        {
                            worstRank = curHand;
                            fOne = one;
                            fTwo = two;
                        }
                    }

                    two++;

                    //cycle to next outer-most card
                    if (two >= 4)
                    {
                        one++;
                        if (one >= 3)
                        {
                            break;
                        }
                        two = one + 1;
                    }
                }
                bestHand.Add(cards[fOne]);
                bestHand.Add(cards[fTwo]);
                return worstRank;
            }
            else if (cards.Length > 4)
            {
                max = cards.Length;
            }
            else
            {
                for (int i = 0; i < cards.Length; i++)
                {
                    bestHand.Add(cards[i]);
                }
                return worstRank;
            }

            // Same two-hole, three-board walk as BestHandOmaha, with RankHiLo in place of
            // RankFiveCard and the lower category winning.
            while (true)
            {
                //cycle through the cards
                curHand = RankHiLo(cards[one], cards[two], cards[three], cards[four], cards[five]);
                if (curHand < worstRank)
                {
                    worstRank = curHand;
                    fOne = one;
                    fTwo = two;
                    fThree = three;
                    fFour = four;
                    fFive = five;
                }
                else if (curHand == worstRank)
                {
                    if (Compare.EqualHands(new Card[] { cards[one], cards[two], cards[three], cards[four], cards[five] }, 
                        new Card[] { cards[fOne], cards[fTwo], cards[fThree], cards[fFour], cards[fFive] }, curHand) == -1)
                    {
                        worstRank = curHand;
                        fOne = one;
                        fTwo = two;
                        fThree = three;
                        fFour = four;
                        fFive = five;
                    }
                }

                five++;

                //cycle to next outer-most card
                if (five >= max)
                {
                    four++;
                    if (four >= max - 1)
                    {
                        three++;
                        if (three >= max - 2)
                        {
                            two++;
                            if (two >= 4)
                            {
                                one++;
                                if (one >= 3) { break; }
                                two = one + 1;
                            }
                            three = 4;
                        }
                        four = three + 1;
                    }
                    five = four + 1;
                }
            }
            bestHand.Add(cards[fOne]);
            bestHand.Add(cards[fTwo]);
            bestHand.Add(cards[fThree]);
            bestHand.Add(cards[fFour]);
            bestHand.Add(cards[fFive]);
            return worstRank;
        }

        /// <summary>
        /// Best five of any number of cards: every five-card combination is ranked with
        /// RankFiveCard and the highest is kept, with Compare.EqualHands settling equal categories.
        /// Unlike the Pai Gow search, no Card is changed here. With seven cards the walk ranks 21
        /// combinations.
        /// </summary>
        public static HandRank BestHandPoker(out List<Card> bestHand, params Card[] cards)
        {
            HandRank bestRank = HandRank.HIGHCARD;
            bestHand = new List<Card>();
            // Fewer than five cards are ranked directly; RankFiveCard handles short arrays by
            // looking only at same-rank groups.
            if (cards.Length < 5)
            {
                for (int i = 0; i < cards.Length; i++)
                {
                    bestHand.Add(cards[i]);
                }
                return RankFiveCard(bestHand.ToArray());
            }

            int one = 0;
            int two = 1;
            int three = 2;
            int four = 3;
            int five = 4;
            int fOne = one;
            int fTwo = two;
            int fThree = three;
            int fFour = four;
            int fFive = five;
            while (true)
            {
                //cycle through the cards
                HandRank current = RankFiveCard(cards[one], cards[two], cards[three], cards[four], cards[five]);
                if (current > bestRank)
                {
                    bestRank = current;
                    fOne = one;
                    fTwo = two;
                    fThree = three;
                    fFour = four;
                    fFive = five;
                }
                else if (current == bestRank)
                {
                    if (Compare.EqualHands(new Card[] { cards[one], cards[two], cards[three], cards[four], cards[five] },
                        new Card[] { cards[fOne], cards[fTwo], cards[fThree], cards[fFour], cards[fFive] }, current) == 1)
                    {
                        bestRank = current;
                        fOne = one;
                        fTwo = two;
                        fThree = three;
                        fFour = four;
                        fFive = five;
                    }
                }

                five++;

                //cycle to next outer-most card
                if (five >= cards.Length)
                {
                    four++;
                    if (four >= cards.Length - 1)
                    {
                        three++;
                        if (three >= cards.Length - 2)
                        {
                            two++;
                            if (two >= cards.Length - 3)
                            {
                                one++;
                                if (one >= cards.Length - 4)
                                {
                                    break;
                                }
                                two = one + 1;
                            }
                            three = two + 1;
                        }
                        four = three + 1;
                    }
                    five = four + 1;
                }
            }
            // bestHand lists the chosen cards in their original index order.
            bestHand.Add(cards[fOne]);
            bestHand.Add(cards[fTwo]);
            bestHand.Add(cards[fThree]);
            bestHand.Add(cards[fFour]);
            bestHand.Add(cards[fFive]);
            return bestRank;
        }

        /// <summary>
        /// Mirror of BestHandPoker that keeps the lowest RankFiveCard category; a tie replaces the
        /// kept hand when Compare.EqualHands returns -1. The out parameter is named bestHand but
        /// receives the chosen lowest hand. worstRank starts at FIVEKIND, and with fewer than five
        /// cards that starting value is returned as is.
        /// </summary>
        public static HandRank WorstHandPoker(out List<Card> bestHand, params Card[] cards)
        {
            HandRank worstRank = HandRank.FIVEKIND;
            bestHand = new List<Card>();
            if (cards.Length < 5)
            {
                for (int i = 0; i < cards.Length; i++)
                {
                    bestHand.Add(cards[i]);
                }
                return worstRank;
            }

            int one = 0;
            int two = 1;
            int three = 2;
            int four = 3;
            int five = 4;
            int fOne = one;
            int fTwo = two;
            int fThree = three;
            int fFour = four;
            int fFive = five;
            while (true)
            {
                //cycle through the cards
                HandRank current = RankFiveCard(cards[one], cards[two], cards[three], cards[four], cards[five]);
                // A lower category wins, the reverse of BestHandPoker.
                if (current < worstRank)
                {
                    worstRank = current;
                    fOne = one;
                    fTwo = two;
                    fThree = three;
                    fFour = four;
                    fFive = five;
                }
                else if (current == worstRank)
                {
                    if (Compare.EqualHands(new Card[] { cards[one], cards[two], cards[three], cards[four], cards[five] },
                        new Card[] { cards[fOne], cards[fTwo], cards[fThree], cards[fFour], cards[fFive] }, current) == -1)
                    {
                        worstRank = current;
                        fOne = one;
                        fTwo = two;
                        fThree = three;
                        fFour = four;
                        fFive = five;
                    }
                }

                // Same odometer walk as BestHandPoker, so with seven cards 21 hands are compared.
                five++;

                //cycle to next outer-most card
                if (five >= cards.Length)
                {
                    four++;
                    if (four >= cards.Length - 1)
                    {
                        three++;
                        if (three >= cards.Length - 2)
                        {
                            two++;
                            if (two >= cards.Length - 3)
                            {
                                one++;
                                if (one >= cards.Length - 4)
                                {
                                    break;
                                }
                                two = one + 1;
                            }
                            three = two + 1;
                        }
                        four = three + 1;
                    }
                    five = four + 1;
                }
            }
            bestHand.Add(cards[fOne]);
            bestHand.Add(cards[fTwo]);
            bestHand.Add(cards[fThree]);
            bestHand.Add(cards[fFour]);
            bestHand.Add(cards[fFive]);
            return worstRank;
        }

        /// <summary>
        /// Lowball search over every five-card combination using RankHiLo. Only repeated ranks,
        /// from a pair up to five of a kind, raise the category; straights and flushes are ignored.
        /// The lowest category wins, and ties go to the hand for which Compare.EqualHands returns
        /// -1. Fewer than five cards are ranked directly with RankHiLo.
        /// </summary>
        public static HandRank BestSevenLoHand(out List<Card> bestHand, params Card[] cards)
        {
            HandRank worstRank = HandRank.FIVEKIND;
            bestHand = new List<Card>();
            if (cards.Length < 5)
            {
                for (int i = 0; i < cards.Length; i++)
                {
                    bestHand.Add(cards[i]);
                }
                return RankHiLo(bestHand.ToArray());
            }

            int one = 0;
            int two = 1;
            int three = 2;
            int four = 3;
            int five = 4;
            int fOne = one;
            int fTwo = two;
            int fThree = three;
            int fFour = four;
            int fFive = five;
            while (true)
            {
                //cycle through the cards
                HandRank current = RankHiLo(cards[one], cards[two], cards[three], cards[four], cards[five]);
                // A lower category replaces the kept hand outright.
                if (current < worstRank)
                {
                    worstRank = current;
                    fOne = one;
                    fTwo = two;
                    fThree = three;
                    fFour = four;
                    fFive = five;
                }
                else if (current == worstRank)
                {
                    if (Compare.EqualHands(new Card[] { cards[one], cards[two], cards[three], cards[four], cards[five] },
                        new Card[] { cards[fOne], cards[fTwo], cards[fThree], cards[fFour], cards[fFive] }, current) == -1)
                    {
                        worstRank = current;
                        fOne = one;
                        fTwo = two;
                        fThree = three;
                        fFour = four;
                        fFive = five;
                    }
                }

                // Same odometer walk as BestHandPoker over all five-card combinations.
                five++;

                //cycle to next outer-most card
                if (five >= cards.Length)
                {
                    four++;
                    if (four >= cards.Length - 1)
                    {
                        three++;
                        if (three >= cards.Length - 2)
                        {
                            two++;
                            if (two >= cards.Length - 3)
                            {
                                one++;
                                if (one >= cards.Length - 4)
                                {
                                    break;
                                }
                                two = one + 1;
                            }
                            three = two + 1;
                        }
                        four = three + 1;
                    }
                    five = four + 1;
                }
            }
            bestHand.Add(cards[fOne]);
            bestHand.Add(cards[fTwo]);
            bestHand.Add(cards[fThree]);
            bestHand.Add(cards[fFour]);
            bestHand.Add(cards[fFive]);
            return worstRank;
        }

        /// <summary>
        /// Poker category for five cards, tested from the highest category down so the first match
        /// wins. The order matters because the same-rank tests also hold for stronger hands: a full
        /// house K-K-K-4-4 passes IsOfAKind(3) and IsOfAKind(2), but IsFullHouse is reached first.
        /// Jokers count as wild in the group, straight and flush tests. Other card counts look only
        /// at same-rank groups.
        /// </summary>
        private static HandRank RankFiveCard(params Card[] cards)
        {
            if (cards.Length != 5)
            {
                if (IsOfAKind(4, cards))
                {
                    return HandRank.FOURKIND;
                }
                else if (IsOfAKind(3, cards))
                {
                    return HandRank.THREEKIND;
                }
                else if (IsTwoPair(cards))
                {
                    return HandRank.TWOPAIR;
                }
                else if (IsOfAKind(2, cards))
                {
                    return HandRank.PAIR;
                }
                return HandRank.HIGHCARD;
            }
            if (IsOfAKind(5, cards))
            {
                return HandRank.FIVEKIND;
            }
            else if (IsRoyalFlush(cards))
            {
                return HandRank.ROYALFLUSH;
            }
            else if (IsStrFlush(cards))
            {
                return HandRank.STRAIGHTFLUSH;
            }
            else if (IsOfAKind(4, cards))
            {
                return HandRank.FOURKIND;
            }
            else if (IsFullHouse(cards))
            {
                return HandRank.FULLHOUSE;
            }
            else if (IsFlush(cards))
            {
                return HandRank.FLUSH;
            }
            else if (IsStraight(cards))
            {
                return HandRank.STRAIGHT;
            }
            else if (IsOfAKind(3, cards))
            {
                return HandRank.THREEKIND;
            }
            else if (IsTwoPair(cards))
            {
                return HandRank.TWOPAIR;
            }
            else if (IsOfAKind(2, cards))
            {
                return HandRank.PAIR;
            }

            return HandRank.HIGHCARD;
        }

        /// <summary>
        /// Pai Gow ranking, where a joker is wild for straights and flushes and otherwise counts as
        /// an ace. Straight and flush categories are decided first with the joker as RANK_JOKER.
        /// The joker is then turned into an ace, and a same-rank category replaces the earlier
        /// result only when it is higher. The ace change stays on the Card objects. Example: a
        /// joker with 2-3-4-5 of mixed suits is a STRAIGHT; a joker with A-A-K-K becomes A-A-A-K-K,
        /// a FULLHOUSE.
        /// </summary>
        private static HandRank RankPaiGow(params Card[] cards)
        {
            // Any length other than five: jokers become aces at once and only same-rank groups are
            // tested.
            if (cards.Length != 5)
            {
                for (int i = 0; i < cards.Length; i++)
                {
                    if (cards[i].cardRank == Rank.RANK_JOKER)
                    {
                        cards[i].cardRank = Rank.RANK_ACE;
                    }
                }

                if (IsOfAKind(4, cards))
                {
                    return HandRank.FOURKIND;
                }
                else if (IsOfAKind(3, cards))
                {
                    return HandRank.THREEKIND;
                }
                else if (IsTwoPair(cards))
                {
                    return HandRank.TWOPAIR;
                }
                else if (IsOfAKind(2, cards))
                {
                    return HandRank.PAIR;
                }
                return HandRank.HIGHCARD;
            }

            // Straights and flushes set this first; the same-rank tests below can only raise it.
            HandRank bestRank = HandRank.HIGHCARD;
            // A joker that an earlier call turned into an ace is a joker again here.
            for (int i = 0; i < cards.Length; i++)
                if (cards[i].cardSuit == Suit.SUIT_JOKER)
                    cards[i].cardRank = Rank.RANK_JOKER;
            // check the best possible hand for the cards
            if (IsRoyalFlush(cards))
            {
                bestRank = HandRank.ROYALFLUSH;
            }
            else if (IsStrFlush(cards))
            {
                bestRank = HandRank.STRAIGHTFLUSH;
            }
            else if (IsFlush(cards))
            {
                bestRank = HandRank.FLUSH;
            }
            else if (IsStraight(cards))
            {
                bestRank = HandRank.STRAIGHT;
            }

            // set the joker to Ace
            for (int i = 0; i < cards.Length; i++)
            {
                if (cards[i].cardRank == Rank.RANK_JOKER)
                {
                    cards[i].cardRank = Rank.RANK_ACE;
                }
            }

            // Each guard keeps a straight or flush found earlier when it outranks the group found
            // here, and the else-if chain stops at the largest group.
            if (IsOfAKind(5, cards))
            {
                if (bestRank < HandRank.FIVEKIND)
                {
                    bestRank = HandRank.FIVEKIND;
                }
            }
            else if (IsOfAKind(4, cards))
            {
                if (bestRank < HandRank.FOURKIND)
                {
                    bestRank = HandRank.FOURKIND;
                }
            }
            else if (IsFullHouse(cards))
            {
                if (bestRank < HandRank.FULLHOUSE)
                {
                    bestRank = HandRank.FULLHOUSE;
                }
            }
            else if (IsOfAKind(3, cards))
            {
                if (bestRank < HandRank.THREEKIND)
                {
                    bestRank = HandRank.THREEKIND;
                }
            }
            else if (IsTwoPair(cards))
            {
                if (bestRank < HandRank.TWOPAIR)
                {
                    bestRank = HandRank.TWOPAIR;
                }
            }
            else if (IsOfAKind(2, cards))
            {
                if (bestRank < HandRank.PAIR)
                {
                    bestRank = HandRank.PAIR;
                }
            }

            return bestRank;
        }

        /// <summary>
        /// Two cards give PAIR or HIGHCARD; any other count is HIGHCARD.
        /// </summary>
        private static HandRank RankTwoCard(params Card[] cards)
        {
            if (cards.Length != 2)
            {
                return HandRank.HIGHCARD;
            }
            if (IsOfAKind(2, cards))
            {
                return HandRank.PAIR;
            }
            return HandRank.HIGHCARD;
        }

        /// <summary>
        /// Names the rank-repeat pattern of four cards for BestHandBadugi. Checks run from the
        /// largest group down, so three of a kind is reported before the pair test, which would
        /// also match it.
        /// </summary>
        private static HandRank RankBadugi(params Card[] cards)
        {
            if (cards.Length != 4)
            {
                return HandRank.HIGHCARD;
            }
            if (IsOfAKind(4, cards))
            {
                return HandRank.FOURKIND;
            }
            else if (IsOfAKind(3, cards))
            {
                return HandRank.THREEKIND;
            }
            else if (IsTwoPairBadugi(cards))
            {
                return HandRank.TWOPAIR;
            }
            else if (IsOfAKind(2, cards))
            {
                return HandRank.PAIR;
            }
            return HandRank.HIGHCARD;
        }

        /// <summary>
        /// Like RankFiveCard without the straight, flush, straight flush and royal flush tests, so
        /// a hand is judged only by repeated ranks. Jokers still count toward groups through
        /// IsOfAKind and IsFullHouse.
        /// </summary>
        private static HandRank RankHiLo(params Card[] cards)
        {
            if (cards.Length != 5)
            {
                if (IsOfAKind(4, cards))
                {
                    return HandRank.FOURKIND;
                }
                else if (IsOfAKind(3, cards))
                {
                    return HandRank.THREEKIND;
                }
                else if (IsTwoPair(cards))
                {
                    return HandRank.TWOPAIR;
                }
                else if (IsOfAKind(2, cards))
                {
                    return HandRank.PAIR;
                }
                return HandRank.HIGHCARD;
            }
            if (IsOfAKind(5, cards))
            {
                return HandRank.FIVEKIND;
            }
            else if (IsOfAKind(4, cards))
            {
                return HandRank.FOURKIND;
            }
            else if (IsFullHouse(cards))
            {
                return HandRank.FULLHOUSE;
            }
            else if (IsOfAKind(3, cards))
            {
                return HandRank.THREEKIND;
            }
            else if (IsTwoPair(cards))
            {
                return HandRank.TWOPAIR;
            }
            else if (IsOfAKind(2, cards))
            {
                return HandRank.PAIR;
            }
            return HandRank.HIGHCARD;
        }

        /// <summary>
        /// Returns the most common non-joker rank, with ties going to the higher rank. Each card's
        /// count looks only forward, so a rank's first occurrence carries its full count and later
        /// occurrences cannot change the answer. Jokers are skipped; if no other card is found,
        /// RANK_ACE is returned. Example: K-K-5-5-2 gives kings, since both pairs count two and
        /// kings rank higher.
        /// </summary>
        public static Rank FindMost(params Card[] cards)
        {
            int count = 0;
            // RANK_JOKER marks that no rank has been chosen yet.
            Rank most = Rank.RANK_JOKER;

            for (int i = 0; i < cards.Length; i++)
            {
                Rank current = cards[i].cardRank;
                if (current != Rank.RANK_JOKER)
                {
                    int tempCount = 1;
                    for (int j = i + 1; j < cards.Length; j++)
                    {
                        if (cards[j].cardRank == current)
                        {
                            tempCount++;
                        }
                    }
                    if (tempCount > count)
                    {
                        count = tempCount;
                        most = current;
                    }
                    else if (tempCount == count)
                    {
                        // On equal counts the higher rank replaces the kept one.
                        if (most == Rank.RANK_JOKER || current > most)
                        {
                            most = current;
                        }
                    }
                }
            }

            if (most == Rank.RANK_JOKER)
            {
                return Rank.RANK_ACE;
            }
            return most;
        }

        /// <summary>
        /// Needs exactly five cards and no jokers. The first, second and third distinct ranks are
        /// found in order of appearance and counted, and the hand is two pair when two of those
        /// ranks appear exactly twice. Example: 7-9-Q-9-7 counts sevens 2 and nines 2 and passes;
        /// 7-7-7-9-9 has no third rank and returns false.
        /// </summary>
        private static bool IsTwoPair(params Card[] cards)
        {
            // check checks for 2, 2, 1
            // returns falso for ex. 2, 2, 3, 3, joker
            if (cards.Length != 5)
            {
                return false;
            }
            for (int i = 0; i < cards.Length; i++)
            {
                if (cards[i].cardRank == Rank.RANK_JOKER)
                {
                    return false;
                }
            }

            // first, second and third count the copies of each distinct rank. The Start indices
            // mark where the second and third ranks first appear, with zero meaning not found;
            // zero is free for this because index zero always holds firstRank.
            int first = 1;
            int second = 1;
            int third = 1;
            int secondStart = 0;
            int thirdStart = 0;

            Rank firstRank = cards[0].cardRank;
            Rank secondRank = Rank.RANK_JOKER;
            Rank thirdRank = Rank.RANK_JOKER;

            for (int i = 1; i < cards.Length; i++)
            {
                if (cards[i].cardRank == firstRank)
                {
                    first++;
                }
            }

            // Every card before secondStart has firstRank, so counting the second rank from
            // secondStart on sees all of its copies; the same holds later for the third rank.
            for (int i = 1; i < cards.Length; i++)
            {
                if (cards[i].cardRank != firstRank)
                {
                    secondRank = cards[i].cardRank;
                    secondStart = i;
                    break;
                }
            }
            // All five cards share one rank.
            if (secondStart == 0)
            {
                return false;
            }
            for (int i = secondStart + 1; i < cards.Length; i++)
            {
                if (cards[i].cardRank == secondRank)
                {
                    second++;
                }
            }

            // The first two ranks each appear twice, so the fifth card is a single of a third
            // rank.
            if (first == 2 && second == 2)
            {
                return true;
            }

            for (int i = secondStart + 1; i < cards.Length; i++)
            {
                if (cards[i].cardRank != firstRank && cards[i].cardRank != secondRank)
                {
                    thirdRank = cards[i].cardRank;
                    thirdStart = i;
                    break;
                }
            }
            if (thirdStart == 0)
            {
                return false;
            }
            for (int i = thirdStart + 1; i < cards.Length; i++)
            {
                if (cards[i].cardRank == thirdRank)
                {
                    third++;
                }
            }

            // Otherwise one of the first two ranks has to pair with the third. Example: 7-9-Q-Q-3
            // has singles 7 and 9 ahead of the queens and fails.
            if (first == 2 && third == 2 || second == 2 && third == 2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Needs exactly four cards and no jokers, with two different ranks each appearing twice in
        /// any arrangement. The first branch handles cards[0] paired with cards[2] or cards[3]; the
        /// second handles cards[0] paired with cards[1]. Example: 4-9-9-4 is true; 4-4-4-9 is false
        /// because cards[2] matches cards[0].
        /// </summary>
        private static bool IsTwoPairBadugi(params Card[] cards)
        {
            if (cards.Length != 4)
            {
                return false;
            }
            for (int i = 0; i < cards.Length; i++)
            {
                if (cards[i].cardRank == Rank.RANK_JOKER)
                {
                    return false;
                }
            }
            if ( (cards[0].cardRank == cards[1].cardRank) ||
                ( cards[0].cardRank == cards[2].cardRank) ||
                ( cards[0].cardRank == cards[3].cardRank) ) 
            {
                if ((cards[0].cardRank != cards[1].cardRank))
                {
                    if ((cards[1].cardRank == cards[2].cardRank) ||
                       (cards[1].cardRank == cards[3].cardRank))
                    {
                        return true;
                    }
                    return false;
                }
                else
                {
                    if (cards[0].cardRank != cards[2].cardRank)
                    {
                        if ((cards[2].cardRank == cards[3].cardRank))
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the largest group of one non-joker rank plus every joker reaches xKind.
        /// Because jokers join whichever group is largest, a check for a smaller group also passes
        /// whenever a larger one does. Example: a joker with 8-8-K-2 and xKind 3 gives 1 + 2 = 3,
        /// three of a kind. With all jokers the result is just the joker count.
        /// </summary>
        private static bool IsOfAKind(int xKind, params Card[] cards)
        {
            // joker counts every RANK_JOKER card; count holds the size of the largest real-rank
            // group.
            int joker = 0;
            int count = 0;
            for (int i = 0; i < cards.Length; i++)
            {
                if (cards[i].cardRank == Rank.RANK_JOKER)
                {
                    joker++;
                }
            }
            Rank cur = Rank.RANK_JOKER;
            for (int i = 0; i < cards.Length; i++)
            {
                cur = cards[i].cardRank;
                if (cur != Rank.RANK_JOKER)
                {
                    int tempCount = 1;
                    for (int j = i + 1; j < cards.Length; j++)
                    {
                        if (cards[j].cardRank == cur)
                        {
                            tempCount++;
                        }
                    }
                    if (tempCount > count)
                    {
                        count = tempCount;
                    }
                }
            }
            if (joker + count >= xKind)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Two to five cards with no repeated non-joker rank form a straight when their ranks fit a
        /// window as wide as the card count. Jokers take no place in the span, so they fill the
        /// gaps. Aces are set aside and handled in their own branch, and RANK_LOW_ACE is not
        /// treated as an ace here.
        /// </summary>
        private static bool IsStraight(params Card[] cards)
        {
            if (cards.Length > 5 || cards.Length < 2)
            {
                return false;
            }
            bool hasAce = false;
            Rank highCard = Rank.RANK_JOKER;
            Rank lowCard = Rank.RANK_JOKER;

            // Any repeated real rank rules out a straight; jokers are skipped, so several jokers
            // are allowed.
            for (int i = 0; i < cards.Length - 1; i++)
            {
                if (cards[i].cardRank != Rank.RANK_JOKER)
                {
                    for (int j = i + 1; j < cards.Length; j++)
                    {
                        if (cards[i].cardRank == cards[j].cardRank)
                        {
                            return false;
                        }
                    }
                }
            }

            // lowCard and highCard use RANK_JOKER as "not set yet", and aces stay out of them. If
            // every card is a joker, both stay RANK_JOKER, their difference is zero and the hand
            // counts as a straight.
            for (int i = 0; i < cards.Length; i++)
            {
                if (cards[i].cardRank != Rank.RANK_JOKER)
                {
                    if (cards[i].cardRank == Rank.RANK_ACE)
                    {
                        hasAce = true;
                    }
                    else
                    {
                        if (cards[i].cardRank < lowCard || lowCard == Rank.RANK_JOKER)
                        {
                            lowCard = cards[i].cardRank;
                        }
                        if (cards[i].cardRank > highCard || highCard == Rank.RANK_JOKER)
                        {
                            highCard = cards[i].cardRank;
                        }
                    }
                }
            }

            // With an ace, the hand is refused only when both tests hold: the gap from lowCard up
            // to the ace is at least the card count, and the numeric value of highCard is at least
            // the card count. The second test uses the Rank numbering, so the ace-low case depends
            // on how those values are set. Example: A-K-Q-J-10 passes because the ace is four
            // ranks above the ten.
            if (hasAce)
            {
                // the straight is: Ace, ~lowCard, ~highCard, King, Queen
                // here we're solving for ~highCard
                if (Rank.RANK_ACE - lowCard >= cards.Length &&
                    (int)highCard >= cards.Length)
                {
                    return false;
                }
                return true;
            }
            else
            {
                // Without an ace, the span from the lowest to the highest card must be less than
                // the card count. Example: 5-6-7-8-9 spans four, which is under five; a joker with
                // 5-6-8-9 has the same span and fills the seven; 5-6-7-8-10 spans five and fails.
                if (highCard - lowCard >= cards.Length)
                {
                    return false;
                }
                
            }
            return true;
        }

        /// <summary>
        /// Jokers (SUIT_JOKER) match any suit. The first suit that is not SUIT_JOKER becomes the suit
        /// every other card must match. Fewer than two cards counts as a flush.
        /// </summary>
        private static bool IsFlush(params Card[] cards)
        {
            if (cards.Length < 2)
            {
                return true;
            }
            bool isFlush = true;
            Suit curSuit = cards[0].cardSuit;
            for (int i = 1; i < cards.Length; i++)
            {
                // While no real suit has been seen, the next card's suit is adopted without a
                // check, even if that card is another joker. Example: joker, joker, heart, heart,
                // spade adopts hearts at the third card and fails at the spade.
                if (curSuit == Suit.SUIT_JOKER)
                {
                    curSuit = cards[i].cardSuit;
                }
                
                else if (cards[i].cardSuit != Suit.SUIT_JOKER &&
                    cards[i].cardSuit != curSuit)
                {
                    isFlush = false;
                    break;
                }
            }
            return isFlush;
        }

        /// <summary>
        /// Needs exactly five cards whose non-joker cards use just two ranks, with jokers able to
        /// lift the counts to three and two. Example: a joker with 8-8-K-K counts eights 2, kings 2
        /// and one joker, so the total is five and 2 + 1 reaches three: a full house. 8-8-K-K-Q
        /// totals four and fails.
        /// </summary>
        private static bool IsFullHouse(params Card[] cards)
        {
            if (cards.Length != 5)
            {
                return false;
            }
            bool isFull = false;
            Rank most = Rank.RANK_JOKER;
            Rank second = Rank.RANK_JOKER;
            int mostCount = 0;
            int secondCount = 0;
            int joker = 0;
            // most is the first non-joker rank seen; cards of any third rank go into neither
            // total.
            for (int i = 0; i < cards.Length; i++)
            {
                if (cards[i].cardRank == Rank.RANK_JOKER)
                {
                    joker++;
                }
                else if (most == Rank.RANK_JOKER)
                {
                    most = cards[i].cardRank;
                    mostCount++;
                }
                else if (cards[i].cardRank == most)
                {
                    mostCount++;
                }
            }
            // Starting at index one is enough, because cards[0] is either a joker or the card that
            // set most.
            for (int i = 1; i < cards.Length; i++)
            {
                if (cards[i].cardRank != Rank.RANK_JOKER &&
                    cards[i].cardRank != most)
                {
                    if (second == Rank.RANK_JOKER)
                    {
                        second = cards[i].cardRank;
                        secondCount++;
                    }
                    else if (cards[i].cardRank == second)
                    {
                        secondCount++;
                    }
                }
            }
            // The total must reach five, so no third rank is present, and both ranks must exist;
            // four of a kind with one joker has no second rank and fails here.
            if (mostCount + secondCount + joker == 5 &&
                most != Rank.RANK_JOKER &&
                second != Rank.RANK_JOKER)
            {
                if (((mostCount + joker >= 3) && (secondCount + joker >= 2)) ||
                    ((secondCount + joker >= 3) && (mostCount + joker >= 2)))
                {
                    isFull = true;
                }
            }
            return isFull;
        }

        /// <summary>
        /// Both tests run on the same cards, so one joker can supply the matching suit and the
        /// missing rank at once.
        /// </summary>
        private static bool IsStrFlush(params Card[] cards)
        {
            return IsFlush(cards) && IsStraight(cards);
        }

        /// <summary>
        /// A straight flush whose non-joker cards all rank at RANK_TEN or above. Example: a joker
        /// with a suited 10-J-Q-K passes both the straight-flush test and the rank test.
        /// </summary>
        private static bool IsRoyalFlush(params Card[] cards)
        {
            if (!IsStrFlush(cards))
            {
                return false;
            }
            for (int i = 0; i < cards.Length; i++)
            {
                if (cards[i].cardRank < Rank.RANK_TEN && 
                    cards[i].cardRank != Rank.RANK_JOKER)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
