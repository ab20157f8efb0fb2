namespace PokerNight
{
    /// <summary>
    /// Five-card draw variant. After the down cards, one card is dealt, and every card of its rank
    /// is made wild.
    /// </summary>
    public class Spit : BaseGame
    {
        // indicates if someone has calls 'SPIT!'
        private bool spitCalled;
        // indicates if the next card dealt should be wild
        private bool nextWild;

        public Spit(GameInterface newParent)
            : base(newParent)
        {
            this.spitCalled = false;
            this.nextWild = false;
            this.doneDiscarding = false;
        }

        /// <summary>
        /// Only the first call has any effect. It arms nextWild so that the very next card dealt
        /// sets the wild rank.
        /// </summary>
        public void SpitCalled()
        {
            if (!spitCalled)
            {
                this.spitCalled = true;
                this.nextWild = true;
                parent.DealSpit();
            }
        }

        public override void CardDealt(Player player, Card dealtCard)
        {
            // nextWild is cleared before SetWilds, so only one card ever sets the wild rank.
            if (this.nextWild)
            {
                this.nextWild = false;
                // Each card in the deck with the same rank as dealtCard should be made wild
                this.parent.SetWilds(new Card(Suit.SUIT_CLUB, dealtCard.cardRank),
                                    new Card(Suit.SUIT_DIAMOND, dealtCard.cardRank),
                                    new Card(Suit.SUIT_HEART, dealtCard.cardRank),
                                    new Card(Suit.SUIT_SPADE, dealtCard.cardRank) );
            }
        }

        public override void NextState()
        {
            switch (++currentState)
            {
                case 0: // antes are put into the pot
                    parent.Ante(AnteType.ANTE);
                    break;

                case 1: // first deal
                    parent.DealSpitable(Visibility.DOWN, this.SpitCalled);
                    break;

                case 2: // second deal
                    parent.DealSpitable(Visibility.DOWN, this.SpitCalled);
                    break;

                case 3: // third deal
                    parent.DealSpitable(Visibility.DOWN, this.SpitCalled);
                    break;

                case 4: // last down card
                    parent.DealSpitable(Visibility.DOWN, this.SpitCalled);
                    break;

                // If no player calls spit, the dealer forces it here. The recursive NextState then
                // goes on straight into the first betting round.
                case 5: // the dealer starts Spit!
                    // This should only executed if spit is never called
                    // If spit has already been called, just move on to the next round
                    if (!spitCalled)
                        this.SpitCalled();

                    this.NextState();
                    break;

                case 6: // betting round 1
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;

                case 7:
                    // Each player may replace between 0 and 3 cards.
                    parent.PickCard(SelectionType.REPLACE, 0, 3);
                    doneDiscarding = true;
                    break;

                case 8: // betting round 2
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;

                case 9: // showdown
                    parent.Showdown(ShowdownType.HIGH);
                    break;

                case 10:
                    parent.HandOver();
                    break;
            }
        }

    }

}
