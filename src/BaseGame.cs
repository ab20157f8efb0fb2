namespace PokerNight
{
    /// <summary>
    /// All game type need to inherit this. The only function that needs to be define is the 
    /// the NextState() function.
    /// </summary>
    public abstract class BaseGame
    {
        protected GameInterface parent;
        public int currentState;
        public bool doneDiscarding;
        
        public BaseGame(GameInterface newParent)
        {
            // This has to be true at start-up, and stays true unless the game allows discarding.
            doneDiscarding = true;          //On init, this needs to be true, and should be unless during this game discarding is
            parent = newParent;             //possible
            // Starts at -1 because NextState increments before switching, so the first call runs
            // step 0.
            currentState = -1;              
            // Every game starts with no wilds; a subclass sets its own after this.
            parent.SetWilds(new Card[0]);   //No wilds
        }

        /// <summary>
        /// NextState() is required to be written by all poker games.
        /// 
        /// What this function does is change the state of the game internally, like next card been dealt
        /// next bet this, and etc. In- game Ante's, Bets, Deals, Discards and stuff go in this function.
        /// In-game end up being in games like poker games, not the title menu stuff.
        ///
        /// In most cases, turning things off is done when CardDealt() or the next call to NextState()
        /// is called.
        /// </summary>
        public abstract void NextState();

        /// <summary>
        /// This function is used for when the game needs to knows when a card has been dealt.
        /// </summary>
        /// <param name="player"></param>
        /// <param name="dealtCard"></param>
        public virtual void CardDealt(Player player, Card dealtCard)
        {
        }
    }

    /// <summary>
    /// Seven Card Stud game. See Seven Card Stud rules for more details
    /// </summary>
    public class SevenCardStud : BaseGame
    {
        public SevenCardStud(GameInterface newParent, params Card[] wilds) : base(newParent)
        {
            // This runs after the base constructor has cleared the wilds, so these wilds replace
            // the empty set.
            parent.SetWilds(wilds);
        }

        public override void NextState()
        {
            // Each call moves exactly one step. Once step 14 has run, later calls match no case
            // and do nothing.
            switch (++currentState)
            {
                case 0:
                    parent.Ante(AnteType.ANTE);
                    break;
                case 1:
                    // Steps 1 to 3 deal two cards down and one up, giving each player three cards.
                    parent.Deal(Visibility.DOWN);
                    break;
                case 2:
                    parent.Deal(Visibility.DOWN);
                    break;
                case 3:
                    parent.Deal(Visibility.UP);
                    break;
                case 4:
                    // The first betting round is driven by the low hand, with a true flag that no
                    // other round uses.
                    parent.Bet(BetType.LOW_HAND, true);
                    break;
                case 5:
                    parent.Deal(Visibility.UP);
                    break;
                case 6:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case 7:
                    parent.Deal(Visibility.UP);
                    break;
                case 8:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case 9:
                    parent.Deal(Visibility.UP);
                    break;
                case 10:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case 11:
                    // The seventh card goes down, as the second card did.
                    parent.Deal(Visibility.DOWN);
                    break;
                case 12:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case 13:
                    // Only after the last betting round does the showdown run, using high-hand
                    // rules.
                    parent.Showdown(ShowdownType.HIGH);
                    break;
                case 14:
                    parent.HandOver();
                    break;
            }
        }
    }
}
