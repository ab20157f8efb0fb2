/*
 * Tracks a hand's chips as an ordered list of side pots. Each side pot holds a bit-flag ID, a
 * running total, a bet level, and per-seat commitments and eligibility flags indexed by seat
 * position in the players array. Ante, Raise, Call and AllIn move cash from players into the
 * subpots, and AllIn splits a subpot at a short stack's level so that player can win only what
 * they matched. At the end, AwardPot pays everything to one player, or SplitPot ranks the
 * remaining hands and pays each subpot through SplitSubpot. CondensePots hands back subpots that
 * only one seat put chips into.
 */
using System;
using System.Collections.Generic;

namespace PokerNight
{
    public class Pot
    {
        #region Fields
        /// <summary>
        /// Side pots in creation order; index 0 is the main pot, which the constructor creates and
        /// CondensePots never removes.
        /// </summary>
        public List<Subpot> subpots;
        /// <summary>
        /// Seat order fixes the indexes of every subpot's commitment and inHand arrays; entries may
        /// be null, and SplitPot and SplitSubpot skip null seats.
        /// </summary>
        public Player[] players;
        /// <summary>
        /// Raise sets this to the raiser's betAmount plus the amount passed in; NewRound resets it
        /// to the bring-in or 0.
        /// </summary>
        public Int64 currentBet;
        /// <summary>
        /// Counts Raise calls since the last NewRound, including those made through AllIn.
        /// </summary>
        public int raiseCount;
        public bool awarded;
        /// <summary>
        /// Smallest chip size paid out; SplitSubpot rounds each share down to a multiple of it.
        /// </summary>
        public Int64 betUnit;
        /// <summary>
        /// Set by a bring-in NewRound and cleared by the next Raise, Call or AllIn.
        /// </summary>
        public bool mustBringIn;
        public int roundCount;
        /// <summary>
        /// Holds chips SplitSubpot could not divide into whole bet units; it starts at 0 whatever
        /// newLeftOver is.
        /// </summary>
        public Int64 leftOver;
        #endregion

        #region Constructor
        /// <summary>
        /// newLeftOver seeds the main pot's amount, not the leftOver field; NewPot must run first
        /// so subpots[0] exists.
        /// </summary>
        public Pot(Player[] newPlayers, Int64 newUnit, Int64 newLeftOver)
        {
            subpots = new List<Subpot>();
            players = newPlayers;
            currentBet = 0;
            raiseCount = 0;
            roundCount = 0;
            leftOver = 0;
            awarded = false;
            betUnit = newUnit;
            mustBringIn = false;
            NewPot();
            subpots[0].amount = newLeftOver;
        }
        #endregion

        #region Public Methods
        
        /// <summary>
        /// With a bring-in, currentBet and the newest subpot's lastBet both become the bring-in
        /// amount, so a following Call charges each player up to it. Without one, lastBet is left
        /// unchanged and only currentBet goes back to 0.
        /// </summary>
        public void NewRound(Boolean bringIn, Int64 bringInAmount)
        {
            if (bringIn)
            {
                mustBringIn = true;
                currentBet = bringInAmount;
                subpots[subpots.Count - 1].lastBet = bringInAmount;
            }
            else
            {
                mustBringIn = false;
                currentBet = 0;
            }
            raiseCount = 0;
            roundCount++;
        }

        // returns pot amount
        public Int64 Amount()
        {
            // Chips moved into leftOver are not part of this sum.
            Int64 amount = 0;

            for (int i = 0; i < subpots.Count; i++)
                amount += subpots[i].amount;
            return amount;
        }

        // applies an ante to the pot
        public void Ante(Int64 amount)
        {
            // Antes go only into the main pot's amount and add no commitment, so they never count
            // toward what a player must call; no player's cash changes here.
            subpots[0].amount += amount;
        }

        // places a bet in the pot (may raise, call or all-in)
        public void Raise(Player player, Int64 amount)
        {
            // Example: one subpot at lastBet 10 and the player's commitment 0, Raise(player, 30)
            // pays 10 in the first loop, leaving amount at 20. The subpot's lastBet then rises to
            // 30, and the player's commitment also becomes 30.
            int i = PlayerIndex(player);

            mustBringIn = false;
            raiseCount++;
            // Uses the full amount, taken before the loop below cuts it down to the raise part.
            currentBet = player.betAmount + amount;
            // Pays the call first: in each subpot the player puts in lastBet minus what they
            // already committed. That share comes off amount, so the amount passed in is the total
            // including the call.
            for (int j = 0; j < subpots.Count; j++)
            {
                player.Cash -= subpots[j].lastBet - subpots[j].commitment[i];
                subpots[j].amount += subpots[j].lastBet - subpots[j].commitment[i];
                amount -= subpots[j].lastBet - subpots[j].commitment[i];
                subpots[j].commitment[i] = subpots[j].lastBet;
                subpots[j].inHand[i] = true;
            }

            // if no pots (no current bet yet) -or-
            // an all-in player just bet insufficient chips (players can not raise above this amount)
            if (subpots.Count == 0 || subpots[subpots.Count - 1].allIn)
            {
                NewPot();
            }

            // remove all other players from the latest subpot
            for (int j = 0; j < players.Length; j++)
            {
                // After the raise only this player has matched the new lastBet; the others keep
                // their commitments and regain the flag when Call or AllIn pays them up.
                if (j != i)
                    subpots[subpots.Count - 1].inHand[j] = false;
            }

            // What is left after calling is the raise itself, and all of it goes into the newest
            // subpot.
            player.Cash -= amount;
            subpots[subpots.Count - 1].amount += amount;
            subpots[subpots.Count - 1].lastBet += amount;
            subpots[subpots.Count - 1].commitment[i] = subpots[subpots.Count - 1].lastBet;
            subpots[subpots.Count - 1].inHand[i] = true;
        }
        /// <summary>
        /// Pays the gap between lastBet and the player's commitment in every subpot and marks the
        /// player eligible in each; AllIn handles a stack too short to call.
        /// </summary>
        public void Call(Player player)
        {
            int i = PlayerIndex(player);

            mustBringIn = false;
            for (int j = 0; j < subpots.Count; j++)
            {
                player.Cash -= subpots[j].lastBet - subpots[j].commitment[i];
                subpots[j].amount += subpots[j].lastBet - subpots[j].commitment[i];
                subpots[j].commitment[i] = subpots[j].lastBet;
                subpots[j].inHand[i] = true;
            }
        }
        /// <summary>
        /// Compares the player's cash with the total still owed across all subpots. If the cash is
        /// more, the player raises by up to maxAllIn. If it is exactly equal, the player calls and
        /// the newest subpot is capped. If it is less, the subpot where the money runs out is
        /// split. Only the first case returns true.
        /// </summary>
        public bool AllIn(Player player, Int64 maxAllIn)
        {
            bool isActionAllowed = false;
            int i = PlayerIndex(player);

            mustBringIn = false;
            Int64 allInCommitment = 0;
            Int64 allInBet = 0;
            for (int j = 0; j < subpots.Count; j++)
            {
                allInCommitment += subpots[j].commitment[i];
                allInBet += subpots[j].lastBet;
            }
            if (player.Cash > allInBet - allInCommitment)
            {
                // has enough to cover the call and possibly raise
                if (player.Cash <= maxAllIn)
                {
                    Raise(player, player.Cash);
                }
                else
                {
                    // Raise's amount includes the call, so maxAllIn caps the total this action
                    // puts in.
                    Raise(player, maxAllIn);
                }
                isActionAllowed = true;
                // Marking the newest subpot allIn makes the next Raise open a new subpot above
                // this level.
                subpots[subpots.Count - 1].allIn = true;
            }
            else if (player.Cash < allInBet - allInCommitment)
            {
                // does not have enough to cover the call and must split subpot
                int j = 0;
                // Skips subpots the player has already matched; because more is owed than the
                // player holds, an unmatched subpot exists.
                for (; subpots[j].commitment[i] == subpots[j].lastBet; j++) ;
                // Pays subpots in full while the cash covers them; the loop stops before the end
                // of the list because the total owed is more than the cash.
                for (; player.Cash >= subpots[j].lastBet - subpots[j].commitment[i]; j++)
                {
                    player.Cash -= subpots[j].lastBet - subpots[j].commitment[i];
                    subpots[j].amount += subpots[j].lastBet - subpots[j].commitment[i];
                    subpots[j].commitment[i] = subpots[j].lastBet;
                    subpots[j].inHand[i] = true;
                }
                // With cash 0 nothing is split, and the player stays out of the subpots left
                // unpaid.
                if (player.Cash > 0)
                {
                    // If j is the last subpot, a new one is appended. Otherwise one is inserted
                    // after j, and each later subpot's ID is set to twice its predecessor's,
                    // keeping one bit per position.
                    if (subpots.Count == j + 1)
                    {
                        NewPot();
                    }
                    else
                    {
                        Subpot newPot = new Subpot();
                        newPot.ID = (byte)(subpots[j].ID * 2);
                        newPot.amount = 0;
                        newPot.lastBet = 0;
                        newPot.inHand = new bool[players.Length];
                        newPot.commitment = new Int64[players.Length];
                        newPot.allIn = true;
                        subpots.Insert(j + 1, newPot);
                        for (int k = j + 1; k < subpots.Count; k++)
                            subpots[k].ID = (byte)(subpots[k - 1].ID * 2);
                    }
                    // Example: subpot j at lastBet 100, two players committed 100, this player
                    // committed 0 with 40 cash. allInAmount is 40, subpot j's lastBet becomes 40
                    // and the next subpot's becomes 60. The loop below moves 60 from each other
                    // player upward, leaving 120 in each part, plus any antes if j is 0.
                    Int64 allInAmount = player.Cash + subpots[j].commitment[i];
                    // The upper part takes over j's old allIn state, and subpot j is now capped at
                    // this player's total.
                    subpots[j + 1].allIn = subpots[j].allIn;
                    subpots[j + 1].lastBet = subpots[j].lastBet - allInAmount;
                    subpots[j].lastBet = allInAmount;
                    subpots[j].allIn = true;
                    subpots[j].amount += player.Cash;
                    subpots[j].commitment[i] = allInAmount;
                    subpots[j].inHand[i] = true;
                    player.Cash = 0;
                    // Anyone who put more than allInAmount into subpot j has the excess moved to
                    // the upper part, along with their eligibility flag.
                    for (int k = 0; k < players.Length; k++)
                    {
                        if (subpots[j].commitment[k] > allInAmount)
                        {
                            Int64 excess = subpots[j].commitment[k] - allInAmount;
                            subpots[j].amount -= excess;
                            subpots[j + 1].amount += excess;
                            subpots[j].commitment[k] = allInAmount;
                            subpots[j + 1].commitment[k] = excess;
                            subpots[j + 1].inHand[k] = subpots[j].inHand[k];
                        }
                    }
                }
            }
            else
            {
                // Exactly covering the call leaves no cash; the newest subpot is capped and false
                // is returned.
                Call(player);
                subpots[subpots.Count - 1].allIn = true;
            }
            return isActionAllowed;
        }
        /// <summary>
        /// Clears eligibility in every subpot but leaves commitments and amounts, so folded chips
        /// stay in the pot.
        /// </summary>
        public void Fold(Player player)
        {
            int i = PlayerIndex(player);

            for (int j = 0; j < subpots.Count; j++)
                subpots[j].inHand[i] = false;
        }
        /// <summary>
        /// Matches with ==; a player not in the array gets index 0, so their action lands on seat
        /// 0's entries.
        /// </summary>
        private int PlayerIndex(Player player)
        {
            for (int i = 0; i < players.Length; i++)
            {
                if (player == players[i])
                    return i;
            }
            return 0;
        }
        /// <summary>
        /// Pays every subpot's amount to one player and ORs each subpot ID into winningHands. A
        /// null player only sets awarded. Once awarded is set, by this method or SplitPot, later
        /// calls do nothing.
        /// </summary>
        public void AwardPot(Player player)
        {
            if (!awarded)
            {
                if (player != null)
                {
                    for (int i = 0; i < subpots.Count; i++)
                    {
                        player.Cash += subpots[i].amount;
                        player.winningHands |= subpots[i].ID;
                    }
                }
                awarded = true;
            }
        }
        /// <summary>
        /// First ranks every remaining hand. Then, subpot by subpot, it sorts only the hands
        /// eligible for that subpot, marks winners by ORing the subpot ID into winningHands or
        /// winningSubhands, and pays through SplitSubpot. Array.Sort orders ascending by BaseHand's
        /// comparison, so the last entry is the best high hand and the first the lowest. Winners
        /// are found by matching a hand's ID with a Player.ID, so the two must agree.
        /// </summary>
        public void SplitPot(ShowdownType winType, GameType gameType)
        {
            // rank the players hands
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null && players[i].inHand)
                {
                    // Clearing these before ranking keeps marks from an earlier split out of
                    // SplitSubpot's counts.
                    players[i].winningHands = 0;
                    players[i].winningSubhands = 0;
                    players[i].wonHand = false;
                    players[i].wonSubhand = false;
                    players[i].RankHand();
                    switch (winType)
                    {
                        case ShowdownType.PAI_GOW:
                            players[i].hasSubhand = true;
                            break;
                        case ShowdownType.HI_LO:
                            // For hi-lo the low hand is a second copy of the same cards, ranked on
                            // its own.
                            for (int j = 0; j < players[i].hand.Size; j++)
                                players[i].subHand.AddCard(players[i].hand[j]);
                            players[i].hasSubhand = true;
                            players[i].subHand.RankHand();
                            break;
                    }
                }
            }

            // go through subpots awarding hands
            for (int i = 0; i < subpots.Count; i++)
            {
                // 255 means no winner chosen; a subpot with no eligible hands is skipped and pays
                // nothing.
                byte winner = 255;
                byte subWinner = 255;
                bool subpotSplit = false;

                // get all players with this pot
                List<BaseHand> hands = new List<BaseHand>(players.Length);
                for (int j = 0; j < players.Length; j++)
                {
                    if (players[j] != null && players[j].inHand && subpots[i].inHand[j])
                    {
                        hands.Add(players[j].hand);
                    }
                }
                BaseHand[] playerHands = hands.ToArray();

                // compare hands
                Array.Sort(playerHands);
                if (playerHands.Length > 0)
                {
                    // deal with different type of pots
                    switch (winType)
                    {
                        case ShowdownType.HIGH:
                            winner = playerHands[playerHands.Length - 1].ID;
                            break;
                        case ShowdownType.LOWBALL:
                            winner = playerHands[0].ID;
                            break;
                        case ShowdownType.CHICAGO:
                            winner = playerHands[playerHands.Length - 1].ID;
                            // Also finds the eligible player with the largest BestChicago value;
                            // ties go to the earlier seat because the comparison is strict, and
                            // only a non-zero best gives a subhand winner.
                            int bestChicago = -1;
                            for (int j = 0; j < players.Length; j++)
                            {
                                if (players[j] != null && players[j].inHand && subpots[i].inHand[j])
                                {
                                    if (bestChicago == -1 || (int)players[j].BestChicago() > (int)players[bestChicago].BestChicago())
                                        bestChicago = j;

                                    if ((int)players[j].BestChicago() > 0)
                                        players[j].hasSubhand = true;
                                }
                            }
                            if ((int)players[bestChicago].BestChicago() != 0)
                            {
                                subWinner = players[bestChicago].ID;
                                subpotSplit = true;
                            }
                            break;
                        case ShowdownType.BADUGI:
                            winner = playerHands[playerHands.Length - 1].ID;
                            break;
                        case ShowdownType.PAI_GOW:
                        {
                            // The subhand winner is the highest-sorting second hand among eligible
                            // players.
                            winner = playerHands[playerHands.Length - 1].ID;

                            // get all players subhand with this pot
                            List<BaseHand> subHands = new List<BaseHand>(players.Length);
                            for (int j = 0; j < players.Length; j++)
                            {
                                if (players[j] != null && players[j].inHand && subpots[i].inHand[j])
                                {
                                    subHands.Add(players[j].subHand);
                                }
                            }
                            BaseHand[] playerSubHands = subHands.ToArray();

                            // compare hands
                            Array.Sort(playerSubHands);
                            subpotSplit = true;
                            subWinner = playerSubHands[playerSubHands.Length - 1].ID;
                            break;
                        }
                        case ShowdownType.OMAHA:
                            winner = playerHands[playerHands.Length - 1].ID;
                            break;
                        case ShowdownType.ACE_FIVE_LO:
                            winner = playerHands[0].ID;
                            break;
                        case ShowdownType.HI_LO:
                            // In both branches the low winner is the lowest-sorting subhand;
                            // whether it qualifies is checked per game type below.
                            if (gameType == GameType.OMAHA_HI_LO)
                            {
                                winner = playerHands[playerHands.Length - 1].ID;

                                // get all players subhand with this pot
                                List<BaseHand> subHands = new List<BaseHand>(players.Length);
                                for (int j = 0; j < players.Length; j++)
                                {
                                    if (players[j] != null && players[j].inHand && subpots[i].inHand[j])
                                    {
                                        subHands.Add(players[j].subHand);
                                    }
                                }
                                BaseHand[] playerSubHands = subHands.ToArray();

                                // compare hands
                                Array.Sort(playerSubHands);
                                subWinner = playerSubHands[0].ID;
                            }
                            else
                            {
                                winner = playerHands[playerHands.Length - 1].ID;

                                // get all players subhand with this pot
                                List<BaseHand> subHands = new List<BaseHand>(players.Length);
                                for (int j = 0; j < players.Length; j++)
                                {
                                    if (players[j] != null && players[j].inHand && subpots[i].inHand[j])
                                    {
                                        subHands.Add(players[j].subHand);
                                    }
                                }
                                BaseHand[] playerSubHands = subHands.ToArray();

                                // compare hands
                                Array.Sort(playerSubHands);
                                subWinner = playerSubHands[0].ID;
                            }
                            subpotSplit = true;
                            break;
                    }
                    // make sure there is a high winner
                    int index = 0;
                    // If no player has the winner's ID, index stays 0 and seat 0's hand becomes
                    // the one ties are compared against.
                    for (int j = 0; j < players.Length; j++)
                    {
                        if (players[j] != null && players[j].ID == winner)
                        {
                            index = j;
                            break;
                        }
                    }

                    // check for split pots and award
                    for (int j = 0; j < players.Length; j++)
                    {
                        if (players[j] != null && players[j].inHand && subpots[i].inHand[j])
                        {
                            // Any hand for which == against the winner's hand holds is also
                            // marked, which is how tied hands share.
                            if (winner == players[j].ID || players[j].hand == players[index].hand)
                            {
                                players[j].wonHand = true;
                                players[j].winningHands |= subpots[i].ID;
                            }
                            if (subpotSplit)
                            {
                                // index2 plays the same role for the subhand winner.
                                int index2 = 0;
                                for (int k = 0; k < players.Length; k++)
                                {
                                    if (players[k] != null && players[k].ID == subWinner)
                                    {
                                        index2 = k;
                                        break;
                                    }
                                }
                                switch (gameType)
                                {
                                    // Chicago has no tie sharing: only the exact subWinner gets
                                    // the subhand bit.
                                    case GameType.CHICAGO:
                                        if (subWinner == players[j].ID)
                                        {
                                            players[j].wonSubhand = true;
                                            players[j].winningSubhands |= subpots[i].ID;
                                        }
                                        break;
                                    case GameType.FIVE_HI_LO:
                                        // A low hand counts only if it ranks HIGHCARD and passes
                                        // the eight-style qualifier. If nobody qualifies,
                                        // loWinners is 0 and SplitSubpot gives the whole subpot to
                                        // the high side.
                                        if (players[j].subHand.Ranking == HandRank.HIGHCARD && CheckHand.QualifiesLo(players[j].subHand.bestHand.ToArray(), Constants.FIVE_LO_QUALIFIER) &&
                                            (subWinner == players[j].ID || players[j].subHand == players[index2].subHand))
                                        {
                                            players[j].wonSubhand = true;
                                            players[j].winningSubhands |= subpots[i].ID;
                                        }
                                        break;
                                    case GameType.MINI_PAI_GOW_POKER:
                                    case GameType.PAI_GOW_POKER:
                                        if (subWinner == players[j].ID || players[j].subHand == players[index2].subHand)
                                        {
                                            players[j].wonSubhand = true;
                                            players[j].winningSubhands |= subpots[i].ID;
                                        }
                                        break;
                                    // Same rule as the five-card case, with the seven-card
                                    // qualifier.
                                    case GameType.SEVEN_HI_LO:
                                    case GameType.OMAHA_HI_LO:
                                        if (players[j].subHand.Ranking == HandRank.HIGHCARD && CheckHand.QualifiesLo(players[j].subHand.bestHand.ToArray(), Constants.SEVEN_LO_QUALIFIER) &&
                                            (subWinner == players[j].ID || players[j].subHand == players[index2].subHand))
                                        {
                                            players[j].wonSubhand = true;
                                            players[j].winningSubhands |= subpots[i].ID;
                                        }
                                        break;
                                    default:
                                        if (subWinner == players[j].ID || players[j].subHand == players[index2].subHand)
                                        {
                                            players[j].wonSubhand = true;
                                            players[j].winningSubhands |= subpots[i].ID;
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    // Each subpot is paid right after its winners are marked, independently of the
                    // others.
                    SplitSubpot(subpots[i]);
                }
            }
            awarded = true;
        }
        /// <summary>
        /// Pays a subpot from the bits set by SplitPot. When there are low winners, a single player
        /// holding both bits takes it all; otherwise half goes to the high side and half to the low
        /// side. Shares round down to whole multiples of betUnit, and the remainder goes to
        /// leftOver. Example: 250 chips, betUnit 10, two high winners and one low: half is 125, or
        /// 12 units, so the high winners get 60 each and the low winner 120, and leftOver gains 10.
        /// </summary>
        private void SplitSubpot(Subpot subpot)
        {
            int hiWinners = 0;
            int loWinners = 0;

            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null && ((players[i].winningHands & subpot.ID) == subpot.ID))
                    hiWinners++;
            }
            for (int i = 0; i < players.Length; i++)
            {
                if (players[i] != null && ((players[i].winningSubhands & subpot.ID) == subpot.ID))
                    loWinners++;
            }

            // if subpot was low split
            if (loWinners > 0)
            {
                bool singleWinner = false;

                // check for one winner
                if (hiWinners == 1 && loWinners == 1)
                {
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null && (players[i].winningHands & subpot.ID) == subpot.ID &&
                            (players[i].winningSubhands & subpot.ID) == subpot.ID)
                        {
                            // award all to winner and return
                            players[i].Cash += subpot.amount;
                            singleWinner = true;
                            break;
                        }
                    }
                }
                if (!singleWinner)
                {
                    Int64 winAmount = subpot.amount / 2;
                    Int64 hiAward = 0;
                    Int64 loAward = 0;

                    // Dividing by betUnit before dividing among winners floors every share to
                    // whole units.
                    winAmount /= betUnit;
                    hiAward = winAmount / hiWinners;
                    loAward = winAmount / loWinners;

                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null && (players[i].winningHands & subpot.ID) == subpot.ID)
                            players[i].Cash += (hiAward * betUnit);
                    }
                    for (int i = 0; i < players.Length; i++)
                    {
                        if (players[i] != null && (players[i].winningSubhands & subpot.ID) == subpot.ID)
                            players[i].Cash += (loAward * betUnit);
                    }
                    // Adds back everything not paid, including the odd chip lost when halving.
                    leftOver += subpot.amount;
                    leftOver -= (hiAward * hiWinners * betUnit);
                    leftOver -= (loAward * loWinners * betUnit);
                }
            }
            // split high
            else
            {
                // Example: 250 chips, three winners, betUnit 10: 250/3 is 83, which is 8 units, so
                // each gets 80 and leftOver gains 10.
                Int64 hiAward = subpot.amount / hiWinners;

                hiAward /= betUnit;
                for (int i = 0; i < players.Length; i++)
                {
                    if (players[i] != null && (players[i].winningHands & subpot.ID) == subpot.ID)
                        players[i].Cash += (hiAward * betUnit);
                }
                leftOver += subpot.amount;
                leftOver -= (hiAward * hiWinners * betUnit);
            }
        }
        /// <summary>
        /// Walks from the last subpot down to index 1, so the main pot is never removed and a
        /// removal shifts no index still to visit. A subpot where exactly one seat has a positive
        /// commitment refunds that commitment to the player's cash and is dropped. A second pass
        /// drops side subpots with a zero amount. Remaining IDs are not renumbered.
        /// </summary>
        public void CondensePots()
        {
            for (int i = this.subpots.Count - 1; i > 0; i--)
            {
                Int64 val = 0;
                int playerCount = 0;
                bool appropriate = true;

                // appropriate turns false when two positive commitments differ; playerCount counts
                // positive commitments equal to the first one found.
                for (int j = 0; j < this.subpots[i].commitment.Length; j++)
                {
                    if (this.subpots[i].commitment[j] > 0)
                    {
                        if (val == 0)
                        {
                            val = this.subpots[i].commitment[j];
                            playerCount++;
                        }
                        else if (val != this.subpots[i].commitment[j])
                        {
                            appropriate = false;
                            break;
                        }
                        else if (val > 0)
                            playerCount++;
                    }
                }
                // Example: commitments [0, 60, 0] give playerCount 1, so seat 1 gets 60 back; [0,
                // 60, 60] give 2 and the subpot stays.
                if (appropriate && playerCount == 1)
                {
                    for (int j = 0; j < this.subpots[i].commitment.Length; j++)
                    {
                        if (this.subpots[i].commitment[j] > 0)
                        {
                            this.players[j].Cash += this.subpots[i].commitment[j];
                            break;
                        }
                    }
                    this.subpots.Remove(this.subpots[i]);
                }
            }
            for (int i = this.subpots.Count - 1; i > 0; i--)
            {
                if (this.subpots[i].amount == 0)
                    this.subpots.Remove(this.subpots[i]);
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Appends a subpot with zeroed totals and per-seat arrays sized to the players array;
        /// inHand starts all false, so a seat is eligible only once a betting method sets its flag.
        /// </summary>
        private void NewPot()
        {
            // create a new Subpot
            Subpot newPot = new Subpot();

            newPot.amount = 0;
            newPot.lastBet = 0;
            newPot.inHand = new bool[players.Length];
            newPot.commitment = new Int64[players.Length];
            newPot.allIn = false;

            // IDs are single bits, one per subpot position. Seven players make at most seven
            // subpots; from the eighth on the ID would be 0.
            switch (subpots.Count)
            {
                case 0:
                    newPot.ID = 1;
                    break;
                case 1:
                    newPot.ID = 2;
                    break;
                case 2:
                    newPot.ID = 4;
                    break;
                case 3:
                    newPot.ID = 8;
                    break;
                case 4:
                    newPot.ID = 16;
                    break;
                case 5:
                    newPot.ID = 32;
                    break;
                case 6:
                    newPot.ID = 64;
                    break;
                default:
                    newPot.ID = 0;
                    break;
            }
            subpots.Add(newPot);
        }

        #endregion
    }
}
