using System;
using System.Linq;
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
            BaseGame game = (BaseGame)Activator.CreateInstance(type, type == typeof(LowballThree) ? new object[] { table } : new object[] { table, new Card[0] });
            for (int i = 0; i < 30; i++)
                game.NextState();
            Assert.Equal(steps, table.log);
            Assert.True(game.doneDiscarding);
        }

        [Fact]
        public void FollowTheQueenMakesTheUpCardAfterAQueenWild()
        {
            Table table = new Table();
            FollowTheQueen game = new FollowTheQueen(table, new Card[0]);
            Func<string> ranks = () => string.Concat(table.wilds.Select(c => "23456789TJQKA"[(int)c.cardRank - 1]).Distinct());
            Card down = HandTests.C("7c");
            down.visibility = Visibility.DOWN;
            string seen = ranks();
            foreach (Card card in new[] { HandTests.C("Qh"), down, HandTests.C("7d"), HandTests.C("5d"), HandTests.C("Qs") })
            {
                game.CardDealt(null, card);
                seen += " " + ranks();
            }
            Assert.Equal("Q Q Q Q7 Q7 Q", seen);
        }

        [Fact]
        public void DeckHoldsEachCardOnceWithItsJokers()
        {
            Deck deck = new Deck();
            deck.Shuffle(7, 1);
            Assert.Equal(Enumerable.Range(0, 53), Enumerable.Range(0, 53).Select(i => Card.CardIndex(deck.GetNext())).OrderBy(i => i));
        }

        /// <summary>
        /// The AI's tables, read through Evaluator by a game of each, order hands as the showdown
        /// does: of two random hands, the one that wins under the game's own hand class (the lower
        /// where low wins) never rates lower. A royal flush rates at the top, and 3-card lowball
        /// reads the 3-card table inverted.
        /// </summary>
        [Fact]
        public void AITablesOrderHandsAsTheShowdownDoes()
        {
            Evaluator.LoadTables();
            Func<GameType, string, byte> rate = (type, cards) => Evaluator.HandStrength(type, false, false, HandTests.Cs(cards));
            Assert.True(rate(GameType.TEXAS_HOLDEM, "Ah Ad") > rate(GameType.TEXAS_HOLDEM, "2h 2d"));
            Assert.Equal(100, rate(GameType.SEVEN_CARD_STUD, "Th Jh Qh Kh Ah"));
            Assert.Equal(100 - rate(GameType.THREE_CARD_STUD, "Ah Kd 9c"), rate(GameType.LOWBALL_THREE, "Ah Kd 9c"));
            Random random = new Random(7);
            var tables = new[]
            {
                (GameType.SEVEN_CARD_STUD, false, false, typeof(FiveCardHand), 1, 0, 2, 5),
                (GameType.SEVEN_CARD_STUD, true, false, typeof(FiveCardHand), 1, 1, 2, 5),
                (GameType.BASEBALL, false, false, typeof(FiveCardHand), 1, 2, 2, 5),
                (GameType.FIVE_HI_LO, false, true, typeof(AceFiveLoHand), -1, 0, 2, 5),
                (GameType.LOWBALL_FIVE, false, false, typeof(FiveCardHand), -1, 0, 2, 5),
                (GameType.THREE_CARD_STUD, false, false, typeof(ThreeCardHand), 1, 0, 3, 3),
                (GameType.PAI_GOW_POKER, false, true, typeof(PaiGowTwoCardHand), 1, 1, 2, 2),
                (GameType.BADUGI, false, false, typeof(BadugiHand), 1, 0, 4, 4),
            };
            foreach ((GameType type, bool wilds, bool sub, Type kind, int high, int jokers, int min, int max) in tables)
                for (int size = min; size <= max; size++)
                    for (int i = 0; i < 400; i++)
                    {
                        BaseHand[] hands = new BaseHand[2];
                        for (int k = 0; k < 2; k++)
                        {
                            hands[k] = (BaseHand)Activator.CreateInstance(kind, (byte)0);
                            foreach (int card in Enumerable.Range(0, 52 + jokers).OrderBy(c => random.Next()).Take(size))
                                hands[k].AddCard(card < 52 ? new Card((Suit)(card / 13 + 1), (Rank)(card % 13 + 1)) : new Card());
                            hands[k].RankHand();
                        }
                        int order = hands[0].CompareTo(hands[1]) * high;
                        byte[] rates = hands.Select(h => Evaluator.HandStrength(type, wilds, sub, h.bestHand.ToArray())).ToArray();
                        // The AI looks up the best cards, which for a 1-card Badugi are not rated.
                        if (order != 0 && hands.All(h => h.bestHand.Count > 1))
                            Assert.True(order * (rates[0] - rates[1]) >= 0, type + ": " + string.Join(" ", hands[0].bestHand.Select(c => c.cardRank)) + " = " + rates[0]
                                + " against " + string.Join(" ", hands[1].bestHand.Select(c => c.cardRank)) + " = " + rates[1]);
                    }
        }
    }
}
