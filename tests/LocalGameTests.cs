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
        /// Ranks a player's cards as the variant does, with its own hand class; Follow the Queen's
        /// wilds are worked out from the up cards in dealing order.
        /// </summary>
        static BaseHand RankOf(GameState gs, Player player, int dealer, IEnumerable<Card> cards, bool sub)
        {
            bool ftq = gs.gameType == GameType.FOLLOW_THE_QUEEN, follow = false;
            Card[] queens = Constants.WILD_CARDS[(int)Wild.QUEENS], wilds = ftq ? queens : new Card[0];
            for (int r = 0; ftq && r < 7; r++)
                for (int k = 1; k <= gs.players.Length; k++)
                {
                    Player p = gs.players[(dealer + k) % gs.players.Length];
                    if (p == null || r >= p.cards.Count || p.cards[r].visibility != Visibility.UP)
                        continue;
                    Rank rank = p.cards[r].cardRank;
                    if (rank == Rank.RANK_QUEEN || follow)
                        wilds = rank == Rank.RANK_QUEEN ? queens : queens.Concat(new[] { Suit.SUIT_CLUB, Suit.SUIT_DIAMOND, Suit.SUIT_HEART, Suit.SUIT_SPADE }.Select(s => new Card(s, rank))).ToArray();
                    follow = rank == Rank.RANK_QUEEN;
                }
            BaseHand hand;
            switch (gs.gameType)
            {
                case GameType.RAZZ: hand = new SevenCardLoHand(player.ID); break;
                case GameType.LOWBALL_THREE: hand = new ThreeCardHand(player.ID); break;
                case GameType.LOWBALL_SEVEN: hand = new SevenCardLowballHand(player.ID); break;
                case GameType.PAI_GOW_POKER: hand = sub ? new PaiGowTwoCardHand(player.ID) : new PaiGowFiveCardHand(player.ID); break;
                case GameType.FOLLOW_THE_QUEEN: case GameType.CRAZY_PINEAPPLE: case GameType.MISSISSIPPI: hand = new SevenCardHand(player.ID); break;
                default: hand = new FiveCardHand(player.ID); break;
            }
            hand.NewHand(wilds);
            foreach (Card card in cards)
                hand.AddCard(card);
            hand.RankHand();
            return hand;
        }

        /// <summary>
        /// At the showdown of a hand between the two seats, finds the winner by the variant's
        /// rules and checks that the pot went to that player. False when there is no single
        /// winner of the whole pot (a tie, a fold or a split Pai Gow).
        /// </summary>
        static bool PaidToWinner(GameState gs, long[] before, long carried, int dealer)
        {
            Player a = gs.players[0], b = gs.players[1];
            if (!a.inHand || !b.inHand)
                return false;
            bool low = gs.gameType == GameType.RAZZ || gs.gameType.ToString().Contains("LOWBALL");
            int main = RankOf(gs, a, dealer, a.cards, false).CompareTo(RankOf(gs, b, dealer, b.cards, false)) * (low ? -1 : 1);
            int sub = gs.gameType != GameType.PAI_GOW_POKER ? main : RankOf(gs, a, dealer, Enumerable.Range(0, a.subHand.Size).Select(i => a.subHand[i]), true).CompareTo(RankOf(gs, b, dealer, Enumerable.Range(0, b.subHand.Size).Select(i => b.subHand[i]), true));
            if (main == 0 || main != sub)
                return false;
            long won = (main > 0 ? a : b).Cash - before[main > 0 ? 0 : 1], lost = (main > 0 ? b : a).Cash - before[main > 0 ? 1 : 0];
            Assert.True(won > 0 && lost < 0, gs.gameType + ": the pot went to the losing hand");
            Assert.Equal(carried - gs.pot.leftOver, won + lost);
            return true;
        }

        static IEnumerable PlayEveryVariant(GameRunner game, HashSet<GameType> left)
        {
            foreach (object step in ToTable(game)) yield return step;
            GameState gs = (GameState)game.Top;
            gs.players[0].Cash = 1000000;
            long[] before = null;
            long carried = 0;
            int dealer = 0;
            bool ours = false;
            while (left.Count > 0)
            {
                Substate state = F<Substate>(gs, "currentState");
                Assert.Same(gs, game.Top);
                if (state == Substate.GAME_SELECT && F<int>(gs, "currentPlayer") == 0)
                {
                    int index = Array.IndexOf(Constants.GAME_CHOICES[0], left.First());
                    while (F<int>(gs, "currentSelection") != index)
                        foreach (object step in Tap(game, Buttons.DPadDown)) yield return step;
                    before = gs.players.Select(p => p == null ? 0 : p.Cash).ToArray();
                    carried = gs.pot.leftOver;
                    dealer = F<int>(gs, "dealer");
                    ours = true;
                    foreach (object step in Tap(game, Buttons.A)) yield return step;
                }
                else if (state == Substate.SHOWDOWN)
                {
                    if (ours && PaidToWinner(gs, before, carried, dealer))
                        left.Remove(gs.gameType);
                    ours = false;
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
        public void EveryNewVariantPaysThePotToItsWinningHand()
        {
            HashSet<GameType> left = new HashSet<GameType> { GameType.FIVE_CARD_DRAW, GameType.FIVE_CARD_STUD_BLIND, GameType.RAZZ,
                GameType.FOLLOW_THE_QUEEN, GameType.CRAZY_PINEAPPLE, GameType.MISSISSIPPI, GameType.PAI_GOW_POKER, GameType.LOWBALL_THREE,
                GameType.LOWBALL_FIVE, GameType.LOWBALL_SEVEN, GameType.SINGLE_DRAW_LOWBALL, GameType.TRIPLE_DRAW_LOWBALL };
            Guide.IsTrialMode = false;
            Fast(() => GameRunner.Run(game => PlayEveryVariant(game, left), null, 30000));
        }
    }
}
