/*
 * Serializable record of play statistics: eight counters for the player and the same eight
 * prefixed ai, each a jagged array of longs.
 */
using System;

namespace PokerNight
{
    [Serializable]
    public struct Profile
    {
        /// <summary>
        /// No sizes are fixed here; each array keeps whatever shape its creator gave it.
        /// </summary>
        public long[][] sessionsPlayed, handsPlayed, handsWon, timesBusted, playersFaced, timesFolded, timesAllIn, totalEarnings;
        public long[][] aiSessionsPlayed, aiHandsPlayed, aiHandsWon, aiTimesBusted, aiPlayersFaced, aiTimesFolded, aiTimesAllIn, aiTotalEarnings;

        /// <summary>
        /// Stores each argument in positional order as given, so the arrays are shared by reference
        /// with the caller and with every copy of this struct.
        /// </summary>
        public Profile(long[][] newSessions, long[][] newHands, long[][] newWon, long[][] newBusted, long[][] newPlayers, long[][] newFolded, long[][] newAllIn, long[][] newEarnings,
            long[][] newAISessions, long[][] newAIHands, long[][] newAIWon, long[][] newAIBusted, long[][] newAIPlayers, long[][] newAIFolded, long[][] newAIAllIn, long[][] newAIEarnings)
        {
            sessionsPlayed = newSessions;
            handsPlayed = newHands;
            handsWon = newWon;
            timesBusted = newBusted;
            playersFaced = newPlayers;
            timesFolded = newFolded;
            timesAllIn = newAllIn;
            totalEarnings = newEarnings;
            aiSessionsPlayed = newAISessions;
            aiHandsPlayed = newAIHands;
            aiHandsWon = newAIWon;
            aiTimesBusted = newAIBusted;
            aiPlayersFaced = newAIPlayers;
            aiTimesFolded = newAIFolded;
            aiTimesAllIn = newAIAllIn;
            aiTotalEarnings = newAIEarnings;
        }
    }
}
