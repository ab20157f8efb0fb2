/*
 * Seeded, reshuffleable deck. Shuffle rebuilds every card plus any jokers in the discard list,
 * then shuffles them into the draw stack. Discard returns cards to that list, and GetNext draws,
 * reshuffling the discards when the stack is empty.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PokerNight
{
    public class Deck
    {
        private Stack<Card> remaining;
        private List<Card> discard;
        private Random rand;

        public Deck()
        {
            remaining = new Stack<Card>(Constants.CARD_COUNT);
            discard = new List<Card>();
        }

        public void Shuffle(int seed, int jokers)
        {
            remaining.Clear();
            discard.Clear();

            // A new Random built from the seed makes the card order repeat for the same seed.
            rand = new Random(seed);

            //Generate deck of 52 cards
            for (int suit = 1; suit <= Constants.SUIT_COUNT; suit++)
            {
                for (int rank = 1; rank <= Constants.RANK_COUNT; rank++)
                {
                    discard.Add(new Card((Suit)suit, (Rank)rank));
                }
            }

            //Add jokers
            int jokerCount = Constants.CARD_COUNT;
            for (int i = 0; i < jokers; i++)
            {
                // A card built with no arguments serves as a joker.
                discard.Add(new Card());
                jokerCount++;
            }

            DiscardShuffle();
        }

        public void Discard(Card discarded)
        {
            discard.Add(discarded);
        }

        private void DiscardShuffle()
        {
            // Moves cards one at a time, each picked at random from those left, so the discard
            // list ends empty.
            while (discard.Count > 0)
            {
                int cardIndex = rand.Next(discard.Count);
                remaining.Push(discard[cardIndex]);
                discard.RemoveAt(cardIndex);
            }
        }

        public Card GetNext()
        {
            if (remaining.Count > 0)
            {
                return remaining.Pop();
            }

            // If the discards are empty as well, Pop on the empty stack throws
            // InvalidOperationException.
            DiscardShuffle();
            return remaining.Pop();            
        }
    }
}
