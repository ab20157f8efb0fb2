/*
 * Runs a hand of triple draw lowball as a fixed list of steps: an ante, five down cards, a bet,
 * then three draw-and-bet pairs and the lowball showdown. Each NextState call advances
 * currentState by one, and values past 14 match no case.
 */
namespace PokerNight
{
    /// <summary>
    /// Single Draw Lowball with three draws, each followed by a betting round.
    /// </summary>
    public class TripleDrawLowball : BaseGame
    {
        public TripleDrawLowball(GameInterface newParent, params Card[] wilds)
            : base(newParent)
        {
            parent.SetWilds(wilds);
            // Stays false through the first two draws; only the third draw, at step 11, sets it.
            doneDiscarding = false;
        }

        public override void NextState()
        {
            switch (++currentState)
            {
                case 0:
                    parent.Ante(AnteType.ANTE);
                    break;
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    parent.Deal(Visibility.DOWN);
                    break;
                case 6:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 7:
                    // The three draws at steps 7, 9 and 11 all use the same bounds, 0 to 4, and
                    // each is followed by a DEALER_LEFT bet.
                    parent.PickCard(SelectionType.REPLACE, 0, 4);
                    break;
                case 8:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 9:
                    parent.PickCard(SelectionType.REPLACE, 0, 4);
                    break;
                case 10:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 11:
                    parent.PickCard(SelectionType.REPLACE, 0, 4);
                    // Set right after the last PickCard call, so it is already true while the
                    // third draw is the current step.
                    doneDiscarding = true;
                    break;
                case 12:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 13:
                    parent.Showdown(ShowdownType.LOWBALL);
                    break;
                case 14:
                    parent.HandOver();
                    break;
            }
        }
    }
}
