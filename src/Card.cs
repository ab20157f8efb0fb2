using System;

namespace PokerNight
{
    public class Card : IComparable<Card>, IEquatable<Card>
    {
        public Suit cardSuit;
        public Rank cardRank;
        public Visibility visibility;

        public Card()
        {
            cardSuit = Suit.SUIT_JOKER;
            cardRank = Rank.RANK_JOKER;
            visibility = Visibility.UP;
        }

        public Card(Suit newSuit, Rank newRank)
        {
            cardSuit = newSuit;
            cardRank = newRank;
            visibility = Visibility.UP;
        }

        /// <summary>
        /// Orders by rank only, so cards of different suits with the same rank compare as 0 while
        /// == reports them unequal. Aces rank highest unless lowered to RANK_LOW_ACE.
        /// </summary>
        public int CompareTo(Card other)
        {
            if (cardRank == other.cardRank)
            {
                return 0;
            }
            else if (cardRank < other.cardRank)
            {
                return -1;
            }
            else
            {
                return 1;
            }
        }

        public bool Equals(Card other)
        {
            return this == other;
        }

        public override bool Equals(Object obj)
        {
            return Equals(obj as Card);
        }

        public override int GetHashCode()
        {
            // Hashes by rank alone, which stays consistent with == since equal cards share a rank.
            return (int)cardRank;
        }

        public static bool operator ==(Card first, Card second)
        {
            // Checked before the null test so two null references compare equal.
            if (ReferenceEquals(first, second))
            {
                return true;
            }
            if (ReferenceEquals(first, null) || ReferenceEquals(second, null))
            {
                return false;
            }
            return first.cardRank == second.cardRank && first.cardSuit == second.cardSuit;
        }

        public static bool operator !=(Card first, Card second)
        {
            return !(first == second);
        }

        public static int CardIndex(Card card)
        {
            // Any joker-rank card takes the joker slot whatever its suit.
            if (card.cardRank == Rank.RANK_JOKER) {
                return Constants.JOKER_INDEX;
            }

            // Maps 2..A of hearts to 0..12, diamonds 13..25, clubs 26..38, spades 39..51; e.g. 3
            // of diamonds gives (2-1) + (2-1)*13 = 14. Relies on the Rank and Suit enum orders.
            return (int)card.cardRank - 1 + ((int)card.cardSuit - 1) * Constants.RANK_COUNT;
        }

    }

}
