using System;
using System.Collections.Generic;
using System.IO;

namespace PokerNight
{
    /// <summary>
    /// Writes the AI hand strength tables that Evaluator loads, into the folder it is given. A
    /// set's strength is the percentage of the same-size sets from the deck that it beats under
    /// the table's ranking, which is the game's own hand class, ties counting half. It is stored
    /// under the Probability.EntryID of the hand's best cards, which the AI looks up.
    /// </summary>
    public static class AITables
    {
        /// <summary>
        /// A ranked set: how many sets of the deck it stands for, and the key of its best cards.
        /// </summary>
        private class Entry
        {
            public BaseHand hand;
            public long count;
            public long key;
        }

        public static void Main(string[] args)
        {
            // Ace-to-five lows and the lowball games' lows win by ranking lowest.
            Write(args[0], "AceFive", typeof(AceFiveLoHand), true, false, 0, 0, 2, 5);
            // Badugi ranks the four cards by their suits too, so its deck is counted card by card,
            // and the AI looks up the best cards, the Badugi, of its four.
            Write(args[0], "Badugi", typeof(BadugiHand), false, true, 0, 0, 4, 4);
            Write(args[0], "FiveCard", typeof(FiveCardHand), false, false, 0, 0, 2, 5);
            Write(args[0], "Lowball", typeof(FiveCardHand), true, false, 0, 0, 2, 5);
            Write(args[0], "ThreeCard", typeof(ThreeCardHand), false, false, 0, 0, 3, 3);
            // Only Pai Gow looks up a joker among two cards, so they rank as its 2-card hand.
            Write(args[0], "TwoCard", typeof(PaiGowTwoCardHand), false, false, 0, 1, 2, 2);
            // The wild games look up any number of jokers, against a deck with one or two.
            Write(args[0], "SingleWild", typeof(FiveCardHand), false, false, 1, 5, 2, 5);
            Write(args[0], "DoubleWild", typeof(FiveCardHand), false, false, 2, 5, 2, 5);
        }

        /// <summary>
        /// Rates the sets of minSize to maxSize cards and writes the table: an Int32 count, then
        /// for each entry its key, most significant byte first, and its strength.
        /// </summary>
        private static void Write(string folder, string name, Type handType, bool lowWins, bool bySuit,
            int deckJokers, int lookupJokers, int minSize, int maxSize)
        {
            Dictionary<long, byte> table = new Dictionary<long, byte>();
            for (int size = minSize; size <= maxSize; size++)
            {
                Rate(table, handType, lowWins, bySuit, deckJokers, lookupJokers, size);
            }
            BinaryWriter writer = new BinaryWriter(File.Create(Path.Combine(folder, name + ".aib")));
            writer.Write(table.Count);
            foreach (KeyValuePair<long, byte> entry in table)
            {
                for (int shift = 56; shift >= 0; shift -= 8)
                {
                    writer.Write((byte)(entry.Key >> shift));
                }
                writer.Write(entry.Value);
            }
            writer.Close();
            Console.WriteLine(name + ": " + table.Count + " entries");
        }

        private static void Rate(Dictionary<long, byte> table, Type handType, bool lowWins, bool bySuit,
            int deckJokers, int lookupJokers, int size)
        {
            // The deck's sets, grouped by key (or by their cards where suits count), and the keys
            // of the sets with more jokers than the deck holds, which the AI can look up too.
            Dictionary<long, Entry> groups = new Dictionary<long, Entry>();
            Dictionary<long, Card[]> lookups = new Dictionary<long, Card[]>();
            long total = 0;
            Card[] cards = new Card[size];
            int[] index = new int[size];
            for (int jokers = 0; jokers <= size && jokers <= Math.Max(deckJokers, lookupJokers); jokers++)
            {
                int naturals = size - jokers;
                for (int i = 0; i < size; i++)
                {
                    index[i] = i;
                    cards[i] = new Card();
                }
                do
                {
                    long mask = 0;
                    for (int i = 0; i < naturals; i++)
                    {
                        cards[i] = new Card((Suit)(index[i] / Constants.RANK_COUNT + 1), (Rank)(index[i] % Constants.RANK_COUNT + 1));
                        mask |= 1L << index[i];
                    }
                    long key = Probability.EntryID(cards);
                    if (jokers <= deckJokers)
                    {
                        // The deck holds these cards once for each choice of its jokers.
                        long count = Choose(deckJokers, jokers);
                        Entry group;
                        if (!groups.TryGetValue(bySuit ? mask : key, out group))
                        {
                            group = NewEntry(handType, cards);
                            groups.Add(bySuit ? mask : key, group);
                        }
                        group.count += count;
                        total += count;
                    }
                    else if (jokers <= lookupJokers && !lookups.ContainsKey(key))
                    {
                        lookups.Add(key, (Card[])cards.Clone());
                    }
                }
                while (Next(index, naturals));
            }

            List<Entry> ranked = new List<Entry>(groups.Values);
            foreach (Card[] set in lookups.Values)
            {
                ranked.Add(NewEntry(handType, set));
            }
            ranked.Sort(delegate(Entry first, Entry second) { return first.hand.CompareTo(second.hand); });
            long below = 0;
            for (int first = 0; first < ranked.Count; )
            {
                int last = first;
                long ties = 0;
                while (last < ranked.Count && ranked[last].hand.CompareTo(ranked[first].hand) == 0)
                {
                    ties += ranked[last].count;
                    last++;
                }
                long beaten = lowWins ? total - below - ties : below;
                byte strength = (byte)Math.Round(100.0 * (beaten + ties / 2.0) / total);
                for (int i = first; i < last; i++)
                {
                    table[ranked[i].key] = strength;
                }
                below += ties;
                first = last;
            }
        }

        private static Entry NewEntry(Type handType, Card[] cards)
        {
            Entry entry = new Entry();
            entry.hand = (BaseHand)Activator.CreateInstance(handType, (byte)0);
            for (int i = 0; i < cards.Length; i++)
            {
                entry.hand.AddCard(new Card(cards[i].cardSuit, cards[i].cardRank));
            }
            entry.hand.RankHand();
            entry.key = Probability.EntryID(entry.hand.bestHand.ToArray());
            return entry;
        }

        /// <summary>Moves index to the next set of count cards from 52, in order; false after the last.</summary>
        private static bool Next(int[] index, int count)
        {
            int i = count - 1;
            while (i >= 0 && index[i] == Constants.CARD_COUNT - count + i)
            {
                i--;
            }
            if (i < 0)
            {
                return false;
            }
            index[i]++;
            for (int j = i + 1; j < count; j++)
            {
                index[j] = index[j - 1] + 1;
            }
            return true;
        }

        private static long Choose(int n, int k)
        {
            long ways = 1;
            for (int i = 0; i < k; i++)
            {
                ways = ways * (n - i) / (i + 1);
            }
            return ways;
        }
    }
}
