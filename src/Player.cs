/*
 * Keeps one seat's state during a hand: its cards, wilds, bet, cash, fold and all-in flags, and
 * the 3D models that show them. Three index-aligned stores hold each card: the cards list, the
 * visible array of per-card visibility, and the cardModels array, whose textures AddCard and
 * Discard keep in step. The draw methods reassign those textures every frame from cards and
 * visible. RankHand and SetSubhand feed cards into the BaseHand objects hand and subHand, which
 * must be assigned from outside first. The virtual turn methods act only through callbacks on the
 * shared GameState, and setting Cash pushes the new value to trayCallback.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace PokerNight
{
    public class Player
    {
        /// <summary>
        /// Shared game state; PlayerTurnToSelect reads the rotation settings from it, and the turn
        /// methods call back into it.
        /// </summary>
        protected GameState gameState;

        public AvatarController avatarController;
        public AnimationType animState;

        //all players will have a gamertag and bankroll
        public string gamertag;
        public long betAmount;

        /// <summary>
        /// Counters cleared by NewHand; wonHand and wonSubhand are not reset there, only in the
        /// constructor.
        /// </summary>
        public byte winningHands, winningSubhands;
        public bool wonHand, wonSubhand, hasSubhand;

        /// <summary>
        /// When this is false, DrawHand and DrawPlayerHand draw this player's cards in FOLD_COLOR.
        /// </summary>
        public bool inHand;
        public byte ID;

        /// <summary>
        /// Never assigned in this class, yet RankHand, SetSubhand, VisibleHandSize(true) and the
        /// draw methods read them, so both must be set before those calls.
        /// </summary>
        public BaseHand hand, subHand;
        /// <summary>
        /// Set false by the constructor and by NewHand; when true, PlayerTurnToBet hands this
        /// player to the all-in callback.
        /// </summary>
        public bool allIn;

        //for graphics
        public List<Card> cards, wilds;
        /// <summary>
        /// This is indexed in step with cards and cardModels, and holds up to MAX_CARD_COUNT
        /// entries.
        /// </summary>
        protected Visibility[] visible;

        public BasicModel bankrollModel, gamertagModel;
        /// <summary>
        /// One model per card slot. AddCard writes to slot cards.Count - 1, so there must be at
        /// least as many models as the cards a hand can hold.
        /// </summary>
        public BasicModel[] cardModels;
        /// <summary>
        /// Indexed by Card.CardIndex for card faces, plus Constants.BACK_INDEX for the back and
        /// Constants.WILD_INDEX for the wild overlay.
        /// </summary>
        protected Texture2D[] cardTextures;

        //so players at showdown also show their all-in hand
        protected bool showAllIn;
        public bool isWaiting;  //is true if waiting for another player, but other players can still play hand

        /// <summary>
        /// Called with the new total on every assignment to Cash, when not null.
        /// </summary>
        public TrayCallback trayCallback;

        /// <summary>
        /// The constructor writes this field directly, so no tray callback fires during
        /// construction.
        /// </summary>
        private long cash;

        public int HandSize
        {
            // Counts every card held, community cards included; VisibleHandSize skips those.
            get { return cards.Count; }
        }
        public long Cash
        {
            get { return cash; }
            // Stores first and then notifies, so the callback and a read of Cash see the same
            // value.
            set { cash = value;
            if (trayCallback != null)
            { trayCallback(cash); } }
        }

        public Player(byte newID, string newGamertag, BasicModel newGamertagModel, BasicModel newBankroll,
                        BasicModel[] newModels, Texture2D[] newTextures, GameState newState)
        {
            animState = AnimationType.IDLE;

            gameState = newState;
            gamertag = newGamertag;

            allIn = false;
            showAllIn = false;
            hasSubhand = false;
            wonHand = false;
            wonSubhand = false;
            betAmount = 0;
            inHand = false;
            // A new player starts out waiting, so the two hand draw methods draw only its gamertag
            // and bankroll until something clears this flag.
            isWaiting = true;
            cash = 0;

            ID = newID;
            gamertagModel = newGamertagModel;
            bankrollModel = newBankroll;

            cardModels = newModels;
            cardTextures = newTextures;

            // Fixed at MAX_CARD_COUNT slots regardless of how many cards are held; unused slots
            // keep their last value.
            visible = new Visibility[Constants.MAX_CARD_COUNT];

            cards = new List<Card>();
            wilds = new List<Card>();
        }

        /// <summary>
        /// Returns how many visible cards in the hand. 
        /// </summary>
        /// <param name="useSubhand">Whether or not to use the subhand to calculate</param>
        /// <returns></returns>
        public int VisibleHandSize(bool useSubhand)
        {
            int size = 0;
            if (useSubhand)
            {
                // Subhand mode counts every card, community included, plus the subhand cards. It
                // adds one extra slot when the subhand is not empty, matching the one-slot gap the
                // PaiGow subhand draws leave after the main hand. For example, 5 cards and a
                // 2-card subhand give 8.
                size = cards.Count + subHand.Size;
                if (subHand.Size > 0)
                {
                    size++;
                }
            }
            else
            {
                // Otherwise only non-community cards count: 2 down cards with 5 community cards
                // give 2.
                for (int i = 0; i < cards.Count; i++)
                {
                    if (cards[i].visibility != Visibility.COMMUNITY)
                    {
                        size++;
                    }
                }
            }
            return size;
        }

        /// <summary>
        /// Makes a local game select its games
        /// </summary>
        public virtual void PlayerTurnToSelect()
        {
            // Nothing happens unless rotation is on.
            if (gameState.gameRotation)
            {
                // A new game is chosen every HAND_ROTATION hands, skipping hand 0; on the hands in
                // between, the current game is kept.
                if (gameState.handCount > 0 && gameState.handCount % Constants.HAND_ROTATION == 0)
                {
                    //game to pick is the number of game rotations (handcount divided by Constants.HAND_ROTATION), mod the total number of game choices. 
                    int rotation = (gameState.handCount + 1) / (Constants.HAND_ROTATION);

                    // Looks up the list for the current game-choice set, then carries the present
                    // wild type and sevenOut setting into the new game.
                    gameState.LocalSelectCallback(Constants.GAME_CHOICES[(int)gameState.currentGameChoices][ rotation % Constants.GAME_CHOICES[(int)gameState.currentGameChoices].Length],
                    gameState.wildType, gameState.sevenOut);
                }
                else
                {
                    gameState.LocalSelectCallback(gameState.gameType, gameState.wildType, gameState.sevenOut);
                }
            }
        }

        /// <summary>
        /// Makes a local game make it's all in bet if necessary
        /// </summary>
        public virtual void PlayerTurnToBet()
        {
            // Only an all-in player triggers the callback; for any other player this base method
            // does nothing.
            if (allIn)
            {
                gameState.LocalAllInCallback(this);
            }
        }

        /// <summary>
        /// Makes a local game make it's discard decision
        /// </summary>
        public virtual void PlayerTurnToDiscard(int minCards, int maxCards)
        {
        }

        /// <summary>
        /// Returns whether the selected cards make a legal PaiGow set
        /// </summary>
        public bool LegalPaiGow(bool[] selected)
        {
            // The selection mask is matched by index against cards, so it must be built from the
            // same card order.
            return CheckHand.LegalPaiGowHand(cards.ToArray(), selected);
        }

        /// <summary>
        /// Returns whether the card at the index is a wild
        /// </summary>
        protected bool IsWild(int index)
        {
            // Checks the card at that position against the wilds list using List.Contains, and so
            // Card's equality.
            return wilds.Contains(cards[index]);
        }
        /// <summary>
        /// Sets the wilds to the new wilds with the specified number of cards
        /// </summary>
        public void SetWilds(params Card[] newWilds)
        {
            // Clearing first means previous wilds never carry over; calling with no arguments
            // leaves no wilds.
            wilds.Clear();
            for (int i = 0; i < newWilds.Length; i++)
            {
                wilds.Add(newWilds[i]);
            }
        }

        /// <summary>
        /// Ranks the hand
        /// </summary>
        public void RankHand()
        {
            // The hand is restarted with the current wilds and refilled from every card, community
            // cards included, before ranking. Each call therefore reflects the latest cards.
            hand.NewHand(wilds.ToArray());
            for (int i = 0; i < cards.Count; i++)
            {
                hand.AddCard(cards[i]);
            }
            hand.RankHand();
        }

        /// <summary>
        /// Reset variables and the graphics
        /// </summary>
        public void NewHand()
        {
            // Per-hand flags and counters go back to their defaults; inHand, isWaiting, wonHand,
            // wonSubhand, cash and wilds keep their values.
            allIn = false;
            showAllIn = false;
            hasSubhand = false;

            betAmount = 0;
            winningHands = 0; winningSubhands = 0;

            //Graphics objects: Cards
            cards.Clear();
            // Every model's texture is cleared, not just those in use, so no old card face
            // survives into the next hand.
            for (int j = 0; j < cardModels.Length; j++)
            {
                cardModels[j].texture = null;
            }
        }

        /// <summary>
        /// Adds a card to the list of cards in this player's hand
        /// </summary>
        public void AddCard(Card newCard, Visibility newVisibility)
        {
            // Once ShowHand(true) has been called, later non-community cards arrive face up, so an
            // all-in hand keeps being shown.
            if (showAllIn && newVisibility != Visibility.COMMUNITY)
            {
                newCard.visibility = Visibility.UP;
            }
            else
            {
                newCard.visibility = newVisibility;
            }

            cards.Add(newCard);

            // The new card's visibility and face go into the slot matching its position in cards.
            // A card beyond MAX_CARD_COUNT or the number of models throws an index exception.
            visible[cards.Count - 1] = newCard.visibility;
            cardModels[cards.Count - 1].texture = cardTextures[Card.CardIndex(newCard)];

            //to display community cards last
            if (!showAllIn && cards.Count > 1 && newVisibility != Visibility.COMMUNITY && cards[cards.Count - 2].visibility == Visibility.COMMUNITY)
            {
                Card tempCard = cards[cards.Count - 1];
                cards[cards.Count - 1] = cards[cards.Count - 2];
                cards[cards.Count - 2] = tempCard;

                Visibility tempVis = visible[cards.Count - 1];
                visible[cards.Count - 1] = visible[cards.Count - 2];
                visible[cards.Count - 2] = tempVis;

                Texture2D tempModel = cardModels[cards.Count - 1].texture;
                cardModels[cards.Count - 1].texture = cardModels[cards.Count - 2].texture;
                cardModels[cards.Count - 2].texture = tempModel;
            }
        }

        /// <summary>
        /// Shows whole hand distinguishing all in hands and sets the variables used to draw hand
        /// </summary>
        public void ShowHand(bool allIn)
        {
            // Stores the all-in flag that AddCard reads, then turns every slot face up except
            // community ones, including slots beyond the current hand.
            showAllIn = allIn;
            for (int j = 0; j < visible.Length; j++)
            {
                if (visible[j] != Visibility.COMMUNITY)
                {
                    visible[j] = Visibility.UP;
                }
            }
        }

        /// <summary>
        /// Sets the players subhand
        /// </summary>
        public void SetSubhand(bool[] selected)
        {
            // Selected entries are matched to cards by index and added to subHand in that order.
            for (int i = 0; i < selected.Length; i++)
            {
                if (selected[i])
                {
                    subHand.AddCard(cards[i]);
                }
            }
            //remove the subhand cards from the main hand
            for (int j = 0; j < subHand.Size; j++)
            {
                cards.Remove(subHand[j]);
            }
            hasSubhand = true;
        }

        /// <summary>
        /// Calculates hand ranking for Chicago-style game
        /// </summary>
        public Rank BestChicago()
        {
            // Starts at RANK_LOW_ACE and keeps the highest spade rank found; with no qualifying
            // spade, the result is RANK_LOW_ACE.
            Rank lowRank = Rank.RANK_LOW_ACE;

            for (int i = 0; i < cards.Count; i++)
            {
                // Only positions 0, 1 and 6 in cards are examined, so card order matters and any
                // other spades are ignored.
                if (i == 0 || i == 1 || i == 6)
                {
                    if (cards[i].cardSuit == Suit.SUIT_SPADE && cards[i].cardRank > lowRank)
                    {
                        lowRank = cards[i].cardRank;
                    }
                }
            }
            return lowRank;
        }

        /// <summary>
        /// Removes card from the list, and shifts graphics around
        /// </summary>
        public Card Discard(int index)
        {
            // Shifts textures and visibility one slot left from the removed index so they stay
            // aligned with cards. With 5 cards and index 1, slots 1 to 3 take the contents of
            // slots 2 to 4, and slot 4 is cleared.
            for (int i = index; i < cards.Count - 1; i++)
            {
                cardModels[i].texture = cardModels[i + 1].texture;
                visible[i] = visible[i + 1];
            }

            cardModels[cards.Count - 1].texture = null;

            // The card is read before RemoveAt so it can be returned to the caller.
            Card cCard = cards[index];
            cards.RemoveAt(index);

            return cCard;
        }

        /// <summary>
        /// Draws the hand of another player
        /// </summary>
        public void DrawHand(Matrix viewMatrix, Vector3 color, bool showdown, bool glowIn, bool glowWait, float glowAmount)
        {
            // The gamertag and bankroll are drawn even for a waiting player; only the cards are
            // skipped.
            DrawInformation(viewMatrix, color);
            if (isWaiting)
            {
                return;
            }
            // cardNumber counts drawn models separately from i, so skipped community cards leave
            // no gap in the row.
            int cardNumber = 0;

            for (int i = 0; i < cards.Count; i++)
            {
                // Down cards show their back, except at showdown for players still in the hand; a
                // folded player's down cards stay hidden even then.
                if ((!showdown || !inHand) && visible[i] == Visibility.DOWN)
                {
                    cardModels[cardNumber].texture = cardTextures[Constants.BACK_INDEX];

                    if (!inHand)
                    {
                        cardModels[cardNumber].Draw(viewMatrix, Constants.FOLD_COLOR);
                    }
                    else
                    {
                        cardModels[cardNumber].Draw(viewMatrix, color);
                    }
                    cardNumber++;
                }
                else if (showdown && visible[i] != Visibility.COMMUNITY ||
                visible[i] == Visibility.UP || visible[i] == Visibility.BLIND)
                {
                    cardModels[cardNumber].texture = cardTextures[Card.CardIndex(cards[i])];

                    if (!inHand)
                    {
                        cardModels[cardNumber].Draw(viewMatrix, Constants.FOLD_COLOR);
                    }
                    else if (IsWild(i))
                    {
                        // A wild draws twice: its face in the player color, then the wild overlay
                        // in WILD_COLOR. With glowIn set, glowWait draws the overlay fully and
                        // otherwise it fades in by glowAmount. Without glowIn it fades out, so a
                        // glowAmount of 0.25 gives 0.75.
                        cardModels[cardNumber].Draw(viewMatrix, color);
                        cardModels[cardNumber].texture = cardTextures[Constants.WILD_INDEX];

                        if (glowIn)
                        {
                            if (glowWait)
                            {
                                cardModels[cardNumber].Draw(viewMatrix, Constants.WILD_COLOR);
                            }
                            else
                            {
                                cardModels[cardNumber].Draw(viewMatrix, Constants.WILD_COLOR, glowAmount);
                            }
                        }
                        else
                        {
                            cardModels[cardNumber].Draw(viewMatrix, Constants.WILD_COLOR, 1f - glowAmount);
                        }
                    }
                    else if (showdown && hand.bestHand != null && !hand.bestHand.Contains(cards[i]))
                    {
                        cardModels[cardNumber].Draw(viewMatrix, Constants.FOLD_COLOR);
                    }
                    else
                    {
                        cardModels[cardNumber].Draw(viewMatrix, color);
                    }
                    cardNumber++;
                }
            }
        }

        /// <summary>
        /// Draws the local player's own hand. Down cards show their faces, blind cards stay hidden
        /// until showdown, selected slots show the card back, and community cards are skipped.
        /// </summary>
        public void DrawPlayerHand(Matrix viewMatrix, Vector3 color, bool showdown, bool[] selected, bool glowIn, bool glowWait, float glowAmount)
        {
            DrawInformation(viewMatrix, color);

            if (isWaiting)
            {
                return;
            }
            int cardNumber = 0;
            for (int i = 0; i < cards.Count; i++)
            {
                // selected is indexed by cardNumber, the drawn slot, and must be at least as long
                // as the number of slots drawn.
                if (selected != null && selected[cardNumber])
                {
                    cardModels[cardNumber].texture = cardTextures[Constants.BACK_INDEX];
                    cardModels[cardNumber].Draw(viewMatrix, color);
                    cardNumber++;
                }
                else if (!showdown && visible[i] == Visibility.BLIND)
                {
                    cardModels[cardNumber].texture = cardTextures[Constants.BACK_INDEX];
                    if (!inHand)
                    {
                        cardModels[cardNumber].Draw(viewMatrix, Constants.FOLD_COLOR);
                    }
                    else
                    {
                        cardModels[cardNumber].Draw(viewMatrix, color);
                    }
                    cardNumber++;
                }
                else if (visible[i] != Visibility.COMMUNITY)
                {
                    cardModels[cardNumber].texture = cardTextures[Card.CardIndex(cards[i])];

                    if (!inHand)
                    {
                        cardModels[cardNumber].Draw(viewMatrix, Constants.FOLD_COLOR);
                    }
                    else if (IsWild(i))
                    {
                        cardModels[cardNumber].Draw(viewMatrix, color);
                        cardModels[cardNumber].texture = cardTextures[Constants.WILD_INDEX];

                        if (glowIn)
                        {
                            if (glowWait)
                            {
                                cardModels[cardNumber].Draw(viewMatrix, Constants.WILD_COLOR);
                            }
                            else
                            {
                                cardModels[cardNumber].Draw(viewMatrix, Constants.WILD_COLOR, glowAmount);
                            }
                        }
                        else
                        {
                            cardModels[cardNumber].Draw(viewMatrix, Constants.WILD_COLOR, 1f - glowAmount);
                        }
                    }
                    else if (showdown && hand.bestHand != null && !hand.bestHand.Contains(cards[i]))
                    {
                        cardModels[cardNumber].Draw(viewMatrix, Constants.FOLD_COLOR);
                    }
                    else
                    {
                        cardModels[cardNumber].Draw(viewMatrix, color);
                    }
                    cardNumber++;
                }
            }
        }

        /// <summary>
        /// Draws the player's information
        /// </summary>
        public void DrawInformation(Matrix viewMatrix, Vector3 color)
        {
            bankrollModel.Draw(viewMatrix, color);
            gamertagModel.Draw(viewMatrix, color);
        }

        /// <summary>
        /// Draws the subhand (if it is PaiGow showdown)
        /// </summary>
        public void DrawPaiGowSubhand(Matrix viewMatrix, Vector3 color, bool showdown, bool glowIn, bool glowWait, float glowAmount)
        {
            // As in the hand draws, a waiting player shows no subhand.
            if (isWaiting)
            {
                return;
            }
            int startAt = 0;

            // Subhand slots start one past the main hand. With hand.Size 5, a split subhand starts
            // at slot 6; before the split, hand.Size 7 and subHand.Size 2 also give slot 6.
            if (hasSubhand)
            {
                startAt = hand.Size + 1;
            }
            else
            {
                startAt = hand.Size - subHand.Size + 1;
            }

            for (int j = 0; j < subHand.Size; j++)
            {
                // Face-down status is read from visible[j], slot j of the main array, and the card
                // is hidden only before showdown.
                if (!showdown && visible[j] == Visibility.DOWN)
                {
                    cardModels[j + startAt].texture = cardTextures[Constants.BACK_INDEX];

                    if (!inHand)
                    {
                        cardModels[j + startAt].Draw(viewMatrix, Constants.FOLD_COLOR);
                    }
                    else
                    {
                        cardModels[j + startAt].Draw(viewMatrix, color);
                    }
                }
                else
                {
                    cardModels[j + startAt].texture = cardTextures[Card.CardIndex(subHand[j])];

                    // Wild handling matches DrawHand, but it asks subHand rather than wilds
                    // whether the card is wild.
                    if (subHand.IsWild(j))
                    {
                        cardModels[j + startAt].Draw(viewMatrix, color);
                        cardModels[j + startAt].texture = cardTextures[Constants.WILD_INDEX];

                        if (glowIn)
                        {
                            if (glowWait)
                            {
                                cardModels[j + startAt].Draw(viewMatrix, Constants.WILD_COLOR);
                            }
                            else
                            {
                                cardModels[j + startAt].Draw(viewMatrix, Constants.WILD_COLOR, glowAmount);
                            }
                        }
                        else
                        {
                            cardModels[j + startAt].Draw(viewMatrix, Constants.WILD_COLOR, 1f - glowAmount);
                        }
                    }
                    else
                    {
                        cardModels[j + startAt].Draw(viewMatrix, color);
                    }
                }
            }
        }

        //Permanently show subhand
        public void DrawPlayerPaiGowSubhand(Matrix viewMatrix, Vector3 color, bool glowIn, bool glowWait, float glowAmount)
        {
            if (isWaiting)
            {
                return;
            }
            int startAt = 0;
            if (hasSubhand)
            {
                startAt = hand.Size + 1;
            }
            else
            {
                startAt = hand.Size - subHand.Size + 1;
            }
            for (int j = 0; j < subHand.Size; j++)
            {
                // Unlike DrawPaiGowSubhand, every subhand card is drawn face up, whatever the
                // showdown or fold state.
                cardModels[j + startAt].texture = cardTextures[Card.CardIndex(subHand[j])];

                if (subHand.IsWild(j))
                {
                    cardModels[j + startAt].Draw(viewMatrix, color);
                    cardModels[j + startAt].texture = cardTextures[Constants.WILD_INDEX];

                    if (glowIn)
                    {
                        if (glowWait)
                        {
                            cardModels[j + startAt].Draw(viewMatrix, Constants.WILD_COLOR);
                        }
                        else
                        {
                            cardModels[j + startAt].Draw(viewMatrix, Constants.WILD_COLOR, glowAmount);
                        }
                    }
                    else
                    {
                        cardModels[j + startAt].Draw(viewMatrix, Constants.WILD_COLOR, 1f - glowAmount);
                    }
                }
                else
                {
                    cardModels[j + startAt].Draw(viewMatrix, color);
                }
            }
        }

        /// <summary>
        /// Returns whether the player is holding cards (not all are community)
        /// </summary>
        public bool IsHoldingCards()
        {
            // Only DOWN or BLIND slots count as held; UP and COMMUNITY cards do not, and an empty
            // hand returns false.
            for (int i = 0; i < HandSize; i++)
            {
                if (visible[i] == Visibility.DOWN || visible[i] == Visibility.BLIND)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
