/*
 * Steps through one three-card hand, one step per NextState call: ante, a blind card, an up card,
 * a low-hand bet, another blind card, a high-hand bet, a high showdown and the end of the hand.
 */
namespace PokerNight
{
    public partial class BlindManThree : BaseGame
    {
        public BlindManThree(GameInterface newParent)
            : base(newParent)
        {
        }

        public override void NextState()
        {
            // The pre-increment advances currentState before the switch, so each call runs the
            // step after the previous one; a value matching no case does nothing.
            switch (++currentState)
            {
                case (int)States.ANTE:
                    parent.Ante(AnteType.ANTE);
                    break;
                case (int)States.DEAL_1_DOWN:
                    parent.Deal(Visibility.BLIND);
                    break;
                case (int)States.DEAL_2_UP:
                    parent.Deal(Visibility.UP);
                    break;
                case (int)States.BET_1:
                    parent.Bet(BetType.LOW_HAND, false);
                    break;
                case (int)States.DEAL_3_DOWN:
                    parent.Deal(Visibility.BLIND);
                    break;
                case (int)States.BET_2:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case (int)States.SHOWDOWN:
                    parent.Showdown(ShowdownType.HIGH);
                    break;
                case (int)States.END:
                    parent.HandOver();
                    break;
            }
        }
    }
}
