/*
 * Tests Pot payouts by seating players whose hand types are built through reflection and given
 * fixed cards. Each test moves chips in with Raise, Call and AllIn, calls SplitPot once, then
 * compares each player's Cash. Every test builds its own players and pot.
 */
using System;
using System.Linq;
using Xunit;

namespace PokerNight.Tests
{
    /// <summary>
    /// How Pot.SplitPot pays each showdown type, ties and side pots.
    /// </summary>
    public class PotTests
    {
        /// <summary>
        /// Builds a player who is still in the hand. Both hand types are constructed with the seat
        /// id, and the card string is read by HandTests.Cs.
        /// </summary>
        static Player Seat(byte id, long cash, Type hand, Type sub, string cards)
        {
            Player player = new Player(id, "", null, null, null, null, null);
            player.hand = (BaseHand)Activator.CreateInstance(hand, id);
            if (sub != null)
                player.subHand = (BaseHand)Activator.CreateInstance(sub, id);
            player.cards.AddRange(HandTests.Cs(cards));
            player.inHand = true;
            player.Cash = cash;
            return player;
        }

        /// <summary>
        /// Each row has two 100-chip players put everything into a 200 pot, and the last two values
        /// are the expected final cash. In the HI_LO rows the first player holds a heart flush. The
        /// second player takes half with A 2 3 4 6 low cards, but gets nothing with A 2 3 9 T.
        /// </summary>
        [Theory]
        [InlineData(ShowdownType.HIGH, GameType.FIVE_CARD_STUD, typeof(FiveCardHand), null, "Ah Ad 9c 5s 2h", "Kh Qd 9d 5h 2c", 200, 0)]
        [InlineData(ShowdownType.LOWBALL, GameType.LOWBALL_FIVE, typeof(FiveCardHand), null, "Ah Ad 9c 5s 2h", "Kh Qd 9d 5h 2c", 0, 200)]
        [InlineData(ShowdownType.HI_LO, GameType.SEVEN_HI_LO, typeof(SevenCardHand), typeof(SevenCardLoHand), "9h Th Jh Qh 2h 9c 9d", "Ah 2d 3c 4s 6h Kd Kc", 100, 100)]
        [InlineData(ShowdownType.HI_LO, GameType.SEVEN_HI_LO, typeof(SevenCardHand), typeof(SevenCardLoHand), "9h Th Jh Qh 2h 9c 9d", "Ah 2d 3c 9s Th Kd Kc", 200, 0)]
        [InlineData(ShowdownType.PAI_GOW, GameType.PAI_GOW_POKER, typeof(PaiGowFiveCardHand), typeof(PaiGowTwoCardHand), "Ah Ad 8c 6s 4h 3d 2c", "Kh Kd 9c 7s 5h Qd Jc", 100, 100)]
        [InlineData(ShowdownType.PAI_GOW, GameType.PAI_GOW_POKER, typeof(PaiGowFiveCardHand), typeof(PaiGowTwoCardHand), "Ah Ad 8c 6s 4h Qd Jc", "Kh Kd 9c 7s 5h 3d 2c", 200, 0)]
        public void PaysShowdown(ShowdownType type, GameType game, Type hand, Type sub, string first, string second, long firstCash, long secondCash)
        {
            Player[] seats = { Seat(0, 100, hand, sub, first), Seat(1, 100, hand, sub, second) };
            Pot pot = new Pot(seats, 1, 0);
            pot.Raise(seats[0], 100);
            pot.Call(seats[1]);
            // The mask moves the last two cards to the two-card hand, which must then be ranked
            // again. In the first pai gow row each player wins one hand, so both get their 100
            // back.
            if (type == ShowdownType.PAI_GOW)
            {
                foreach (Player player in seats)
                {
                    player.SetSubhand(new bool[] { false, false, false, false, false, true, true });
                    player.subHand.RankHand();
                }
            }
            pot.SplitPot(type, game);
            Assert.Equal(new[] { firstCash, secondCash }, new[] { seats[0].Cash, seats[1].Cash });
        }

        [Fact]
        public void SplitsTieInWholeBetUnits()
        {
            Player[] seats = { Seat(0, 50, typeof(FiveCardHand), null, "Ah Ad 9c 5s 2h"),
                Seat(1, 50, typeof(FiveCardHand), null, "As Ac 9d 5h 2d"),
                Seat(2, 50, typeof(FiveCardHand), null, "Kh Kd 9h 5d 2c") };
            // The 150 pot is split by the two tied ace pairs. Paid in units of the 10 given here,
            // each gets 70 and the odd 10 stays in leftOver.
            Pot pot = new Pot(seats, 10, 0);
            pot.Raise(seats[0], 50);
            pot.Call(seats[1]);
            pot.Call(seats[2]);
            pot.SplitPot(ShowdownType.HIGH, GameType.FIVE_CARD_STUD);
            Assert.Equal(new long[] { 70, 70, 0, 10 }, new[] { seats[0].Cash, seats[1].Cash, seats[2].Cash, pot.leftOver });
        }

        [Fact]
        public void ShortAllInWinsOnlyTheMainPot()
        {
            Player[] seats = { Seat(0, 100, typeof(FiveCardHand), null, "Ah Ad 9c 5s 2h"),
                Seat(1, 300, typeof(FiveCardHand), null, "Kh Kd 9d 5h 2c"),
                Seat(2, 300, typeof(FiveCardHand), null, "Qh Qd 9h 5d 2d") };
            // Seat 0 ends up all in for 100, while seats 1 and 2 each put in 300. The 3 × 100 main
            // pot goes to seat 0, and the 2 × 200 side pot goes to seat 1's kings.
            Pot pot = new Pot(seats, 1, 0);
            pot.Raise(seats[1], 50);
            pot.Call(seats[0]);
            pot.Raise(seats[1], 250);
            pot.AllIn(seats[0], 1000);
            pot.Call(seats[2]);
            pot.SplitPot(ShowdownType.HIGH, GameType.FIVE_CARD_STUD);
            Assert.Equal(new long[] { 300, 400, 0 }, new[] { seats[0].Cash, seats[1].Cash, seats[2].Cash });
        }

        /// <summary>Six short all-ins under one bet make seven subpots, each paid to its own best hand.</summary>
        [Fact]
        public void SeventhSubpotPaysOnlyItsPlayer()
        {
            string[] cards = { "Ah Ad Ac 5s 2h", "Kh Kd Kc 5h 2c", "Qh Qd Qc 5d 2d", "Jh Jd Jc 4s 2s", "Th Td Tc 4h 3s", "9h 9d 9c 4c 3h", "8h 7d 6c 4d 3d" };
            // Seats 0 to 5 hold 10 to 60 chips and seat 6 holds 1000, with hands ranked from seat
            // 0 down.
            Player[] seats = cards.Select((hand, i) => Seat((byte)i, i < 6 ? 10 * (i + 1) : 1000, typeof(FiveCardHand), null, hand)).ToArray();
            Pot pot = new Pot(seats, 1, 0);
            pot.Raise(seats[6], 100);
            for (int i = 0; i < 6; i++)
                pot.AllIn(seats[i], 1000);
            // Each 10-chip layer goes to the best hand still in it: 7 × 10 = 70 to seat 0, down to
            // 20 for seat 5. Seat 6 alone covers the last 40 and ends at 1000 − 100 + 40 = 940.
            pot.SplitPot(ShowdownType.HIGH, GameType.FIVE_CARD_STUD);
            Assert.Equal(new long[] { 70, 60, 50, 40, 30, 20, 940 }, seats.Select(p => p.Cash));
        }
    }
}
