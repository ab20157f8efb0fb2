/*
 * Runs one three-card hand as a fixed sequence of steps, each handed to the parent game interface.
 */
namespace PokerNight
{
    public class ThreeCard : BaseGame
    {
        public ThreeCard(GameInterface newParent)
            : base(newParent)
        {
        }

        public override void NextState()
        {
            // currentState is incremented before the switch, so the ante runs only when it was -1
            // before the call, and states past 7 do nothing. The order is ante, a down card, an up
            // card, low-hand betting, another up card, high-hand betting, showdown, and end of
            // hand.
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
                    parent.Bet(BetType.LOW_HAND, true);
                    break;
                case 4:
                    parent.Deal(Visibility.UP);
                    break;
                case 5:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case 6:
                    parent.Showdown(ShowdownType.HIGH);
                    break;
                case 7:
                    parent.HandOver();
                    break;
            }
        }
    }
}
