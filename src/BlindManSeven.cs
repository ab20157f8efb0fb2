namespace PokerNight {
    /// <summary>
    /// Seven-card stud with wild cards: two down cards, four up cards, then one down card, with a
    /// betting round after each up card and after the last down card.
    /// </summary>
    public class BlindManSeven : BaseGame {
        public BlindManSeven(GameInterface newParent, params Card[] wilds)
            : base(newParent) {

            // The wild cards are registered once, at construction, and apply to every hand this
            // game deals.
            parent.SetWilds(wilds);
        }

        public override void NextState() {
            // Pre-increment means currentState must start at -1 for the ante, case 0, to run
            // first. Each call advances exactly one step, and values past 14 do nothing.
            switch (++currentState) {
                // have ante each player
                case 0:
                    parent.Ante(AnteType.ANTE);
                    break;

                // deal one card face down to each player
                case 1:
                    parent.Deal(Visibility.BLIND);
                    break;

                // deal one card face down to each player
                case 2:
                    parent.Deal(Visibility.BLIND);
                    break;

                // deal one card face up to each player
                case 3:
                    parent.Deal(Visibility.UP);
                    break;

                // bet round - starts at left of dealer
               
                case 4:
                    // The first round is opened by the low hand, and true marks it as starting at
                    // the dealer's left. The later rounds pass false and open with the high hand.
                    parent.Bet(BetType.LOW_HAND, true);
                    break;

                // deal one card face up to each player
                case 5:
                    parent.Deal(Visibility.UP); 
                    break;

                // bet round - start at high hand
                case 6:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;

                // deal one card face up to each player
                case 7:
                    parent.Deal(Visibility.UP);
                    break;

                // bet round - start at high hand
                case 8:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;

                // deal one card face up to each player
                case 9:
                    parent.Deal(Visibility.UP);
                    break;

                // bet round - start at high hand
                case 10:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;

                // deal one card face down to each player
                case 11:
                    parent.Deal(Visibility.BLIND);
                    break;

                // bet round - start at high hand
                case 12:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;

                // showdown
                case 13:
                    // Only the high hand wins the pot, with no split.
                    parent.Showdown(ShowdownType.HIGH);
                    break;

                // end hand
                case 14:
                    parent.HandOver();
                    break;
            }
        }
    }
}
