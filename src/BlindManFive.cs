/*
 * Runs one hand of a five-card game with one blind card and the wild cards given at construction.
 * Each NextState call moves a counter forward and asks the parent interface for the next step: the
 * ante, the blind and up-card deals, four betting rounds, a high showdown and the end of the hand.
 */
namespace PokerNight
{
    public class BlindManFive : BaseGame
    {
        /// <summary>
        /// The wild cards go straight to the parent when the game is created; if none are passed,
        /// params sends an empty array.
        /// </summary>
        public BlindManFive(GameInterface newParent, params Card[] wilds)
            : base(newParent)
        {
            parent.SetWilds(wilds);
        }

        public override void NextState()
        {
            // The counter is raised before the switch, so each call runs the step after the
            // previous one; values past 11 do nothing.
            switch (++currentState)
            {
                case 0: // antes are put into the pot
                    parent.Ante(AnteType.ANTE);
                    break;

                case 1: // deal initial blind card
                    parent.Deal(Visibility.BLIND);
                    break;

                case 2: // deal up card
                    parent.Deal(Visibility.UP);
                    break;

                case 3: // bet round
                    parent.Bet(BetType.LOW_HAND, true);
                    break;

                case 4: // deal up card
                    parent.Deal(Visibility.UP);
                    break;

                case 5: // bet round
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;

                case 6: // deal up card
                    parent.Deal(Visibility.UP);
                    break;

                case 7: // bet round
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;

                case 8: // deal up card
                    parent.Deal(Visibility.UP);
                    break;

                case 9: // bet round
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;

                case 10: // showdown
                    parent.Showdown(ShowdownType.HIGH);
                    break;

                case 11:
                    parent.HandOver();
                    break;
            }
        }
    }
}
