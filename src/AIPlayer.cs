/*
 * Drives a computer-controlled seat at the table. When the game asks it to pick a variant, bet or
 * discard, it decides from card strengths and answers through the GameState Local…Callback methods
 * instead of returning a value. For betting, it ranks its own best hand and scores wild cards as
 * jokers. It scores every other in-hand opponent from their visible cards only. It then turns the
 * gap between those scores, the amount owed and the raise count into a fold, call, raise or
 * all-in. PlayerTurnToBet and BestDiscard read hand.bestHand, so each turn method that uses them
 * calls RankHand first, and HandStrength calls BestDiscard to split Pai Gow hands.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PokerNight
{
    /// <summary>
    /// An AI controlled player for Poker Night
    /// </summary>
    public class AIPlayer : Player
    {
        /// <summary>
        /// All arguments go straight to the base Player constructor; the only AI-specific setup is
        /// clearing the inherited isWaiting flag.
        /// </summary>
        public AIPlayer(byte newID, String newGamertag, BasicModel newGamertagModel, BasicModel newBankroll, BasicModel[] newModels, Texture2D[] newTextures, GameState newState)
            : base(newID, newGamertag, newGamertagModel, newBankroll, newModels, newTextures, newState)
        {
            isWaiting = false;
        }

        /**
        * AI turn to select a game
        */
        public override void PlayerTurnToSelect()
        {
            // With rotation on, every HAND_ROTATION-th hand (never hand 0) moves to another entry
            // of the current choice list; otherwise the AI keeps the current game type. Wild type
            // and sevenOut are always passed through unchanged.
            if (gameState.gameRotation && gameState.handCount > 0 && gameState.handCount % Constants.HAND_ROTATION == 0)
            {
                // Because handCount is a multiple of HAND_ROTATION here, adding 1 does not change
                // the quotient when HAND_ROTATION is above 1; e.g. if HAND_ROTATION were 5, hand
                // 10 gives 11 / 5 = 2. The modulo below wraps the index, so with three choices
                // hand 15 gives 3 % 3 = 0 and the list starts over.
                int rotator = (gameState.handCount + 1) / Constants.HAND_ROTATION;
                gameState.LocalSelectCallback(Constants.GAME_CHOICES[(int)gameState.currentGameChoices][rotator % Constants.GAME_CHOICES[(int)gameState.currentGameChoices].Length], gameState.wildType, gameState.sevenOut);
            }
            else
            {
                gameState.LocalSelectCallback(gameState.gameType, gameState.wildType, gameState.sevenOut);
            }
        }

        /**
        * AI turn to bet, keep in mind this is the same for fold the pot too
        */
        public override void PlayerTurnToBet()
        {
            // A player already all in has nothing left to decide, so the turn goes straight to the
            // all-in callback and no hand is ranked.
            if (allIn)
            {
                gameState.LocalAllInCallback(this);
            }
            else
            {
                // RankHand refreshes hand.bestHand, which the copy below reads.
                RankHand();
                // Make a copy of the hand
                Card[] realHand = new Card[hand.bestHand.Count];
                for (int i = 0; i < realHand.Length; i++)
                {
                    // Fresh Card objects are built, so turning wilds into jokers here, and the
                    // ace-low rewrites HandStrength makes for some games, change only this copy
                    // and not the cards in hand.bestHand.
                    realHand[i] = new Card(hand.bestHand[i].cardSuit, hand.bestHand[i].cardRank);
                    realHand[i].visibility = hand.bestHand[i].visibility;
                }
                // Treat wilds as jokers
                for (int i = 0; i < realHand.Length; i++)
                {
                    // Any copied card found in wilds is scored as a joker, the same treatment
                    // opponents' visible wilds get below.
                    if (wilds.Contains(realHand[i]))
                    {
                        realHand[i].cardRank = Rank.RANK_JOKER;
                        realHand[i].cardSuit = Suit.SUIT_JOKER;
                    }
                }
                // Find hand strength
                byte strength = HandStrength(gameState.gameType, true, realHand);

                // For omaha hi-lo, we need to consider two separate hands
                if (gameState.gameType == GameType.OMAHA_HI_LO)
                {
                    // The lo hand is built from every held card, not only bestHand, and
                    // OmahaLoHand picks its own best lo. That lo counts only if it qualifies at
                    // SEVEN_LO_QUALIFIER, and then the larger of hi and lo stands as the AI's
                    // strength.
                    OmahaLoHand loHand = new OmahaLoHand(0);
                    for (int i = 0; i < cards.Count; i++)
                    {
                        loHand.AddCard(new Card(cards[i].cardSuit, cards[i].cardRank));
                    }
                    loHand.RankHand();
                    if (CheckHand.QualifiesLo(loHand.bestHand.ToArray(), Constants.SEVEN_LO_QUALIFIER))
                    {
                        // The lo is scored with Evaluator's lo flag (third argument) set, and it
                        // replaces strength only when higher.
                        byte lostrength = Evaluator.HandStrength(gameState.gameType, false, true, loHand.bestHand.ToArray());
                        if (lostrength > strength)
                            strength = lostrength;
                    }
                }

                // Find the strongest opponent (keeping in mind community cards)
                byte strongOpp = 0;
                // playerCount counts opponents still in the hand; each one later adds 1 to diff.
                int playerCount = 0;
                for (int i = 0; i < gameState.players.Length; i++)
                {
                    // Only filled seats other than this AI that are still in the hand are scored.
                    // Cards dealt face down are skipped, so an opponent is judged only by what the
                    // table can see.
                    if (gameState.players[i] != null && gameState.players[i] != this && gameState.players[i].inHand)
                    {
                        playerCount++;
                        List<Card> faceUp = new List<Card>();
                        for (int j = 0; j < gameState.players[i].HandSize; j++)
                        {
                            if (gameState.players[i].cards[j].visibility != Visibility.DOWN)
                            {
                                if (gameState.players[i].wilds.Contains(gameState.players[i].cards[j]))
                                {
                                    // A visible wild becomes a joker, mirroring how the AI scores
                                    // its own wilds.
                                    faceUp.Add(new Card(Suit.SUIT_JOKER, Rank.RANK_JOKER));
                                }
                                else
                                {
                                    faceUp.Add(new Card(gameState.players[i].cards[j].cardSuit, gameState.players[i].cards[j].cardRank));
                                }
                            }
                        }
                        // An opponent showing no cards gets UNKNOWN_HAND_STRENGTH from
                        // HandStrength, so hidden hands still count as a threat; strongOpp keeps
                        // the highest score, starting from 0.
                        byte oppStrength = HandStrength(gameState.gameType, false, faceUp.ToArray());
                        if (oppStrength > strongOpp)
                            strongOpp = oppStrength;
                    }
                }

                // Check best chicago
                if (gameState.gameType == GameType.CHICAGO)
                {
                    // Starting just above the rank BestChicago returns, each higher rank up to the
                    // ace is checked for a visible spade of that rank in any in-hand player's
                    // cards, this AI's own included. One rank not yet showing is enough to set
                    // canGetFinalCard.
                    Rank idealCard = BestChicago();
                    bool canGetFinalCard = false;
                    for (int i = (int)idealCard + 1; i <= (int)Rank.RANK_ACE; i++)
                    {
                        bool collision = false;
                        for (int j = 0; j < gameState.players.Length; j++)
                        {
                            // Once a match is found, !collision skips the remaining seats; the
                            // break only leaves the inner card loop.
                            if (gameState.players[j] != null && gameState.players[j].inHand && !collision)
                            {
                                for (int k = 0; k < gameState.players[j].HandSize; k++)
                                {
                                    // Only cards not dealt face down count, because a face-down
                                    // spade of that rank could still be anywhere.
                                    if (gameState.players[j].cards[k].visibility != Visibility.DOWN
                                        && gameState.players[j].cards[k].cardRank == (Rank)i
                                        && gameState.players[j].cards[k].cardSuit == Suit.SUIT_SPADE)
                                    {
                                        collision = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if (!collision)
                        {
                            // Not impossible to get the ideal card
                            canGetFinalCard = true;
                            break;
                        }
                    }
                    // If every higher spade is already face up, or the returned rank is the ace so
                    // the loop never runs, strength is forced to 100, overriding whatever
                    // HandStrength gave.
                    if (!canGetFinalCard)
                    {
                        // Ideal card is already out, better make the best of it
                        strength = 100;
                    }
                }

                // Actual handiff
                int diff = strength - strongOpp + playerCount;

                // Factor in the current bet amount
                long betDiff = gameState.pot.currentBet - betAmount;

                // diff is own strength minus the strongest visible opponent plus one per live
                // opponent; e.g. strength 60, strongOpp 45 and two opponents give 17. betDiff is
                // what this player still owes to match the current bet.
                int raiseReducer = 0;
                // BetAmount is integral (AIRaise stores a quotient by it in a long), so the
                // division truncates before the * 5: owing 30 against a bet of 20 gives 1 * 5 = 5,
                // and owing 15 gives 0.
                int raiseFactor = (int)(betDiff / gameState.BetAmount * 5); // Proportionatly raise factor to the current bet
                // In no-limit and pot-limit, raises already made cost raiseCount³ / 3 in integer
                // arithmetic: 1 raise gives 0, 2 give 8 / 3 = 2, 3 give 9, and 4 give 64 / 3 = 21.
                // Limit and spread-limit leave diff untouched.
                if (gameState.currentLimit == NSLimitType.NO_LIMIT || gameState.currentLimit == NSLimitType.POT_LIMIT)
                {
                    // Factor in the number of raises we would spend by raising, however increment the raise count
                    // by raising the bet back to the size of the bet amount
                    raiseReducer = gameState.pot.raiseCount * (int)Math.Pow(gameState.pot.raiseCount, 2) / 3;
                }
                diff -= raiseReducer;

                // Cap raise factor
                if (raiseFactor > 30)
                {
                    // The cap means owing six or more bets counts the same, so a huge bet cannot
                    // push diff - raiseFactor arbitrarily low.
                    raiseFactor = 30;
                }

                // Now determine action to take
                if (diff - raiseFactor < Constants.DIFF_CALL)
                {
                    // Better have a good hand
                    if (betDiff > 0)
                    {
                        // Below DIFF_CALL the AI folds only when there is money to call; facing no
                        // bet it checks through AICall. AIFold still calls instead when a bring-in
                        // is owed.
                        AIFold(gameState);
                    }
                    else
                    {
                        AICall(gameState);
                    }
                }
                else if (diff - raiseFactor >= Constants.DIFF_RAISE)
                {
                    // Better raise
                    if (Cash > betDiff)
                    {
                        // At or above DIFF_RAISE it raises when it has more cash than the call,
                        // calls when the call takes exactly its cash, and otherwise goes all in.
                        // AIRaise and AIAllIn can still turn into a call when the raise cap is
                        // reached.
                        AIRaise(gameState);
                    }
                    else if (Cash == betDiff)
                    {
                        AICall(gameState);
                    }
                    else
                    {
                        AIAllIn(gameState);
                    }
                }
                else
                {
                    // Good chance to better ourselves
                    if (Cash > betDiff)
                    {
                        // Between the two thresholds it calls only if it can cover the call with
                        // cash to spare; when Cash is at most betDiff, even exactly equal, it goes
                        // through AIAllIn instead.
                        AICall(gameState);
                    }
                    else
                    {
                        AIAllIn(gameState);
                    }
                }
            }
        }

        /// <summary>
        /// Chooses a raise size for the table's limit type and submits it through
        /// LocalRaiseCallback. Before any sizing, the two guards turn a capped limit round into a
        /// call. They also bring a pending bring-in, or a limit bet still below the round's bet, up
        /// by BetAmount - currentBet.
        /// </summary>
        private void AIRaise(GameState gameState)
        {
            if ((gameState.currentLimit == NSLimitType.LIMIT
                || gameState.currentLimit == NSLimitType.SPREAD_LIMIT)
                && gameState.pot.raiseCount >= Constants.RAISE_LIMIT)
            {
                // Better call because raise limit had been reached for the round
                gameState.LocalCallCallback(this);
            }
            else if (gameState.pot.mustBringIn || (gameState.pot.currentBet < gameState.BetAmount
                && gameState.currentLimit == NSLimitType.LIMIT))
            {
                // Raise to current round's bet
                gameState.LocalRaiseCallback(this, gameState.BetAmount - gameState.pot.currentBet);
            }
            else
            {
                // A new Random seeded from the current clock ticks, cast to int, supplies both
                // draws below: the rare all-in chance and the size multiplier.
                Random rand = new Random((int)System.DateTime.Now.Ticks);
                double chance = rand.NextDouble();
                // Draws above 0.015 size a normal raise, about 98.5% of the time; the rest go
                // through AIAllIn.
                if (chance > 0.015)
                {
                    // Raise amount is random between current bet and all in, of course, this is in units of a bet,
                    // however it will chose anything from 1 bet up to the max multiplier given current betting type

                    // It will do its best to kill off all in raises,
                    // as raising to all in should be a rare occurance and otherwise likely a call since AI does not bluff
                    switch (gameState.currentLimit)
                    {
                        // Fixed-limit raises are always exactly one BetAmount.
                        case NSLimitType.LIMIT:
                            // Just raise to the next bet
                            gameState.LocalRaiseCallback(this, gameState.BetAmount);
                            break;
                        case NSLimitType.NO_LIMIT:
                            {
                                // NO LIMIT
                                long multiplier = gameState.MaxAllIn() / gameState.BetAmount;
                                // The raise is multiplier - floor(sqrt(u × multiplier²)) bets,
                                // with u in [0, 1). For a multiplier of at least 1, this lies
                                // between 1 and multiplier and favours small values: the outcome
                                // multiplier - j has chance (2j + 1) / multiplier². With
                                // multiplier 10, a one-bet raise comes up 19% of the time and a
                                // ten-bet raise 1%.
                                long randomMultiplier = multiplier - (long)Math.Sqrt(rand.NextDouble() *
                                    (multiplier * multiplier));
                                // The draw becomes AIAllIn when multiplier is 0, when it reaches
                                // past half the cap (6 or more of 10), or when the raise would be
                                // at least Cash / 2 + 1. For example, with Cash 1000 any raise of
                                // 501 or more goes all in.
                                if (randomMultiplier == 0
                                    || randomMultiplier >= multiplier / 2 + 1
                                    || gameState.BetAmount * randomMultiplier >= Cash / 2 + 1)
                                {
                                    // If the bet will equal or exceed all in, just go all in instead
                                    AIAllIn(gameState);
                                }
                                else
                                {
                                    // Otherwise the raise is a whole number of bets, e.g. 3 ×
                                    // BetAmount.
                                    gameState.LocalRaiseCallback(this, gameState.BetAmount * randomMultiplier);
                                }
                                break;
                            }
                        case NSLimitType.POT_LIMIT:
                            {
                                // POT LIMIT
                                long multiplier = (gameState.pot.Amount() + (gameState.pot.currentBet - betAmount)) / gameState.BetAmount;
                                // The cap is the pot plus the amount still owed, counted in whole
                                // bets; e.g. pot 200, owing 20 and BetAmount 20 give multiplier
                                // 11. The same skewed draw follows.
                                long randomMultiplier = multiplier - (long)Math.Sqrt(rand.NextDouble() *
                                    (multiplier * multiplier));
                                // Draws of 0, or above half the cap (6 or more of 11 here), raise
                                // by the full pot-limit amount instead of going all in.
                                if (randomMultiplier == 0
                                    || randomMultiplier >= multiplier / 2 + 1)
                                {
                                    // Raise the size of the pot
                                    gameState.LocalRaiseCallback(this, gameState.pot.Amount() + (gameState.pot.currentBet - betAmount));
                                }
                                else
                                {
                                    gameState.LocalRaiseCallback(this, gameState.BetAmount * randomMultiplier);
                                }
                                break;
                            }
                        case NSLimitType.SPREAD_LIMIT:
                            {
                                // Spread limit uses the same skew over 1 to SPREAD_MULTIPLIER bets
                                // with no all-in check. The raise therefore never exceeds
                                // BetAmount × SPREAD_MULTIPLIER, the size AIAllIn uses for this
                                // limit.
                                long randomMultiplier = BetTable.SPREAD_MULTIPLIER - (long)Math.Sqrt(rand.NextDouble() *
                                    (BetTable.SPREAD_MULTIPLIER * BetTable.SPREAD_MULTIPLIER));
                                gameState.LocalRaiseCallback(this, gameState.BetAmount * randomMultiplier);
                                break;
                            }
                    }
                }
                else
                {
                    // Raise all in
                    AIAllIn(gameState);
                }
            }
        }

        /// <summary>
        /// Calls, or checks when nothing is owed, with no amount passed; GameState works out what
        /// is due.
        /// </summary>
        private void AICall(GameState gameState)
        {
            gameState.LocalCallCallback(this);
        }

        /// <summary>
        /// Every fold the betting logic decides goes through here. While a bring-in is pending, the
        /// forced bet is paid with a call instead.
        /// </summary>
        private void AIFold(GameState gameState)
        {
            if (gameState.pot.mustBringIn)
            {
                // Handles the bring in exception
                gameState.LocalCallCallback(this);
            }
            else
            {
                gameState.LocalFoldCallback(this);
            }
        }

        /// <summary>
        /// Under capped limits, going all in becomes the largest single raise allowed: one bet in
        /// limit, BetAmount × SPREAD_MULTIPLIER in spread limit, and the pot plus the amount owed
        /// in pot limit. Only no-limit sends the real all-in callback. It shares AIRaise's two
        /// guards, so a capped round or a pending bring-in overrides it.
        /// </summary>
        private void AIAllIn(GameState gameState)
        {
            if ((gameState.currentLimit == NSLimitType.LIMIT
                || gameState.currentLimit == NSLimitType.SPREAD_LIMIT)
                && gameState.pot.raiseCount >= Constants.RAISE_LIMIT)
            {
                // Better call because raise limit had been reached for the round
                gameState.LocalCallCallback(this);
            }
            else if (gameState.pot.mustBringIn || (gameState.pot.currentBet < gameState.BetAmount
                && gameState.currentLimit == NSLimitType.LIMIT))
            {
                // Raise to current round's bet
                gameState.LocalRaiseCallback(this, gameState.BetAmount - gameState.pot.currentBet);
            }
            else
            {
                switch (gameState.currentLimit)
                {
                    case NSLimitType.LIMIT:
                        // Just raise to the next bet
                        gameState.LocalRaiseCallback(this, gameState.BetAmount);
                        break;
                    case NSLimitType.SPREAD_LIMIT:
                        gameState.LocalRaiseCallback(this, gameState.BetAmount * BetTable.SPREAD_MULTIPLIER);
                        break;
                    case NSLimitType.NO_LIMIT:
                        gameState.LocalAllInCallback(this);
                        break;
                    case NSLimitType.POT_LIMIT:
                        // Pot-limit maximum is the current pot plus what this player still owes;
                        // e.g. a pot of 300 and 50 owed raise by 350.
                        gameState.LocalRaiseCallback(this, (gameState.pot.Amount() + (gameState.pot.currentBet - betAmount)));
                        break;
                }
            }
        }

        /**
        * AI turn to discard cards
        */
        public override void PlayerTurnToDiscard(int minCards, int maxCards)
        {
            // RankHand must run first, because the Wildcat and Badugi branches of BestDiscard read
            // hand.bestHand. The flags go straight to the discard callback; in the Pai Gow games
            // the same flags mark the two low-hand cards.
            RankHand();
            gameState.LocalDiscardCallback(this, BestDiscard(gameState.gameType, gameState.wildType
                != Wild.NO_WILDS, minCards, maxCards, cards.ToArray()));
        }

        /// <summary>
        /// Scores cards as one byte for the given game and returns the larger of a hi score and,
        /// for games with a lo half, a lo score. playerHand is true for the AI's own copied best
        /// hand and false for an opponent's visible cards; this changes the Chicago and Omaha
        /// rules. Some branches rewrite ranks in the array passed in, which PlayerTurnToBet always
        /// fills with fresh copies.
        /// </summary>
        private byte HandStrength(GameType gameType, bool playerHand, params Card[] cards)
        {
            // No cards, as for an opponent showing nothing, yields the fixed UNKNOWN_HAND_STRENGTH
            // instead of a score.
            if (cards == null || cards.Length == 0)
            {
                return Constants.UNKNOWN_HAND_STRENGTH;
            }

            byte strength = 0;
            byte loStrength = 0;
            // hasWilds reaches Evaluator only in the final catch-all branch; every named game
            // below passes false.
            bool hasWilds = gameState.wildType != Wild.NO_WILDS;
            if (gameType == GameType.CHICAGO)
            {
                strength = Evaluator.HandStrength(gameType, false, false, cards);
                if (playerHand)
                {
                    // The AI's own Chicago lo score is the enum value of the rank BestChicago
                    // returns, multiplied by 8.
                    loStrength = (byte)((int)BestChicago() * 8);
                }
                else
                {
                    // This is necessary for finding an opponents' threat,
                    // the strongest threat known is a pair of aces, which is far from the greatest hand
                    // but is very reasonable for any opponent to be holding
                    loStrength = Constants.UNKNOWN_HAND_STRENGTH;
                }
            }
            else if (gameType == GameType.FIVE_HI_LO)
            {
                // Five-card hi-lo scores the hi hand, then lets AceFiveLoHand pick the best lo
                // from the same cards. The lo counts only if it qualifies at FIVE_LO_QUALIFIER;
                // otherwise loStrength stays 0.
                strength = Evaluator.HandStrength(gameType, false, false, cards);
                // Separate five lo hand
                AceFiveLoHand loHand = new AceFiveLoHand(0);
                for (int k = 0; k < cards.Length; k++)
                {
                    loHand.AddCard(cards[k]);
                }
                loHand.RankHand();
                if (CheckHand.QualifiesLo(loHand.bestHand.ToArray(), Constants.FIVE_LO_QUALIFIER))
                {
                    loStrength = Evaluator.HandStrength(gameType, false, true, loHand.bestHand.ToArray());
                }
            }
            else if (gameType == GameType.SEVEN_HI_LO)
            {
                // Seven-card hi-lo does the same with SevenCardLoHand and the SEVEN_LO_QUALIFIER
                // cut-off.
                strength = Evaluator.HandStrength(gameType, false, false, cards);
                // Separate seven lo hand
                SevenCardLoHand loHand = new SevenCardLoHand(0);
                for (int k = 0; k < cards.Length; k++)
                {
                    loHand.AddCard(cards[k]);
                }
                loHand.RankHand();
                if (CheckHand.QualifiesLo(loHand.bestHand.ToArray(), Constants.SEVEN_LO_QUALIFIER))
                {
                    loStrength = Evaluator.HandStrength(gameType, false, true, loHand.bestHand.ToArray());
                }
            }
            else if (gameType == GameType.OMAHA || gameType == GameType.OMAHA_HI_LO)
            {
                // The AI's own Omaha hand is scored whole here; its lo half is added separately in
                // PlayerTurnToBet.
                if (playerHand)
                {
                    strength = Evaluator.HandStrength(gameType, false, false, cards);
                }
                else
                {
                    // For an opponent, just check the best possible combination of community card and 2 available
                    // cards
                    byte[] tempStrengthHolder = new byte[10];
                    // Three visible cards give one triple, four give four triples and five give
                    // all ten; unfilled slots stay 0 and cannot win the max. Cards past the fifth
                    // are not considered.
                    tempStrengthHolder[0] = Evaluator.HandStrength(gameType, false, false, cards[0], cards[1], cards[2]);
                    if (cards.Length >= 4)
                    {
                        tempStrengthHolder[1] = Evaluator.HandStrength(gameType, false, false, cards[0], cards[1], cards[3]);
                        tempStrengthHolder[2] = Evaluator.HandStrength(gameType, false, false, cards[0], cards[2], cards[3]);
                        tempStrengthHolder[3] = Evaluator.HandStrength(gameType, false, false, cards[1], cards[2], cards[3]);
                        if (cards.Length == 5)
                        {
                            tempStrengthHolder[4] = Evaluator.HandStrength(gameType, false, false, cards[0], cards[1], cards[4]);
                            tempStrengthHolder[5] = Evaluator.HandStrength(gameType, false, false, cards[0], cards[2], cards[4]);
                            tempStrengthHolder[6] = Evaluator.HandStrength(gameType, false, false, cards[0], cards[3], cards[4]);
                            tempStrengthHolder[7] = Evaluator.HandStrength(gameType, false, false, cards[1], cards[2], cards[4]);
                            tempStrengthHolder[8] = Evaluator.HandStrength(gameType, false, false, cards[1], cards[3], cards[4]);
                            tempStrengthHolder[9] = Evaluator.HandStrength(gameType, false, false, cards[2], cards[3], cards[4]);
                        }
                    }
                    // After strengths are assessed, find max
                    strength = tempStrengthHolder[0];
                    for (int i = 1; i < tempStrengthHolder.Length; i++)
                    {
                        if (tempStrengthHolder[i] > strength)
                        {
                            strength = tempStrengthHolder[i];
                        }
                    }
                    if (gameType == GameType.OMAHA_HI_LO)
                    {
                        // Handle lo strengths as well for opponents
                        for (int i = 0; i < cards.Length; i++)
                        {
                            // Aces turn into low aces only after the hi triples have been scored,
                            // so those triples still saw them high.
                            if (cards[i].cardRank == Rank.RANK_ACE)
                            {
                                cards[i].cardRank = Rank.RANK_LOW_ACE;
                            }
                        }
                        tempStrengthHolder = new byte[10];
                        // A triple scores lo only when all three ranks are at or under
                        // SEVEN_LO_QUALIFIER after the ace change; any higher card leaves that
                        // slot 0, and the max below picks the best qualifying triple.
                        tempStrengthHolder[0] = ((int)cards[0].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                            && (int)cards[1].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                            && (int)cards[2].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER) ? Evaluator.HandStrength(gameType, false,
                            true, cards[0], cards[1], cards[2]) : (byte)0;
                        if (cards.Length >= 4)
                        {
                            tempStrengthHolder[1] = ((int)cards[0].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                            && (int)cards[1].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                            && (int)cards[3].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER) ? Evaluator.HandStrength(gameType, false,
                            true, cards[0], cards[1], cards[3]) : (byte)0;
                            tempStrengthHolder[2] = ((int)cards[0].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                            && (int)cards[2].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                            && (int)cards[3].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER) ? Evaluator.HandStrength(gameType, false,
                            true, cards[0], cards[2], cards[3]) : (byte)0;
                            tempStrengthHolder[3] = ((int)cards[1].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                            && (int)cards[2].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                            && (int)cards[3].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER) ? Evaluator.HandStrength(gameType, false,
                            true, cards[1], cards[2], cards[3]) : (byte)0;
                            if (cards.Length == 5)
                            {
                                tempStrengthHolder[4] = ((int)cards[0].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                                && (int)cards[1].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                                && (int)cards[4].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER) ? Evaluator.HandStrength(gameType, false,
                                true, cards[0], cards[1], cards[4]) : (byte)0;
                                tempStrengthHolder[5] = ((int)cards[0].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                                && (int)cards[2].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                                && (int)cards[4].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER) ? Evaluator.HandStrength(gameType, false,
                                true, cards[0], cards[2], cards[4]) : (byte)0;
                                tempStrengthHolder[6] = ((int)cards[0].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                                && (int)cards[3].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                                && (int)cards[4].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER) ? Evaluator.HandStrength(gameType, false,
                                true, cards[0], cards[3], cards[4]) : (byte)0;
                                tempStrengthHolder[7] = ((int)cards[1].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                                && (int)cards[2].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                                && (int)cards[4].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER) ? Evaluator.HandStrength(gameType, false,
                                true, cards[1], cards[2], cards[4]) : (byte)0;
                                tempStrengthHolder[8] = ((int)cards[1].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                                && (int)cards[3].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                                && (int)cards[4].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER) ? Evaluator.HandStrength(gameType, false,
                                true, cards[1], cards[3], cards[4]) : (byte)0;
                                tempStrengthHolder[9] = ((int)cards[2].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                                && (int)cards[3].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER
                                && (int)cards[4].cardRank <= (int)Constants.SEVEN_LO_QUALIFIER) ? Evaluator.HandStrength(gameType, false,
                                true, cards[2], cards[3], cards[4]) : (byte)0;
                            }
                        }
                        // After strengths are assessed, find max
                        loStrength = tempStrengthHolder[0];
                        for (int i = 1; i < tempStrengthHolder.Length; i++)
                        {
                            if (tempStrengthHolder[i] > loStrength)
                            {
                                loStrength = tempStrengthHolder[i];
                            }
                        }
                    }
                }
            }
            else if (gameType == GameType.PAI_GOW_POKER)
            {
                // A five-card set is scored as one hand; seven cards are first split into hi and
                // lo by BestDiscard.
                if (cards.Length == 5)
                {
                    strength = Evaluator.HandStrength(gameType, false, false, cards);
                }
                else if (cards.Length == 7)
                {
                    // Get AI's prefered selection
                    bool[] highSelect = BestDiscard(gameType, false, 2, 2, cards);
                    // The Pai Gow branch of BestDiscard flags exactly two cards, so lowIndex ends
                    // with two entries and highIndex with five, matching the indices read below;
                    // the stronger of the two scores is returned.
                    List<int> highIndex = new List<int>();
                    List<int> lowIndex = new List<int>();
                    for (int e = 0; e < highSelect.Length; e++)
                    {
                        if (highSelect[e])
                        {
                            lowIndex.Add(e);
                        }
                        else
                        {
                            highIndex.Add(e);
                        }
                    }
                    strength = Evaluator.HandStrength(gameType, false, false, cards[highIndex[0]], cards[highIndex[1]], cards[highIndex[2]], cards[highIndex[3]], cards[highIndex[4]]);
                    loStrength = Evaluator.HandStrength(gameType, false, true, cards[lowIndex[0]], cards[lowIndex[1]]);
                }
            }
            else if (gameType == GameType.MINI_PAI_GOW_POKER)
            {
                // Mini Pai Gow mirrors this, with three cards scored alone or five split into
                // three high and two low.
                if (cards.Length == 3)
                {
                    strength = Evaluator.HandStrength(gameType, false, false, cards);
                }
                else if (cards.Length == 5)
                {
                    // Get AI's prefered selection
                    bool[] highSelect = BestDiscard(gameType, false, 2, 2, cards);
                    List<int> highIndex = new List<int>();
                    List<int> lowIndex = new List<int>();
                    for (int e = 0; e < highSelect.Length; e++)
                    {
                        if (highSelect[e])
                        {
                            lowIndex.Add(e);
                        }
                        else
                        {
                            highIndex.Add(e);
                        }
                    }
                    strength = Evaluator.HandStrength(gameType, false, false, cards[highIndex[0]], cards[highIndex[1]], cards[highIndex[2]]);
                    loStrength = Evaluator.HandStrength(gameType, false, true, cards[lowIndex[0]], cards[lowIndex[1]]);
                }
            }
            else if (gameType == GameType.CRAZY_PINEAPPLE)
            {
                // With six cards and the third still face down, every pair from the first three
                // cards is scored with the last three as a five-card hold'em hand, and the best is
                // kept; ties keep the earlier pair. Any other shape goes to Evaluator as Crazy
                // Pineapple.
                if (cards.Length == 6 && cards[2].visibility == Visibility.DOWN)
                {
                    byte str1 = Evaluator.HandStrength(GameType.TEXAS_HOLDEM, false, false, cards[0], cards[1], cards[3], cards[4], cards[5]);
                    byte str2 = Evaluator.HandStrength(GameType.TEXAS_HOLDEM, false, false, cards[0], cards[2], cards[3], cards[4], cards[5]);
                    byte str3 = Evaluator.HandStrength(GameType.TEXAS_HOLDEM, false, false, cards[1], cards[2], cards[3], cards[4], cards[5]);
                    // Equal top scores keep the first of them.
                    if (str1 >= str2 && str1 >= str3)
                    {
                        strength = str1;
                    }
                    else if (str2 >= str1 && str2 >= str3)
                    {
                        strength = str2;
                    }
                    else
                    {
                        strength = str3;
                    }
                }
                else
                {
                    strength = Evaluator.HandStrength(gameType, false, false, cards);
                }
            }
            else if (gameType == GameType.RAZZ)
            {
                // Treat ace low
                for (int i = 0; i < cards.Length; i++)
                {
                    if (cards[i].cardRank == Rank.RANK_ACE)
                    {
                        // The rewrite changes the passed array itself, so the caller's copy keeps
                        // low aces afterward.
                        cards[i].cardRank = Rank.RANK_LOW_ACE;
                    }
                }
                strength = Evaluator.HandStrength(gameType, false, false, cards);
            }
            else
            {
                // For all other games do the usual
                strength = Evaluator.HandStrength(gameType, hasWilds, false, cards);
            }

            // For opponents, find highest possibility
            if (loStrength > strength)
            {
                // For games with no lo half, loStrength stays 0, so the hi score is returned.
                return loStrength;
            }
            else
            {
                return strength;
            }
        }

        /// <summary>
        /// Returns one flag per card. True means discard in the draw games, Wildcat, Badugi and
        /// both Pineapples, while in the two Pai Gow games it marks the two cards sent to the low
        /// hand. Games with no branch get an all-false array of HandSize entries, keeping every
        /// card.
        /// </summary>
        private bool[] BestDiscard(GameType gameType, bool hasWilds, int minCards, int maxCards, Card[] cards)
        {
            bool[] selected = new bool[HandSize];
            if (gameType == GameType.PAI_GOW_POKER)
            {
                // Two separate card selection boxes 5+2
                int[] rotators = new int[7];
                // rotators[0..4] hold the hi-hand indices in increasing order and rotators[5..6]
                // the two left over, starting with hi {0,1,2,3,4} and lo {5,6}.
                for (int i = 0; i < rotators.Length; i++)
                {
                    rotators[i] = i;
                }

                // b6 and b7 remember the best low pair so far; if no split passes LegalPaiGowHand,
                // they stay 5 and 6. highOption and lowOption start at -1, so the first legal
                // split always wins the comparison.
                int b6 = rotators[5];
                int b7 = rotators[6];
                int highOption = -1;
                int lowOption = -1;

                byte hOptionStrength = 0;
                byte lOptionStrength = 0;

                do
                {
                    selected = new bool[7];
                    selected[rotators[5]] = true;
                    selected[rotators[6]] = true;
                    // Each of the 21 ways to choose five hi cards from seven is tried; illegal
                    // splits are skipped without scoring.
                    if (CheckHand.LegalPaiGowHand(cards, selected))
                    {
                        hOptionStrength = Evaluator.HandStrength(gameType, false, false, cards[rotators[0]],
                                    cards[rotators[1]],
                                    cards[rotators[2]],
                                    cards[rotators[3]],
                                    cards[rotators[4]]);
                        lOptionStrength = Evaluator.HandStrength(gameType, false, true, cards[rotators[5]],
                                        cards[rotators[6]]);
                        // Splits are ranked by hi score plus lo score; e.g. hi 50 + lo 10 beats hi
                        // 45 + lo 14. On a tie, the split whose low pair has the larger rank sum
                        // wins.
                        if (hOptionStrength + lOptionStrength > highOption + lowOption)
                        {
                            highOption = hOptionStrength;
                            lowOption = lOptionStrength;
                            b6 = rotators[5];
                            b7 = rotators[6];
                        }
                        else if (hOptionStrength + lOptionStrength == highOption + lowOption
                            && (int)cards[rotators[5]].cardRank
                            + (int)cards[rotators[6]].cardRank
                            > (int)cards[b6].cardRank + (int)cards[b7].cardRank)
                        {
                            highOption = hOptionStrength;
                            lowOption = lOptionStrength;
                            b6 = rotators[5];
                            b7 = rotators[6];
                        }
                    }
                    // Odometer step: the last hi index advances, and on overflow the one before it
                    // advances while the later ones reset to consecutive values. The loop ends
                    // after {2,3,4,5,6}, when rotators[0] would reach 3.
                    rotators[4]++;
                    if (rotators[4] >= 7)
                    {
                        rotators[3]++;
                        if (rotators[3] >= 6)
                        {
                            rotators[2]++;
                            if (rotators[2] >= 5)
                            {
                                rotators[1]++;
                                if (rotators[1] >= 4)
                                {
                                    rotators[0]++;
                                    if (rotators[0] >= 3)
                                    {
                                        break;
                                    }
                                    rotators[1] = rotators[0] + 1;
                                }
                                rotators[2] = rotators[1] + 1;
                            }
                            rotators[3] = rotators[2] + 1;
                        }
                        rotators[4] = rotators[3] + 1;
                    }
                    // The low pair is rebuilt from the two indices missing from the hi set. The
                    // first slot e holding at least e + 1 marks a gap at e, and the first slot
                    // holding at least e + 2 marks the second gap at e + 1; with no gap they
                    // default to 5 and 6. E.g. hi {0,2,3,4,6} gives low 1 and 5.
                    rotators[5] = 5;
                    for (int e = 0; e < 5; e++)
                    {
                        if (rotators[e] >= e + 1)
                        {
                            rotators[5] = e;
                            break;
                        }
                    }
                    rotators[6] = 6;
                    for (int e = 0; e < 5; e++)
                    {
                        if (rotators[e] >= e + 2)
                        {
                            rotators[6] = e + 1;
                            break;
                        }
                    }
                } while (true);

                // Only the two winning low-hand flags are returned; the arrays built while probing
                // are dropped.
                selected = new bool[7];
                selected[b6] = true;
                selected[b7] = true;
            }
            else if (gameType == GameType.MINI_PAI_GOW_POKER)
            {
                // Two separate card selection boxes 3+2
                int[] rotators = new int[5];
                // Same search for Mini Pai Gow: three hi cards from five, 10 splits in all, ending
                // after {2,3,4}, with the spare two held in rotators[3..4].
                for (int i = 0; i < rotators.Length; i++)
                {
                    rotators[i] = i;
                }

                int b6 = rotators[3];
                int b7 = rotators[4];
                int highOption = -1;
                int lowOption = -1;

                byte hOptionStrength = 0;
                byte lOptionStrength = 0;

                do
                {
                    selected = new bool[5];
                    selected[rotators[3]] = true;
                    selected[rotators[4]] = true;
                    if (CheckHand.LegalPaiGowHand(cards, selected))
                    {
                        hOptionStrength = Evaluator.HandStrength(gameType, false, false, cards[rotators[0]],
                                    cards[rotators[1]],
                                    cards[rotators[2]]);
                        lOptionStrength = Evaluator.HandStrength(gameType, false, true, cards[rotators[3]],
                                        cards[rotators[4]]);
                        if (hOptionStrength + lOptionStrength > highOption + lowOption)
                        {
                            highOption = hOptionStrength;
                            lowOption = lOptionStrength;
                            b6 = rotators[3];
                            b7 = rotators[4];
                        }
                        else if (hOptionStrength + lOptionStrength == highOption + lowOption
                            && (int)cards[rotators[3]].cardRank
                            + (int)cards[rotators[4]].cardRank
                            > (int)cards[b6].cardRank + (int)cards[b7].cardRank)
                        {
                            highOption = hOptionStrength;
                            lowOption = lOptionStrength;
                            b6 = rotators[3];
                            b7 = rotators[4];
                        }
                    }
                    rotators[2]++;
                    if (rotators[2] >= 5)
                    {
                        rotators[1]++;
                        if (rotators[1] >= 4)
                        {
                            rotators[0]++;
                            if (rotators[0] >= 3)
                            {
                                break;
                            }
                            rotators[1] = rotators[0] + 1;
                        }
                        rotators[2] = rotators[1] + 1;
                    }
                    // Gap search over the three hi slots; with no gaps the low pair defaults to 3
                    // and 4, and e.g. hi {0,2,4} gives low 1 and 3.
                    rotators[3] = 3;
                    for (int e = 0; e < 3; e++)
                    {
                        if (rotators[e] >= e + 1)
                        {
                            rotators[3] = e;
                            break;
                        }
                    }
                    rotators[4] = 4;
                    for (int e = 0; e < 3; e++)
                    {
                        if (rotators[e] >= e + 2)
                        {
                            rotators[4] = e + 1;
                            break;
                        }
                    }
                } while (true);

                selected = new bool[5];
                selected[b6] = true;
                selected[b7] = true;
            }
            else if (gameType == GameType.WILDCAT)
            {
                // Only the first two cards are ever flagged. When both are in the best hand, it is
                // re-scored without bestHand[0], without bestHand[1], and without both. A flag is
                // set only if one of these beats the full hand; ties favour dropping the first
                // alone, then the second alone.
                if (hand.bestHand.Contains(cards[0]) && hand.bestHand.Contains(cards[1]))
                {
                    // If you have both your wildcards in your best hand, might as well keep them both and try to make a better hand
                    selected = new bool[7];
                    byte baseStrength = Evaluator.HandStrength(gameType, false, false, hand.bestHand.ToArray());
                    byte indStrength1 = Evaluator.HandStrength(gameType, false, false, hand.bestHand[1], hand.bestHand[2], hand.bestHand[3], hand.bestHand[4]);
                    byte indStrength2 = Evaluator.HandStrength(gameType, false, false, hand.bestHand[0], hand.bestHand[2], hand.bestHand[3], hand.bestHand[4]);
                    byte indStrength3 = Evaluator.HandStrength(gameType, false, false, hand.bestHand[2], hand.bestHand[3], hand.bestHand[4]);
                    if (baseStrength < indStrength1 || baseStrength < indStrength2 || baseStrength < indStrength3)
                    {
                        if (indStrength1 >= indStrength2 && indStrength1 >= indStrength3)
                        {
                            selected[0] = true;
                        }
                        else if (indStrength2 >= indStrength3)
                        {
                            selected[1] = true;
                        }
                        else
                        {
                            selected[0] = true;
                            selected[1] = true;
                        }
                    }
                }
                else if (hand.bestHand.Contains(cards[0]))
                {
                    // With only the first card in the best hand, the second is always discarded.
                    // The first joins it when the best hand without bestHand[0] scores at least as
                    // high as the full best hand.
                    byte baseStrength = Evaluator.HandStrength(gameType, false, false, hand.bestHand.ToArray());
                    byte opStrength = Evaluator.HandStrength(gameType, false, false, hand.bestHand[1], hand.bestHand[2], hand.bestHand[3], hand.bestHand[4]);
                    selected = new bool[7];
                    selected[1] = true;
                    if (opStrength >= baseStrength)
                    {
                        selected[0] = true;
                    }
                }
                else if (hand.bestHand.Contains(cards[1]))
                {
                    // The first card is always discarded here; the second goes too when the
                    // four-card remainder scores at least as well.
                    byte baseStrength = Evaluator.HandStrength(gameType, false, false, hand.bestHand.ToArray());
                    byte opStrength = Evaluator.HandStrength(gameType, false, false, hand.bestHand[1], hand.bestHand[2], hand.bestHand[3], hand.bestHand[4]);
                    selected = new bool[7];
                    selected[0] = true;
                    if (opStrength >= baseStrength)
                    {
                        selected[1] = true;
                    }
                }
                else
                {
                    // Neither card is in the best hand, so both are discarded.
                    selected = new bool[7];
                    selected[0] = true;
                    selected[1] = true;
                }
            }
            else if (gameType == GameType.BADUGI)
            {
                // Each of the first four cards not found in hand.bestHand is flagged, so only
                // cards in the ranked best hand are kept.
                for (int i = 0; i < 4; i++)
                {
                    if (!hand.bestHand.Contains(cards[i]))
                    {
                        selected[i] = true;
                    }
                    else
                    {
                        selected[i] = false;
                    }
                }
            }
            else if (gameType == GameType.PINEAPPLE)
            {
                // Keep the pair of hole cards that scores highest and discard the third; of equal
                // top pairs the first is kept.
                byte s1 = Evaluator.HandStrength(GameType.TEXAS_HOLDEM, false, false, cards[0], cards[1]);
                byte s2 = Evaluator.HandStrength(GameType.TEXAS_HOLDEM, false, false, cards[0], cards[2]);
                byte s3 = Evaluator.HandStrength(GameType.TEXAS_HOLDEM, false, false, cards[1], cards[2]);
                // Each score's flag marks the card missing from that pair: s1 leaves out card 2,
                // s2 card 1 and s3 card 0.
                if (s1 >= s2 && s1 >= s3)
                {
                    selected = new bool[3];
                    selected[2] = true;
                }
                else if (s2 >= s1 && s2 >= s3)
                {
                    selected = new bool[3];
                    selected[1] = true;
                }
                else
                {
                    selected = new bool[3];
                    selected[0] = true;
                }
            }
            else if (gameType == GameType.CRAZY_PINEAPPLE)
            {
                // Same choice as Pineapple, but each pair is scored together with cards 3 to 5 as
                // a five-card hold'em hand. Six cards are read, and only the first three get
                // flags.
                byte s1 = Evaluator.HandStrength(GameType.TEXAS_HOLDEM, false, false, cards[0], cards[1], cards[3], cards[4], cards[5]);
                byte s2 = Evaluator.HandStrength(GameType.TEXAS_HOLDEM, false, false, cards[0], cards[2], cards[3], cards[4], cards[5]);
                byte s3 = Evaluator.HandStrength(GameType.TEXAS_HOLDEM, false, false, cards[1], cards[2], cards[3], cards[4], cards[5]);
                if (s1 >= s2 && s1 >= s3)
                {
                    selected = new bool[3];
                    selected[2] = true;
                }
                else if (s2 >= s1 && s2 >= s3)
                {
                    selected = new bool[3];
                    selected[1] = true;
                }
                else
                {
                    selected = new bool[3];
                    selected[0] = true;
                }
            }
            else if (gameType == GameType.SINGLE_DRAW_LOWBALL || gameType == GameType.TRIPLE_DRAW_LOWBALL
                || gameType == GameType.FIVE_CARD_DRAW || gameType == GameType.SPIT)
            {
                // r1..r4 plus edgeCard name the cards to keep, lowest index first. A value of -1
                // switches a slot off, so the search starts with pairs and grows to triples, fours
                // and the full five.
                int r1 = -1;
                int r2 = -1;
                int r3 = -1;
                int r4 = 0;
                int hOption = 0;

                // In Spit the community card's index is fixed as edgeCard and every kept set
                // includes it; the other games let edgeCard run over the cards after r4.
                int edgeCard = -1;
                if (gameType != GameType.SPIT)
                {
                    edgeCard = 1;
                }
                else
                {
                    for (int i = 0; i < cards.Length; i++)
                    {
                        if (cards[i].visibility == Visibility.COMMUNITY)
                        {
                            edgeCard = i;
                            break;
                        }
                    }
                }

                int b1 = r1;
                int b2 = r2;
                int b3 = r3;
                int b4 = r4;
                int b5 = edgeCard;
                // highOption starts at 0 and the comparison below uses >=, so on equal scores the
                // later set wins. Because smaller sets are tried first, a tie favours keeping more
                // cards.
                int highOption = 0;

                do
                {
                    if (r3 == -1)
                    {
                        // Best hand of 2 from cards
                        hOption = Evaluator.HandStrength(gameType, hasWilds, false, cards[r4], cards[edgeCard]);
                    }
                    else if (r2 == -1)
                    {
                        // Best hand of 3 from cards
                        hOption = Evaluator.HandStrength(gameType, hasWilds, false, cards[r3], cards[r4], cards[edgeCard]);
                    }
                    else if (r1 == -1)
                    {
                        // Best hand of 4 from cards
                        hOption = Evaluator.HandStrength(gameType, hasWilds, false, cards[r2], cards[r3], cards[r4], cards[edgeCard]);
                    }
                    else
                    {
                        // Best hand of 5 from cards
                        hOption = Evaluator.HandStrength(gameType, hasWilds, false, cards[r1], cards[r2], cards[r3], cards[r4], cards[edgeCard]);
                    }
                    if (hOption >= highOption)
                    {
                        highOption = hOption;
                        b1 = r1;
                        b2 = r2;
                        b3 = r3;
                        b4 = r4;
                        b5 = edgeCard;
                    }
                    // Non-Spit games sweep edgeCard to the end before moving r4; continue jumps to
                    // the always-true condition and restarts the body.
                    if (gameType != GameType.SPIT)
                    {
                        edgeCard++;
                        if (edgeCard < cards.Length)
                        {
                            continue;
                        }
                    }
                    // Each slot overflows into the one to its left, and slots to its right reset
                    // just above it; a -1 slot becoming 0 brings it into play. With five non-Spit
                    // cards, the loop visits 10 pairs, 10 triples, 5 fours and one five-card set,
                    // then stops when r1 reaches 1.
                    r4++;
                    if (r4 >= (cards.Length - 1)) // endpoint
                    {
                        r3++;
                        if (r3 >= (cards.Length - 2)) // endpoint
                        {
                            r2++;
                            if (r2 >= (cards.Length - 3)) // endpoint
                            {
                                r1++;
                                if (r1 >= (cards.Length - 4)) // last card index
                                {
                                    break;
                                }
                                r2 = r1 + 1;
                            }
                            r3 = r2 + 1; // critical reset
                        }
                        r4 = r3 + 1;
                    }
                    if (gameType != GameType.SPIT)
                    {
                        // After any move of the r slots, edgeCard restarts just past r4.
                        edgeCard = r4 + 1;
                    }
                } while (true);

                // Starts by discarding all five, then clears the kept cards' flags; b3, b2 and b1
                // are cleared only when the winning set used them.
                selected = new bool[] { true, true, true, true, true };
                selected[b4] = false;
                selected[b5] = false;
                if (b3 != -1)
                {
                    if (b2 == -1)
                    {
                        selected[b3] = false;
                    }
                    else if (b1 == -1)
                    {
                        selected[b2] = false;
                        selected[b3] = false;
                    }
                    else
                    {
                        selected[b1] = false;
                        selected[b2] = false;
                        selected[b3] = false;
                    }
                }
            }
            // Pai Gow returns seven flags and Mini Pai Gow five; Wildcat returns seven, both
            // Pineapples three and the draw games five, while Badugi and unmatched games return
            // HandSize.
            return selected;
        }
    }
}
