/*
 * Steps one hand of five card stud for the lowball showdown: after the ante come one down card and
 * one up card, then a bet, then three more up cards, each followed by a bet. That makes five cards
 * and four betting rounds. Each NextState call moves currentState on and runs the single parent
 * call for that step.
 */
namespace PokerNight
{
    /// <summary>
    /// Five card stud for the worst hand. The highest up card opens the first round, the lowest up
    /// hand the others.
    /// </summary>
    public class LowballFive : BaseGame
    {
        public LowballFive(GameInterface newParent, params Card[] wilds)
            : base(newParent)
        {
            parent.SetWilds(wilds);
        }

        public override void NextState()
        {
            switch (++currentState)
            {
                case 0:
                    parent.Ante(AnteType.ANTE);
                    break;
                case 1:
                    parent.Deal(Visibility.DOWN);
                    break;
                case 2:
                    parent.Deal(Visibility.UP);
                    break;
                case 3:
                    // Only the opening round bets as HIGH_HAND and passes true; every later round
                    // uses LOW_HAND with false.
                    parent.Bet(BetType.HIGH_HAND, true);
                    break;
                case 4:
                    parent.Deal(Visibility.UP);
                    break;
                case 5:
                    parent.Bet(BetType.LOW_HAND, false);
                    break;
                case 6:
                    parent.Deal(Visibility.UP);
                    break;
                case 7:
                    parent.Bet(BetType.LOW_HAND, false);
                    break;
                case 8:
                    parent.Deal(Visibility.UP);
                    break;
                case 9:
                    parent.Bet(BetType.LOW_HAND, false);
                    break;
                case 10:
                    parent.Showdown(ShowdownType.LOWBALL);
                    break;
                case 11:
                    parent.HandOver();
                    break;
            }
        }
    }
}
