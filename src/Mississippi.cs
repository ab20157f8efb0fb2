/*
 * Runs a hand of Mississippi stud as a fixed list of steps on the parent game. Each NextState call
 * advances currentState by one and performs the single ante, deal, bet, showdown or hand-over step
 * for the new value. Every player gets seven cards, two down and then five up, with four betting
 * rounds before a high showdown. Values past 13 match no case, so further calls do nothing.
 */
namespace PokerNight
{
    /// <summary>
    /// Seven card stud with the 4th and 5th cards dealt before the second bet and the 7th card up.
    /// </summary>
    public class Mississippi : BaseGame
    {
        public Mississippi(GameInterface newParent, params Card[] wilds)
            : base(newParent)
        {
            parent.SetWilds(wilds);
        }

        public override void NextState()
        {
            // Pre-increment: the step that runs belongs to the new value, so the call that brings
            // currentState to 0 posts the ante.
            switch (++currentState)
            {
                case 0:
                    parent.Ante(AnteType.ANTE);
                    break;
                case 1:
                case 2:
                    parent.Deal(Visibility.DOWN);
                    break;
                case 3:
                    parent.Deal(Visibility.UP);
                    break;
                case 4:
                    // The first betting round comes after three cards, and it is the only Bet call
                    // here passed true.
                    parent.Bet(BetType.LOW_HAND, true);
                    break;
                case 5:
                // The fourth and fifth cards both go up with no bet between them, so the second
                // round is bet on four up cards.
                case 6:
                    parent.Deal(Visibility.UP);
                    break;
                case 7:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case 8:
                    parent.Deal(Visibility.UP);
                    break;
                case 9:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case 10:
                    parent.Deal(Visibility.UP);
                    break;
                case 11:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case 12:
                    parent.Showdown(ShowdownType.HIGH);
                    break;
                case 13:
                    parent.HandOver();
                    break;
            }
        }
    }
}
