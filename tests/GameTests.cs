/*
 * Drives the game rules without a screen. A Table logs each call the rules make as a short token
 * string, which is compared with a fixed expected string. Follow the Queen's wild ranks are traced
 * card by card. The shuffled deck's card indices are checked. The AI's hand-strength tables are
 * checked against the hand classes' own CompareTo on random hands. Private AI and deck members are
 * reached by reflection where the test needs them.
 */
using System;
using System.Linq;
using System.Reflection;
using Xunit;

namespace PokerNight.Tests
{
    /// <summary>
    /// The variants' hand steps, Follow the Queen's wilds, the deck and the AI tables.
    /// </summary>
    public class GameTests
    {
        /// <summary>
        /// Writes each call as a token: A/B ante or blinds, d/u a card down or up, c community,
        /// x burn, $ plus the opener's initial (! for a bring-in), p plus pick type and counts,
        /// = showdown type, . hand over.
        /// </summary>
        class Table : GameInterface
        {
            public string log = "";
            public Card[] wilds;
            public void Deal(Visibility visible) { log += visible == Visibility.UP ? "u" : "d"; }
            public void DealSpitable(Visibility visible, SpitCall spitCall) { }
            public void DealSpit() { }
            public void DealCommunity() { log += "c"; }
            public void PickCard(SelectionType type, int minCount, int maxCount) { log += "p" + type.ToString()[0] + minCount + maxCount; }
            public void Ante(AnteType type) { log += type == AnteType.ANTE ? "A" : "B"; }
            public void Showdown(ShowdownType winType) { log += "=" + winType; }
            public void HandOver() { log += "."; }
            public void BurnCard() { log += "x"; }
            public void Bet(BetType betType, bool bringIn) { log += "$" + betType.ToString()[0] + (bringIn ? "!" : ""); }
            public void PlayerOut(Player player) { }
            public void DealExtra(Player player) { }
            public void SetWilds(params Card[] newWilds) { wilds = newWilds; }
        }

        [Theory]
        [InlineData(typeof(FiveCardDraw), "Addddd$DpR03$D=HIGH.")]
        [InlineData(typeof(FiveCardStudBlind), "Addd$Ddd$D=HIGH.")]
        [InlineData(typeof(Razz), "Addu$H!u$Lu$Lu$Ld$L=ACE_FIVE_LO.")]
        [InlineData(typeof(Mississippi), "Addu$L!uu$Hu$Hu$H=HIGH.")]
        [InlineData(typeof(CrazyPineapple), "Bddd$Bxccc$DpD11xc$Dxc$D=HIGH.")]
        [InlineData(typeof(PaiGow), "Addddd$Ddd$DpL22=PAI_GOW.")]
        [InlineData(typeof(LowballThree), "Adu$H!u$L=LOWBALL.")]
        [InlineData(typeof(LowballFive), "Adu$H!u$Lu$Lu$L=LOWBALL.")]
        [InlineData(typeof(LowballSeven), "Addu$H!u$Lu$Lu$Ld$L=LOWBALL.")]
        [InlineData(typeof(SingleDrawLowball), "Addddd$DpR04$D=LOWBALL.")]
        [InlineData(typeof(TripleDrawLowball), "Addddd$DpR04$DpR04$DpR04$D=LOWBALL.")]
        public void PlaysRulesInOrder(Type type, string steps)
        {
            Table table = new Table();
            // LowballThree's constructor takes the table alone; every other variant here also
            // takes an empty Card array.
            BaseGame game = (BaseGame)Activator.CreateInstance(type, type == typeof(LowballThree) ? new object[] { table } : new object[] { table, new Card[0] });
            // Thirty steps are more than any listed hand needs. The expected strings end at '.',
            // so extra calls after the hand is over must log nothing.
            for (int i = 0; i < 30; i++)
                game.NextState();
            // FiveCardDraw, for example, expects an ante (A), five down cards, a bet, a pick
            // logged as type initial R with counts 0 and 3, a second bet, a HIGH showdown and the
            // hand-over mark.
            Assert.Equal(steps, table.log);
            // This must hold after every variant, including those whose log has no pick step.
            Assert.True(game.doneDiscarding);
        }

        [Fact]
        public void FollowTheQueenMakesTheUpCardAfterAQueenWild()
        {
            Table table = new Table();
            FollowTheQueen game = new FollowTheQueen(table, new Card[0]);
            // cardRank is 1-based from the deuce, so rank 1 gives '2' and rank 13 gives 'A'.
            // Distinct folds repeated ranks into one letter, so "Q7" means queens and sevens are
            // both wild.
            Func<string> ranks = () => string.Concat(table.wilds.Select(c => "23456789TJQKA"[(int)c.cardRank - 1]).Distinct());
            Card down = HandTests.C("7c");
            down.visibility = Visibility.DOWN;
            // Before any card, the wilds are already queens alone ("Q").
            string seen = ranks();
            foreach (Card card in new[] { HandTests.C("Qh"), down, HandTests.C("7d"), HandTests.C("5d"), HandTests.C("Qs") })
            {
                game.CardDealt(null, card);
                seen += " " + ranks();
            }
            // Trace: Qh keeps "Q". The face-down 7c after it changes nothing. The up 7d makes
            // sevens wild ("Q7"). 5d leaves that unchanged. Qs drops the sevens again ("Q"), since
            // no card has followed it yet.
            Assert.Equal("Q Q Q Q7 Q7 Q", seen);
        }

        [Fact]
        public void DeckHoldsEachCardOnceWithItsJokers()
        {
            Deck deck = new Deck();
            deck.Shuffle(7, 1);
            // 53 draws must give indices 0 to 52, each exactly once: the 52 cards and one joker.
            Assert.Equal(Enumerable.Range(0, 53), Enumerable.Range(0, 53).Select(i => Card.CardIndex(deck.GetNext())).OrderBy(i => i));
        }

        /// <summary>Each AI table orders random hands as their hand class does (the lower first where low wins).</summary>
        [Fact]
        public void AITablesOrderHandsAsTheShowdownDoes()
        {
            // The evaluator's tables are loaded before HandStrength is called.
            Evaluator.LoadTables();
            Random random = new Random(7);
            // high is 1 where the higher hand wins and -1 where the lower wins. jokers extends the
            // index range past 52. min and max bound the number of cards dealt.
            foreach ((GameType type, Type kind, int high, int jokers, int min, int max) in new[] {
                (GameType.SEVEN_CARD_STUD, typeof(FiveCardHand), 1, 0, 2, 5), (GameType.SPIT, typeof(FiveCardHand), 1, 1, 2, 5),
                (GameType.BASEBALL, typeof(FiveCardHand), 1, 2, 2, 5), (GameType.RAZZ, typeof(AceFiveLoHand), -1, 0, 2, 5),
                (GameType.LOWBALL_FIVE, typeof(FiveCardHand), -1, 0, 2, 5), (GameType.THREE_CARD_STUD, typeof(ThreeCardHand), 1, 0, 3, 3),
                (GameType.LOWBALL_THREE, typeof(ThreeCardHand), -1, 0, 3, 3), (GameType.TEXAS_HOLDEM, typeof(PaiGowTwoCardHand), 1, 1, 2, 2),
                (GameType.BADUGI, typeof(BadugiHand), 1, 0, 4, 4) })
            {
                int agreed = 0;
                for (int i = 0; i < 1600; i++)
                {
                    int[] rates = new int[2];
                    BaseHand[] hands = new BaseHand[2];
                    for (int k = 0; k < 2; k++)
                    {
                        hands[k] = (BaseHand)Activator.CreateInstance(kind, (byte)k);
                        // Hand sizes cycle with i. For min 2 and max 5: 2, 3, 4, 5, 2 and so on.
                        // Index 27 becomes suit 3, rank 2; indices from 52 up become a default
                        // Card.
                        foreach (int card in Enumerable.Range(0, 52 + jokers).OrderBy(c => random.Next()).Take(min + i % (max - min + 1)))
                            hands[k].AddCard(card < 52 ? new Card((Suit)(card / 13 + 1), (Rank)(card % 13 + 1)) : new Card());
                        hands[k].RankHand();
                        // The AI rates the best cards, but not one alone.
                        rates[k] = hands[k].bestHand.Count > 1 ? Evaluator.HandStrength(type, false, false, hands[k].bestHand.ToArray()) : -1;
                    }
                    // order is positive when the rates agree with CompareTo. For example, with a
                    // CompareTo of 1, high of -1, and rates 100 and 200: 1 × -1 × (100 - 200) =
                    // 100. It is zero when either side ties.
                    int order = hands[0].CompareTo(hands[1]) * high * (rates[0] - rates[1]);
                    // Disagreement is allowed only when one hand was left unrated (-1).
                    Assert.True(order >= 0 || rates.Contains(-1), type.ToString());
                    agreed += order;
                }
                // The summed products must lean positive, so agreement outweighs any tolerated
                // disagreement.
                Assert.True(agreed > 0, type.ToString());
            }
        }

        /// <summary>Crazy Pineapple: of two equal best pairs of hole cards the AI keeps one, not the weaker third pair.</summary>
        [Fact]
        public void AIDiscardKeepsABestPairOfHoleCards()
        {
            Evaluator.LoadTables();
            // BestDiscard is non-public, so reflection reaches it. The AIPlayer is built with id
            // 1, an empty name and null for the remaining arguments.
            MethodInfo discard = typeof(AIPlayer).GetMethod("BestDiscard", BindingFlags.Instance | BindingFlags.NonPublic);
            bool[] selected = (bool[])discard.Invoke(new AIPlayer(1, "", null, null, null, null, null),
                new object[] { GameType.CRAZY_PINEAPPLE, false, 1, 1, HandTests.Cs("Ts 6h 6d 7h 8d 9c") });
            // The returned flags must equal false, false, true exactly.
            Assert.Equal(new[] { false, false, true }, selected);
        }
    }
}
