using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PokerNight.Tests
{
    /// <summary>
    /// Local games against the AI through the real GameState, its pad and its pot, with the
    /// state timers set to zero so that a hand takes a few frames.
    /// </summary>
    public class LocalGameTests
    {
        static T F<T>(object owner, string name) { return (T)GameRunner.Field(owner, name); }

        static IEnumerable Tap(GameRunner game, Buttons button)
        {
            game.Press(button);
            yield return null;
            yield return null;
        }

        /// <summary>From the loading screen to a table with the default setup.</summary>
        static IEnumerable ToTable(GameRunner game)
        {
            foreach (object step in game.Until(() => game.Top is SelectState)) yield return step;
            foreach (object step in game.PressUntil(Buttons.Start, () => game.Top is MainMenuState)) yield return step;
            foreach (object step in game.PressUntil(Buttons.A, () => game.Top is CreateGameState)) yield return step;
            foreach (object step in game.PressUntil(Buttons.A, () => game.Top is GameState)) yield return step;
        }

        /// <summary>
        /// Plays the local seat for one frame: bets (Up, then A) or calls, and at a pick
        /// selects the first card, or a legal Pai Gow 2-card hand, and confirms with Y.
        /// </summary>
        static IEnumerable Act(GameRunner game, GameState gs)
        {
            Substate state = F<Substate>(gs, "currentState");
            if (F<int>(gs, "currentPlayer") != 0 || gs.players[0] == null)
                yield return null;
            else if (state == Substate.BET && !F<bool[]>(gs, "ready")[0])
            {
                foreach (object step in Tap(game, Buttons.DPadUp)) yield return step;
                foreach (object step in Tap(game, Buttons.A)) yield return step;
            }
            else if (state == Substate.CARD_SELECTION && !F<bool>(gs, "hasDiscarded"))
            {
                List<Card> cards = gs.players[0].cards;
                List<int> pick = new List<int> { 0 };
                if (F<SelectionType>(gs, "discardType") == SelectionType.LOW_HAND)
                    for (int i = 0; i < cards.Count; i++)
                        for (int j = i + 1; j < cards.Count; j++)
                            if (gs.players[0].LegalPaiGow(cards.Select((c, k) => k == i || k == j).ToArray()))
                                pick = new List<int> { i, j };
                foreach (int k in pick)
                {
                    while (F<int>(gs, "currentSelection") != k)
                        foreach (object step in Tap(game, Buttons.DPadRight)) yield return step;
                    foreach (object step in Tap(game, Buttons.A)) yield return step;
                }
                foreach (object step in Tap(game, Buttons.Y)) yield return step;
            }
            else
                yield return null;
        }

        /// <summary>
        /// Ranks a player's cards as the variant does, with a new hand of its own class: the main
        /// hand, or (sub) the low hand of a hi-lo game or the 2-card hand of Pai Gow. The wilds
        /// come from the rules: the chosen wild, Baseball's 3s and 9s, the rank of the Spit card,
        /// or Follow the Queen's, worked out from the up cards in dealing order.
        /// </summary>
        static BaseHand RankOf(GameState gs, Player player, int dealer, bool sub)
        {
            GameType type = gs.gameType;
            Func<Rank, IEnumerable<Card>> all = rank => new[] { Suit.SUIT_CLUB, Suit.SUIT_DIAMOND, Suit.SUIT_HEART, Suit.SUIT_SPADE }.Select(s => new Card(s, rank));
            IEnumerable<Card> wilds = type == GameType.BASEBALL ? all(Rank.RANK_THREE).Concat(all(Rank.RANK_NINE)) : type == GameType.FOLLOW_THE_QUEEN ? all(Rank.RANK_QUEEN)
                : Constants.WILD_OPTION[(int)type] ? Constants.WILD_CARDS[(int)gs.wildType] : new Card[0];
            if (type == GameType.SPIT)
                wilds = player.cards.Where(c => c.visibility == Visibility.COMMUNITY).SelectMany(c => all(c.cardRank));
            bool ftq = type == GameType.FOLLOW_THE_QUEEN, follow = false;
            for (int r = 0; ftq && r < 7; r++)
                for (int k = 1; k <= gs.players.Length; k++)
                {
                    Player p = gs.players[(dealer + k) % gs.players.Length];
                    if (p == null || r >= p.cards.Count || p.cards[r].visibility != Visibility.UP)
                        continue;
                    Rank rank = p.cards[r].cardRank;
                    if (rank == Rank.RANK_QUEEN || follow)
                        wilds = rank == Rank.RANK_QUEEN ? all(rank) : all(Rank.RANK_QUEEN).Concat(all(rank));
                    follow = rank == Rank.RANK_QUEEN;
                }
            BaseHand hand;
            switch (sub ? "sub " + type : type.ToString())
            {
                case "sub FIVE_HI_LO": hand = new AceFiveLoHand(player.ID); break;
                case "sub SEVEN_HI_LO": case "RAZZ": hand = new SevenCardLoHand(player.ID); break;
                case "sub OMAHA_HI_LO": hand = new OmahaLoHand(player.ID); break;
                case "sub PAI_GOW_POKER": hand = new PaiGowTwoCardHand(player.ID); break;
                case "sub MINI_PAI_GOW_POKER": hand = new TwoCardHand(player.ID); break;
                case "PAI_GOW_POKER": hand = new PaiGowFiveCardHand(player.ID); break;
                case "OMAHA": case "OMAHA_HI_LO": hand = new OmahaHand(player.ID); break;
                case "BADUGI": hand = new BadugiHand(player.ID); break;
                case "LOWBALL_SEVEN": hand = new SevenCardLowballHand(player.ID); break;
                case "THREE_CARD_STUD": case "BLIND_MAN_THREE": case "LOWBALL_THREE": case "MINI_PAI_GOW_POKER": hand = new ThreeCardHand(player.ID); break;
                case "FIVE_CARD_STUD": case "FIVE_CARD_DRAW": case "FIVE_CARD_STUD_BLIND": case "FIVE_HI_LO": case "SPIT": case "BLIND_MAN_FIVE":
                case "LOWBALL_FIVE": case "SINGLE_DRAW_LOWBALL": case "TRIPLE_DRAW_LOWBALL": hand = new FiveCardHand(player.ID); break;
                default: hand = new SevenCardHand(player.ID); break;
            }
            hand.NewHand(wilds.ToArray());
            foreach (Card card in sub && type.ToString().Contains("PAI_GOW") ? Enumerable.Range(0, player.subHand.Size).Select(i => player.subHand[i]) : player.cards)
                hand.AddCard(card);
            hand.RankHand();
            return hand;
        }

        /// <summary>
        /// At the showdown of a hand between the two seats, finds the winner by the variant's
        /// rules and checks that the pot went to that player. False unless one player wins every
        /// part: not on a tie, a fold or a new seat, nor when the high hand and the low, the high
        /// spade in the hole (Chicago) or the 2-card Pai Gow hand are split or (but for the rare
        /// five-card low) won by nobody.
        /// </summary>
        static bool PaidToWinner(GameState gs, Dictionary<Player, long> before, long carried)
        {
            Player a = gs.players[0], b = gs.players[1];
            if (!a.inHand || !b.inHand || !before.ContainsKey(b))
                return false;
            GameType type = gs.gameType;
            int dealer = F<int>(gs, "dealer");
            Func<Player, bool, BaseHand> rank = (p, sub) => RankOf(gs, p, dealer, sub);
            bool low = type == GameType.RAZZ || type.ToString().Contains("LOWBALL");
            int main = rank(a, false).CompareTo(rank(b, false)) * (low ? -1 : 1), sub = main;
            if (type.ToString().Contains("PAI_GOW"))
                sub = rank(a, true).CompareTo(rank(b, true));
            if (type.ToString().Contains("HI_LO"))
            {
                Rank most = type == GameType.FIVE_HI_LO ? Constants.FIVE_LO_QUALIFIER : Constants.SEVEN_LO_QUALIFIER;
                BaseHand la = rank(a, true), lb = rank(b, true);
                bool qa = la.Ranking == HandRank.HIGHCARD && CheckHand.QualifiesLo(la.bestHand.ToArray(), most);
                bool qb = lb.Ranking == HandRank.HIGHCARD && CheckHand.QualifiesLo(lb.bestHand.ToArray(), most);
                sub = qa && qb ? lb.CompareTo(la) : qa ? 1 : qb ? -1 : type == GameType.FIVE_HI_LO ? main : 0;
            }
            if (type == GameType.CHICAGO)
            {
                Func<Player, Rank> spade = p => new[] { 0, 1, 6 }.Select(i => p.cards[i]).Where(c => c.cardSuit == Suit.SUIT_SPADE).Select(c => c.cardRank).DefaultIfEmpty(Rank.RANK_LOW_ACE).Max();
                sub = spade(a).CompareTo(spade(b));
            }
            if (main == 0 || main != sub)
                return false;
            Player winner = main > 0 ? a : b, loser = main > 0 ? b : a;
            long won = winner.Cash - before[winner], lost = loser.Cash - before[loser];
            Assert.True(won > 0 && lost < 0, type + ": the pot went to the losing hand");
            Assert.Equal(carried - gs.pot.leftOver, won + lost);
            return true;
        }

        /// <summary>
        /// Picks each variant in turn (with twos wild where there is a wild choice) and plays it,
        /// also on the AI's deal, which keeps the game, until one hand of it has been checked.
        /// </summary>
        static IEnumerable PlayEveryVariant(GameRunner game, List<GameType> left)
        {
            foreach (object step in ToTable(game)) yield return step;
            GameState gs = (GameState)game.Top;
            gs.players[0].Cash = 1000000;
            Dictionary<Player, long> before = null;
            long carried = 0;
            while (left.Count > 0)
            {
                Substate state = F<Substate>(gs, "currentState");
                Assert.Same(gs, game.Top);
                if (state == Substate.GAME_SELECT && F<int>(gs, "currentPlayer") == 0)
                {
                    int index = Array.IndexOf(Constants.GAME_CHOICES[0], left[0]);
                    while (F<int>(gs, "currentSelection") != index)
                        foreach (object step in Tap(game, Buttons.DPadDown)) yield return step;
                    if (Constants.WILD_OPTION[(int)left[0]] && F<int>(gs, "currentWild") == 0)
                        foreach (object step in Tap(game, Buttons.DPadRight)) yield return step;
                    before = gs.players.Where(p => p != null).ToDictionary(p => p, p => p.Cash);
                    carried = gs.pot.leftOver;
                    foreach (object step in Tap(game, Buttons.A)) yield return step;
                }
                else if (state == Substate.SHOWDOWN)
                {
                    if (before != null && left.Contains(gs.gameType) && PaidToWinner(gs, before, carried))
                        left.Remove(gs.gameType);
                    before = gs.players.Where(p => p != null).ToDictionary(p => p, p => p.Cash);
                    carried = gs.pot.leftOver;
                    foreach (object step in game.Until(() => F<Substate>(gs, "currentState") != Substate.SHOWDOWN)) yield return step;
                }
                else
                    foreach (object step in Act(game, gs)) yield return step;
            }
        }

        static void Fast(Action run)
        {
            int[] timers = (int[])Constants.STATE_TIMER.Clone();
            int aiTimer = Constants.AI_TIMER;
            try
            {
                Array.Clear(Constants.STATE_TIMER);
                Constants.AI_TIMER = 0;
                run();
            }
            finally
            {
                Constants.STATE_TIMER = timers;
                Constants.AI_TIMER = aiTimer;
                Guide.IsTrialMode = true;
            }
        }

        /// <summary>
        /// Plays two hands (toggling the music with Back on the way), then loses the chips: the
        /// player sees GameoverState. Counts the hands and the hands won as the game shows them.
        /// </summary>
        static IEnumerable PlayUntilBusted(GameRunner game, long[] seen)
        {
            foreach (object step in ToTable(game)) yield return step;
            GameState gs = (GameState)game.Top;
            object audio = GameRunner.Field(gs, "audio");
            foreach (object step in Tap(game, Buttons.Back)) yield return step;
            Assert.True(F<bool>(audio, "muted"));
            foreach (object step in Tap(game, Buttons.Back)) yield return step;
            Assert.False(F<bool>(audio, "muted"));
            while (game.Top == gs)
            {
                Substate state = F<Substate>(gs, "currentState");
                if (state == Substate.SHOWDOWN)
                {
                    seen[1] += gs.players[0].wonHand ? 1 : 0;
                    if (gs.handCount == 2)
                        gs.players[0].Cash = 0;
                    foreach (object step in game.Until(() => game.Top != gs || F<Substate>(gs, "currentState") != Substate.SHOWDOWN)) yield return step;
                }
                else if (state == Substate.GAME_SELECT && F<int>(gs, "currentPlayer") == 0)
                    foreach (object step in Tap(game, Buttons.A)) yield return step;
                else
                    foreach (object step in Act(game, gs)) yield return step;
            }
            Assert.IsType<GameoverState>(game.Top);
            seen[0] = gs.handCount;
            foreach (object step in game.PressUntil(Buttons.B, () => game.Top is CreateGameState)) yield return step;
        }

        /// <summary>After a new sign-in, which loads the profile from the storage folder, opens Play Stats.</summary>
        static IEnumerable ReadStats(GameRunner game, long[] seen)
        {
            foreach (object step in game.Until(() => game.Top is SelectState)) yield return step;
            foreach (object step in game.PressUntil(Buttons.Start, () => game.Top is MainMenuState)) yield return step;
            foreach (object step in game.Select(2)) yield return step;
            foreach (object step in game.PressUntil(Buttons.A, () => game.Top is StatMenuState)) yield return step;
            IProfileInterface profile = F<IProfileInterface>(game.Top, "profile");
            Func<bool, StatType, long> stat = (ai, type) => profile.GetProfileStat(ai, NSCurrency.DOLLAR, NSStakeType.DIME, type);
            Assert.Equal(new long[] { 1, 1, seen[0], seen[1], 1, -BetTable.BUY_IN[0], 0 },
                new[] { stat(true, StatType.SESSIONS), stat(true, StatType.PLAYERS), stat(true, StatType.HANDS), stat(true, StatType.WON),
                    stat(true, StatType.BUSTED), stat(true, StatType.EARNINGS), stat(false, StatType.HANDS) });
        }

        /// <summary>The AI's first bet, as if facing four bets, with the given cards.</summary>
        static IEnumerable AIBets(GameRunner game, string cards, string expected)
        {
            foreach (object step in ToTable(game)) yield return step;
            GameState gs = (GameState)game.Top;
            Player ai = gs.players[1];
            Constants.AI_TIMER = int.MaxValue;
            while (F<Substate>(gs, "currentState") != Substate.BET || F<int>(gs, "currentPlayer") != 1)
                foreach (object step in F<Substate>(gs, "currentState") == Substate.GAME_SELECT ? Tap(game, Buttons.A) : Act(game, gs)) yield return step;
            ai.cards.Clear();
            ai.cards.AddRange(HandTests.Cs(cards));
            gs.pot.mustBringIn = false;
            long bet = gs.pot.currentBet = ai.betAmount + 4 * gs.BetAmount;
            Constants.AI_TIMER = 0;
            foreach (object step in game.Until(() => F<int>(gs, "currentPlayer") != 1 || !ai.inHand)) yield return step;
            Assert.Equal(expected, !ai.inHand ? "fold" : gs.pot.currentBet > bet ? "raise" : "call");
        }

        [Theory]
        [InlineData("Ah As", "raise")]
        [InlineData("7c 2d", "fold")]
        public void AIRaisesOnStrongCardsAndFoldsWeakOnesToABet(string cards, string expected)
        {
            Fast(() => GameRunner.Run(game => AIBets(game, cards, expected)));
        }

        [Fact]
        public void FinishedHandsAreSavedAndShownOnPlayStats()
        {
            string home = System.IO.Directory.CreateTempSubdirectory().FullName;
            long[] seen = new long[2];
            Fast(() => GameRunner.Run(game => PlayUntilBusted(game, seen), home, 6000));
            Assert.Equal(2, seen[0]);
            GameRunner.Run(game => ReadStats(game, seen), home);
        }

        [Fact]
        public void EveryVariantPaysThePotToItsWinningHand()
        {
            List<GameType> left = Constants.GAME_CHOICES[0].ToList();
            Assert.Equal(Enum.GetValues<GameType>().Where(t => t != GameType.PLAY_ALL), left.OrderBy(t => t));
            Guide.IsTrialMode = false;
            Fast(() => GameRunner.Run(game => PlayEveryVariant(game, left), null, 30000));
        }
    }
}
