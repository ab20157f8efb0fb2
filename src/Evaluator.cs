/*
 * Looks up precomputed hand-strength bytes for the computer players. LoadTables reads nine binary
 * tables through TitleContainer into static dictionaries keyed by a 64-bit card-set id, and these
 * dictionaries are the only state shared with HandStrength. HandStrength turns its cards into that
 * id with Probability.EntryID, then picks one table by game type, wild flag, sub-hand flag and
 * card count, sometimes calling itself for smaller card sets. Any lookup that throws, such as a
 * missing key or a table not yet loaded, gives Constants.UNKNOWN_HAND_STRENGTH instead of an
 * exception, so LoadTables should run before HandStrength.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Storage;

namespace PokerNight
{
    /// <summary>
    /// Evaluator class for figuring out hand strengths for AI computations.
    /// </summary>
    public static class Evaluator
    {
        #region Variables

        /// <summary>
        /// Hand strength table for Ace Five games, memorized for efficiency.
        /// </summary>
        private static Dictionary<long, byte> tableAceFive;

        /// <summary>
        /// Hand strength table for Badugi games, memorized for efficiency.
        /// </summary>
        private static Dictionary<long, byte> tableBadugi;

        /// <summary>
        /// Hand strength table for Five card games, memorized for efficiency.
        /// </summary>
        private static Dictionary<long, byte> tableFiveCard;

        /// <summary>
        /// Hand strength table for Lowball games, memorized for efficiency.
        /// </summary>
        private static Dictionary<long, byte> tableLowball;

        /// <summary>
        /// Hand strength table for three card Lowball games, memorized for efficiency.
        /// </summary>
        private static Dictionary<long, byte> tableLowballThree;

        /// <summary>
        /// Hand strength table for Three card games, memorized for efficiency.
        /// </summary>
        private static Dictionary<long, byte> tableThreeCard;

        /// <summary>
        /// Hand strength table for Two card hands, memorized for efficiency.
        /// </summary>
        private static Dictionary<long, byte> tableTwoCard;

        /// <summary>
        /// Hand strength table for single wild games, memorized for efficiency.
        /// </summary>
        private static Dictionary<long, byte> tableSingleWild;

        /// <summary>
        /// Hand strength table for double wild games, memorized for efficiency.
        /// </summary>
        private static Dictionary<long, byte> tableDoubleWild;

        #endregion ////End Of Variables

        /// <summary>
        /// Loads the table memorized with hand strengths.
        /// </summary>
        public static void LoadTables()
        {
            // Each call builds a fresh dictionary for its field, so calling LoadTables again
            // rebuilds the tables rather than merging into them. Exceptions from opening or
            // parsing a file are not caught here, so a failure stops the sequence and the tables
            // after it keep their earlier values.
            LoadTable("Content\\AI\\AceFive.aib", out tableAceFive);
            LoadTable("Content\\AI\\Badugi.aib", out tableBadugi);
            LoadTable("Content\\AI\\FiveCard.aib", out tableFiveCard);
            LoadTable("Content\\AI\\Lowball.aib", out tableLowball);
            LoadTable("Content\\AI\\LowballThree.aib", out tableLowballThree);
            LoadTable("Content\\AI\\ThreeCard.aib", out tableThreeCard);
            LoadTable("Content\\AI\\TwoCard.aib", out tableTwoCard);
            LoadTable("Content\\AI\\SingleWild.aib", out tableSingleWild);
            LoadTable("Content\\AI\\DoubleWild.aib", out tableDoubleWild);
        }

        /// <summary>
        /// Loads a single table with hand strengths.
        /// </summary>
        /// <param name="tableName">The path and the name of the table.</param>
        /// <param name="table">Table to be loaded.</param>
        private static void LoadTable(string tableName, out Dictionary<long, byte> table)
        {
            // Because the argument is a static field passed by reference, that field holds this
            // new empty dictionary from this point, even if reading below throws.
            table = new Dictionary<long, byte>();
            // The path is resolved by TitleContainer relative to the game folder, so tableName must
            // be relative.
            Stream stream = Microsoft.Xna.Framework.TitleContainer.OpenStream(tableName);
            // The file starts with a 32-bit entry count, which BinaryReader reads little-endian.
            // Each entry is 9 bytes: 8 key bytes and 1 strength byte. For example, a count of 1000
            // reads 9000 bytes.
            BinaryReader tableReader = new BinaryReader(stream);
            int tableLength = tableReader.ReadInt32() * 9;
            byte[] tableBytes = tableReader.ReadBytes(tableLength);
            // One 8-byte buffer is reused for every key. BitConverter reads from it at once, so
            // overwriting it on the next entry does not affect keys already added.
            byte[] entryID = new byte[8];
            // The whole table is already in tableBytes, so the reader and stream can be closed before
            // parsing.
            tableReader.Close();

            // i steps one whole entry at a time, so i always points at the first key byte of an
            // entry.
            for (int i = 0; i < tableLength; i += 9)
            {
                // The eight key bytes are copied in reverse order, so the file's first key byte
                // becomes the most significant byte when BitConverter reads the buffer on a
                // little-endian machine. For example, file bytes 00 00 00 00 00 00 00 01 give the
                // key 1.
                entryID[0] = tableBytes[i + 7];
                entryID[1] = tableBytes[i + 6];
                entryID[2] = tableBytes[i + 5];
                entryID[3] = tableBytes[i + 4];
                entryID[4] = tableBytes[i + 3];
                entryID[5] = tableBytes[i + 2];
                entryID[6] = tableBytes[i + 1];
                entryID[7] = tableBytes[i];

                // The ninth byte of the entry is the strength. Dictionary.Add throws if a key
                // repeats within one file.
                table.Add(BitConverter.ToInt64(entryID, 0), tableBytes[i + 8]);
            }
        }

        /// <summary>
        /// Retrieves pre-flop hand strength for the computer players.
        /// </summary>
        /// <param name="type">Game type.</param>
        /// <param name="hasWilds">Speciifes whether there are wilds.</param>
        /// <param name="subHand">Specifies whether this is a main hand or a sub-hand.</param>
        /// <param name="cards">Cards to be evaluated.</param>
        /// <returns>The strength of the hand.</returns>
        public static byte HandStrength(GameType type, bool hasWilds, bool subHand, params Card[] cards)
        {
            // A game type that matches no case below leaves this at 0, which is distinct from the
            // unknown value of 19.
            byte returnVal = 0;
            // The id is computed from the full card set on every call, including the recursive
            // calls made below.
            long entryID = Probability.EntryID(cards);

            // A single card is never looked up. It returns the unknown value before any table is
            // touched.
            if (cards.Length == 1)
                return Constants.UNKNOWN_HAND_STRENGTH;

            // The catch-all turns a KeyNotFoundException for a card set missing from a table, or a
            // null table before LoadTables has run, into the unknown strength.
            try
            {
                switch (type)
                {
                    // Stud and draw games read the single-wild table when wilds are in play and
                    // the plain five-card table otherwise.
                    case GameType.FIVE_CARD_STUD:
                        returnVal = (hasWilds) ? tableSingleWild[entryID] : tableFiveCard[entryID];
                        break;
                    case GameType.FIVE_CARD_DRAW:
                        returnVal = (hasWilds) ? tableSingleWild[entryID] : tableFiveCard[entryID];
                        break;
                    case GameType.FIVE_CARD_STUD_BLIND:
                        returnVal = (hasWilds) ? tableSingleWild[entryID] : tableFiveCard[entryID];
                        break;
                    // For this split game, the main hand is scored from the high five-card table
                    // and the sub-hand from the Ace-Five low table.
                    case GameType.FIVE_HI_LO:
                        if (!subHand)
                        {
                            returnVal = tableFiveCard[entryID];
                        }
                        else
                        {
                            returnVal = tableAceFive[entryID];
                        }
                        break;
                    case GameType.CHICAGO:
                        returnVal = tableFiveCard[entryID];
                        break;
                    case GameType.RAZZ:
                        returnVal = tableAceFive[entryID];
                        break;
                    // These two games always read the double-wild table and ignore the hasWilds
                    // argument.
                    case GameType.FOLLOW_THE_QUEEN:
                        returnVal = tableDoubleWild[entryID];
                        break;
                    case GameType.BASEBALL:
                        returnVal = tableDoubleWild[entryID];
                        break;
                    case GameType.CRAZY_PINEAPPLE:
                        // With three cards, the recursion goes through the seven-card-stud path
                        // without wilds, which reads tableFiveCard for the same three cards.
                        if (cards.Length == 3)
                        {
                            returnVal = HandStrength(GameType.SEVEN_CARD_STUD, false, false, cards[0], cards[1], cards[2]);
                        }
                        else
                        {
                            returnVal = tableFiveCard[entryID];
                        }
                        break;
                    // Two cards read the two-card table. More than three cards fall through to the
                    // five-card table.
                    case GameType.PINEAPPLE:
                        if (cards.Length == 2)
                        {
                            returnVal = tableTwoCard[entryID];
                        }
                        else if (cards.Length == 3)
                        {
                            // Each of the three two-card pairs is scored through the
                            // seven-card-stud path without wilds, so each pair is read from
                            // tableFiveCard, not tableTwoCard. A pair missing from the table gets
                            // 19 from the recursive call's own catch.
                            byte strength1 = HandStrength(GameType.SEVEN_CARD_STUD, false, false, cards[0], cards[1]);
                            byte strength2 = HandStrength(GameType.SEVEN_CARD_STUD, false, false, cards[0], cards[2]);
                            byte strength3 = HandStrength(GameType.SEVEN_CARD_STUD, false, false, cards[1], cards[2]);

                            // The best pair wins. For strengths 40, 55 and 30, the first test
                            // fails and 55 >= 30 picks strength2, giving 55. On a tie, the earlier
                            // pair is returned with the same value.
                            if (strength1 >= strength2 && strength1 >= strength3)
                                returnVal = strength1;
                            else if (strength2 >= strength3)
                                returnVal = strength2;
                            else
                                returnVal = strength3;
                        }
                        else
                        {
                            returnVal = tableFiveCard[entryID];
                        }
                        break;
                    case GameType.CINCINNATI:
                        returnVal = tableFiveCard[entryID];
                        break;
                    case GameType.MISSISSIPPI:
                        returnVal = tableFiveCard[entryID];
                        break;
                    case GameType.WILDCAT:
                        // Wildcat, Texas Hold'em and Omaha read the two-card table for a two-card
                        // set and the five-card table for any other count.
                        if (cards.Length == 2)
                        {
                            returnVal = tableTwoCard[entryID];
                        }
                        else
                        {
                            returnVal = tableFiveCard[entryID];
                        }
                        break;
                    case GameType.TEXAS_HOLDEM:
                        if (cards.Length == 2)
                        {
                            returnVal = tableTwoCard[entryID];
                        }
                        else
                        {
                            returnVal = tableFiveCard[entryID];
                        }
                        break;
                    case GameType.OMAHA:
                        if (cards.Length == 2)
                        {
                            returnVal = tableTwoCard[entryID];
                        }
                        else
                        {
                            returnVal = tableFiveCard[entryID];
                        }
                        break;
                    case GameType.OMAHA_HI_LO:
                        // Only the main hand depends on card count. The sub-hand always reads the
                        // Ace-Five table, whatever its size.
                        if (!subHand)
                        {
                            if (cards.Length == 2)
                            {
                                returnVal = tableTwoCard[entryID];
                            }
                            else
                            {
                                returnVal = tableFiveCard[entryID];
                            }
                        }
                        else
                        {
                            returnVal = tableAceFive[entryID];
                        }
                        break;
                    // Spit always reads the single-wild table, whatever hasWilds is.
                    case GameType.SPIT:
                        returnVal = tableSingleWild[entryID];
                        break;
                    case GameType.THREE_CARD_STUD:
                        returnVal = tableThreeCard[entryID];
                        break;
                    case GameType.SEVEN_CARD_STUD:
                        returnVal = (hasWilds) ? tableSingleWild[entryID] : tableFiveCard[entryID];
                        break;
                    case GameType.SEVEN_HI_LO:
                        if (!subHand)
                        {
                            returnVal = tableFiveCard[entryID];
                        }
                        else
                        {
                            returnVal = tableAceFive[entryID];
                        }
                        break;
                    // In Pai Gow the main hand reads the single-wild table and the sub-hand reads
                    // the two-card table. Mini Pai Gow reads the three-card table for its main
                    // hand instead.
                    case GameType.PAI_GOW_POKER:
                        if (!subHand)
                        {
                            returnVal = tableSingleWild[entryID];
                        }
                        else
                        {
                            returnVal = tableTwoCard[entryID];
                        }
                        break;
                    case GameType.MINI_PAI_GOW_POKER:
                        if (!subHand)
                        {
                            returnVal = tableThreeCard[entryID];
                        }
                        else
                        {
                            returnVal = tableTwoCard[entryID];
                        }
                        break;
                    // These games deliberately return the unknown value, which marks a hand the AI
                    // must simulate rather than look up.
                    case GameType.TEXAS_BLUFF:
                        returnVal = Constants.UNKNOWN_HAND_STRENGTH;
                        break;
                    case GameType.BLIND_MAN_THREE:
                        returnVal = Constants.UNKNOWN_HAND_STRENGTH;
                        break;
                    case GameType.BLIND_MAN_FIVE:
                        returnVal = Constants.UNKNOWN_HAND_STRENGTH;
                        break;
                    case GameType.BLIND_MAN_SEVEN:
                        returnVal = Constants.UNKNOWN_HAND_STRENGTH;
                        break;
                    case GameType.LOWBALL_THREE:
                        // The three-card high strength is inverted for low play. A stored 80
                        // becomes 20, and a stored 100 becomes 0.
                        returnVal = (byte)(100 - tableThreeCard[entryID]);
                        break;
                    // All four of these lowball variants share one table, whatever the draw count
                    // or the number of cards dealt.
                    case GameType.LOWBALL_FIVE:
                        returnVal = tableLowball[entryID];
                        break;
                    case GameType.LOWBALL_SEVEN:
                        returnVal = tableLowball[entryID];
                        break;
                    case GameType.SINGLE_DRAW_LOWBALL:
                        returnVal = tableLowball[entryID];
                        break;
                    case GameType.TRIPLE_DRAW_LOWBALL:
                        returnVal = tableLowball[entryID];
                        break;
                    case GameType.BADUGI:
                        returnVal = tableBadugi[entryID];
                        break;
                }
            }
            catch
            {
                // This is reached on any exception from the lookups above, so callers never see a
                // table error from this method.
                returnVal = Constants.UNKNOWN_HAND_STRENGTH;
            }
            // The result is 0 for an unmatched game type, 19 for unknown or failed lookups, and
            // otherwise the stored byte.
            return returnVal;
        }
    }
}
