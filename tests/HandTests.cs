/*
 * Checks hand ranking and comparison by building hands from short text codes. Hand creates an
 * instance of any hand class, sets its wild cards, adds the cards and ranks them. Each theory row
 * then asserts either the resulting Ranking or the sign of CompareTo between two hands of one
 * class. C and Cs are public, so other tests can build cards with the same notation.
 */
using System;
using System.Linq;
using Xunit;

namespace PokerNight.Tests
{
    /// <summary>
    /// Ranking and comparison rules of the hand classes. Cards are written rank then suit ("Th" is
    /// the ten of hearts); "**" is a joker.
    /// </summary>
    public class HandTests
    {
        public static Card C(string s)
        {
            // The suit is the letter's index in "hdcs" plus one, and the rank is the index in the
            // rank string plus one. For example, "Th" gives suit index 0 and rank index 8, so Suit
            // 1 and Rank 9. A joker uses the parameterless Card constructor.
            return s == "**" ? new Card() : new Card((Suit)("hdcs".IndexOf(s[1]) + 1), (Rank)("23456789TJQKA".IndexOf(s[0]) + 1));
        }

        public static Card[] Cs(string s)
        {
            // Tokens must be separated by exactly one space, because each token is read by
            // position in C.
            return s.Split(' ').Select(C).ToArray();
        }

        static BaseHand Hand(Type type, string cards, string wild = null)
        {
            // This picks the constructor of the given hand class that takes a single byte, here 0,
            // so any class with that constructor can be used in a row.
            BaseHand hand = (BaseHand)Activator.CreateInstance(type, (byte)0);
            // Wilds are set before any card is added, and an empty array is passed when the row
            // names none.
            hand.SetWilds(wild == null ? new Card[0] : Cs(wild));
            foreach (Card card in Cs(cards))
                hand.AddCard(card);
            // Ranking is read only after this call, once all cards are in.
            hand.RankHand();
            return hand;
        }

        /// <summary>
        /// The rows show that a seven-card class also ranks five-card input, and that a joker can
        /// complete five of a kind or a royal flush. With 2s wild, "2s 9d 9c 5s 5h" becomes a full
        /// house. For Badugi, four distinct suits give THREEKIND, one repeated suit gives TWOPAIR,
        /// a pair gives PAIR, and one suit gives HIGHCARD.
        /// </summary>
        [Theory]
        [InlineData(typeof(SevenCardHand), "Ah Kd 9c 5s 2h 7d 3c", HandRank.HIGHCARD)]
        [InlineData(typeof(SevenCardHand), "Ah Ad 9c 5s 2h 7d 3c", HandRank.PAIR)]
        [InlineData(typeof(SevenCardHand), "Ah Ad 9c 9s 2h", HandRank.TWOPAIR)]
        [InlineData(typeof(SevenCardHand), "9h 9d 9c 5s 2h", HandRank.THREEKIND)]
        [InlineData(typeof(SevenCardHand), "Ah 2d 3c 4s 5h Kd Kc", HandRank.STRAIGHT)]
        [InlineData(typeof(SevenCardHand), "Ah Kh 9h 5h 2h", HandRank.FLUSH)]
        [InlineData(typeof(SevenCardHand), "9h 9d 9c 5s 5h", HandRank.FULLHOUSE)]
        [InlineData(typeof(SevenCardHand), "9h 9d 9c 9s 2h", HandRank.FOURKIND)]
        [InlineData(typeof(SevenCardHand), "2c 3d 9h Th Jh Qh Kh", HandRank.STRAIGHTFLUSH)]
        [InlineData(typeof(SevenCardHand), "Th Jh Qh Kh Ah", HandRank.ROYALFLUSH)]
        [InlineData(typeof(SevenCardHand), "** 9d 9c 9s 9h", HandRank.FIVEKIND)]
        [InlineData(typeof(SevenCardHand), "** Kh Qh Jh Th", HandRank.ROYALFLUSH)]
        [InlineData(typeof(SevenCardHand), "2s 9d 9c 5s 5h", HandRank.FULLHOUSE, "2s")]
        [InlineData(typeof(OmahaHand), "Ah Kc 2c 3d Qh Jh Th 9h 8s", HandRank.STRAIGHT)]
        [InlineData(typeof(SevenCardLowballHand), "6h 5d 4c 3s 2h Kd Kc", HandRank.HIGHCARD)]
        [InlineData(typeof(AceFiveLoHand), "Ah 2h 3h 4h 5h", HandRank.HIGHCARD)]
        [InlineData(typeof(SevenCardLoHand), "Ah Ad 2c 2s 3h 3d 3c", HandRank.TWOPAIR)]
        [InlineData(typeof(BadugiHand), "Ah 2d 3c 4s", HandRank.THREEKIND)]
        [InlineData(typeof(BadugiHand), "Ah 2h 3c 4s", HandRank.TWOPAIR)]
        [InlineData(typeof(BadugiHand), "Ah Ad 3c 3s", HandRank.PAIR)]
        [InlineData(typeof(BadugiHand), "Ah 2h 3h 4h", HandRank.HIGHCARD)]
        [InlineData(typeof(PaiGowFiveCardHand), "** 9d 9c 5s 2h", HandRank.PAIR)]
        [InlineData(typeof(PaiGowFiveCardHand), "** 9c 9d 2h 3h 5h 6h", HandRank.STRAIGHTFLUSH)]
        [InlineData(typeof(PaiGowTwoCardHand), "** Ah", HandRank.PAIR)]
        [InlineData(typeof(PaiGowTwoCardHand), "** Kd", HandRank.HIGHCARD)]
        public void RanksHand(Type type, string cards, HandRank expected, string wild = null)
        {
            // Only Ranking is compared, so kickers and card order are not checked here.
            Assert.Equal(expected, Hand(type, cards, wild).Ranking);
        }

        /// <summary>
        /// 1 when the first hand sorts above the second: the high winner, or the loser of a
        /// lowball (Pot pays the lowest there) and the winner in Badugi.
        /// </summary>
        [Theory]
        [InlineData(typeof(FiveCardHand), "Ah Ad 9c 5s 2h", "Kh Kd Qc Js 9h", 1)]
        [InlineData(typeof(FiveCardHand), "Ah Ad 9c 5s 2h", "As Ac 9d 5h 3h", -1)]
        [InlineData(typeof(FiveCardHand), "Ah Ad 9c 5s 2h", "As Ac 9d 5h 2d", 0)]
        [InlineData(typeof(FiveCardHand), "Ah 2d 3c 4s 5h", "2h 3d 4c 5s 6h", -1)]
        [InlineData(typeof(FiveCardHand), "Ah Ad 3c 3s Kh", "Kh Kd Qc Qs Ah", 1)]
        [InlineData(typeof(FiveCardHand), "3h 3d 3c 2s 2h", "2c 2d 2h As Ah", 1)]
        [InlineData(typeof(FiveCardHand), "** Ad 9c 5s 2h", "Ah Ac Kc 5s 2h", -1)]
        [InlineData(typeof(FiveCardHand), "7h 5d 4c 3s 2h", "8h 5d 4c 3s 2d", -1)]
        [InlineData(typeof(SevenCardHand), "Ah Kd 2c 3s 9h 9d 9c", "Qh Jd 2c 3s 9h 9d 9c", 1)]
        [InlineData(typeof(SevenCardLowballHand), "6h 5d 4c 3s 2h Kd Kc", "7h 5d 4c 3s 2d Kh Ks", 1)]
        [InlineData(typeof(SevenCardLoHand), "Ah 2d 3c 4s 5h Kd Kc", "2h 3d 4c 5s 6h Kd Kc", -1)]
        [InlineData(typeof(BadugiHand), "Ah 2d 3c 4s", "2h 3d 4c 5s", 1)]
        [InlineData(typeof(BadugiHand), "Kh Qd Jc Ts", "Ah 2h 3c 4s", 1)]
        [InlineData(typeof(PaiGowFiveCardHand), "** 9d 9c 5s 2h", "9h 9s Kc 5d 2d", 1)]
        [InlineData(typeof(PaiGowTwoCardHand), "** Kd", "Ah Qd", 1)]
        public void ComparesHands(Type type, string first, string second, int expected)
        {
            // Math.Sign reduces CompareTo to -1, 0 or 1, so any magnitude the hand classes return
            // passes. The third FiveCardHand row differs only in suits and expects 0.
            Assert.Equal(expected, Math.Sign(Hand(type, first).CompareTo(Hand(type, second))));
        }

        [Fact]
        public void AHandEqualsNoNullOrOtherObject()
        {
            BaseHand hand = Hand(typeof(FiveCardHand), "Ah Ad 9c 5s 2h");
            // Because of short-circuiting, the assertion holds only if all three checks are false:
            // == against null, Equals(null), and Equals with a string.
            Assert.False(hand == null || hand.Equals(null) || hand.Equals("Ah"));
        }

        /// <summary>
        /// The two cards at low1 and low2 form the low hand; the rest must rank at least as high.
        /// </summary>
        [Theory]
        [InlineData("Ah Kd 9c 7s 5h 3d 2c", 0, 1, false)]
        [InlineData("Ah Kd 9c 7s 5h 3d 2c", 5, 6, true)]
        [InlineData("Kh Kd Qc Qs 5h 3d 2c", 0, 1, false)]
        [InlineData("Kh Kd Qc Qs 5h 3d 2c", 2, 3, true)]
        [InlineData("** Kd 9c 7s 5h 3d 2c", 0, 1, false)]
        [InlineData("** Kd 9c 7s 5h 3d 2c", 1, 2, true)]
        [InlineData("** Kd Ah Qs 5h 3d 2c", 0, 1, false)]
        [InlineData("Kh Kd 5c 4s 3h", 0, 1, true)]
        public void ChecksPaiGowSplit(string cards, int low1, int low2, bool legal)
        {
            // The selection has one flag per card, and only the two chosen indices are set to
            // true.
            bool[] selection = new bool[cards.Split(' ').Length];
            selection[low1] = selection[low2] = true;
            // For "Ah Kd 9c 7s 5h 3d 2c", low cards A K leave a 9-high rest, which is illegal. Low
            // cards 3 2 leave an ace-high rest, which is legal.
            Assert.Equal(legal, CheckHand.LegalPaiGowHand(Cs(cards), selection));
        }
    }
}
