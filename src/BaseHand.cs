using System;
using System.Collections.Generic;
using System.Linq;

namespace PokerNight
{
    /// <summary>
    /// All poker hand need to inherit from this class.
    /// 
    /// This class inherits IComparable and IEquatable. Each hand class needs to provide their own
    /// compare function, which is the main differences between each written hand class.
    /// </summary>
    public abstract class BaseHand : IComparable<BaseHand>, IEquatable<BaseHand>
    {
        public byte ID;
        /// <summary>
        /// Filled by RankHand with the cards chosen by the ranking routine.
        /// </summary>
        public List<Card> bestHand;
        protected List<Card> cards;                 //Cards that are coverd by this class
        protected List<Card> wilds;                 //List of current wild cards

        protected HandRank rank;                    //Used in function RankHand() for ranking a hand and in function CompareTo()

        public abstract int CompareTo(BaseHand other);

        public HandRank Ranking
        {
            get { return rank; }
        }

        public Card[] Cards
        {
            get 
            {
                // Returns copies, so RankHand can turn wild cards into jokers without changing the
                // cards the hand actually holds.
                Card[] newCards = new Card[cards.Count];

                for (int i = 0; i < newCards.Length; ++i)                                   //Make a copy of all cards in hand
                {                                                                           //because the ranking alg uses the Rank enum
                    newCards[i] = new Card(cards[i].cardSuit, cards[i].cardRank);           //which covers both the JOKER and ACE
                    newCards[i].visibility = cards[i].visibility;                           //which I can't use here. I need the ACE unchanged
                }                                                                           //so I can switch between HIGH ACE and LOW ACE (FLAG).

                return newCards; 
            }
        }

        //Get a card or cards.
        public Card this[int index]
        {
            get { return cards[index]; }
        }

        public int Size
        {
            get { return cards.Count; }
        }

        //Create a class by creating a list, a list of wilds, and a init rank
        public BaseHand(byte newID)
        {
            ID = newID;
            // These are only starting capacities; both lists grow past them.
            cards = new List<Card>(Constants.MAX_CARD_COUNT);
            wilds = new List<Card>(8);
            rank = HandRank.HIGHCARD;
        }

        public bool IsWild(int index)
        {
            return wilds.Contains(cards[index]);
        }

        //NewHand() clears the hand and the wilds and calls SetWilds()
        public void NewHand(params Card[] newWilds)
        {
            cards.Clear();
            // The rank is not reset here; it keeps the old value until RankHand runs again.
            SetWilds(newWilds);
        }

        //SetWilds() clears the wilds and then repopulates it with a new set of wilds. This function should not be 
        //larger because wilds better be a type of two(0 to 2) for a deck of 52 cards.
        public void SetWilds(params Card[] newWilds)
        {
            wilds.Clear();

            for (int i = 0; i < newWilds.Length; ++i)
                wilds.Add(newWilds[i]);
        }

        //AddCard() adds a Card to the list of cards in the class.
        public void AddCard(Card newCard)
        {
            cards.Add(newCard);
        }

        //Discard() takes a Card or index of a Card and removes it from the list of card in the class.
        public void Discard(Card newCard)
        {
            cards.Remove(newCard);
        }

        //other veriation of the same function
        public Card Discard(int position)
        {
            // Remove drops the first card equal to this one, which is the card at position unless
            // an equal card comes earlier.
            Card discard = cards[position];
            cards.Remove(discard);
            return discard;
        }

        //RankHand() takes wilds suited to the current poker hand type and then passes them to the ranking hand method.
        //The functions are used for better encapsulation. If an hand class needs to have special wilds or needs to 
        //override the ranking method, then the class overrides this function and pass the cards and wilds as desired.
        //
        //The extra method CheckHand.BestHand...() references back to the Poker hand ranking modual.
        public virtual HandRank RankHand()
        {
            Card[] dCards = this.Cards;

            //Check to see if there are any wilds set
            for (int i = 0; i < dCards.Length; ++i)
            {
                // The copies are new Card objects, so matching them against the wild list goes
                // through Card's equality.
                if (wilds.Contains(dCards[i]))
                {
                    dCards[i].cardRank = Rank.RANK_JOKER;                                  //Wild cards are switched into Jokers
                    dCards[i].cardSuit = Suit.SUIT_JOKER;                                  //internally. Postion for internal use only.
                }
            }

            // Both the rank and bestHand are overwritten on every call.
            rank = CheckHand.BestHandPoker(out bestHand, dCards);                           //Rank the hand and record high cards

            return rank;
        }

        //GetHashCode, Equals and "==" and "!=" operator functions. These function actually implement the IComparable
        //functionality. GetHashCode returns a 32bit representation of the class, Equals tests for that. The compare
        //function returns a int that is either an 1, 0, or -1. The == operator tests the result of the compare for 
        //a 0. the != tests for anything other then a zero. 
        public override int GetHashCode()
        {
            // The hash uses only the rank. Hands that compare equal have the same rank, so they
            // also share a hash, while many unequal hands share one too.
            return (int)rank;
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as BaseHand);
        }

        public bool Equals(BaseHand other)
        {
            return (this == other);
        }

        public static bool operator ==(BaseHand first, BaseHand second)
        {
            // Equality means a tie under the variant's CompareTo rules, not identical cards. A
            // null hand equals only null.
            if ((object)first == null || (object)second == null)
                return (object)first == (object)second;
            return first.CompareTo(second) == 0;
        }

        public static bool operator !=(BaseHand first, BaseHand second)
        {
            return !(first == second);
        }
    }
}
