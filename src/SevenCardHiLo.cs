/*
 * Steps through one seven-card hi-lo hand, one step per NextState call. The order is ante, two
 * down cards and one up card, a bet, then three more up cards each followed by a bet. A last down
 * card and bet follow, then a HI_LO showdown and the end of the hand.
 */
namespace PokerNight
{
    public partial class SevenCardHiLo : BaseGame
    {
        public SevenCardHiLo(GameInterface newParent, params Card[] wilds)
            : base(newParent)
        {
            // The wilds given to the constructor go straight to the parent; when none are passed,
            // the params array is empty.
            parent.SetWilds(wilds);
        }

        public override void NextState()
        {
            // Each call advances currentState by one, then runs that step; a value matching no
            // case does nothing.
            switch (++currentState)
            {
                case (int)States.ANTE:
                    parent.Ante(AnteType.ANTE);
                    break;
                case (int)States.DEAL_1_DOWN:
                    parent.Deal(Visibility.DOWN);
                    break;
                case (int)States.DEAL_2_DOWN:
                    parent.Deal(Visibility.DOWN);
                    break;
                case (int)States.DEAL_3_UP:
                    parent.Deal(Visibility.UP);
                    break;
                case (int)States.BET_1:
                    // Only the first betting round passes LOW_HAND and true; every later round
                    // passes HIGH_HAND and false.
                    parent.Bet(BetType.LOW_HAND, true);
                    break;
                case (int)States.DEAL_4_UP:
                    parent.Deal(Visibility.UP);
                    break;
                case (int)States.BET_2:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case (int)States.DEAL_5_UP:
                    parent.Deal(Visibility.UP);
                    break;
                case (int)States.BET_3:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case (int)States.DEAL_6_UP:
                    parent.Deal(Visibility.UP);
                    break;
                case (int)States.BET_4:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case (int)States.DEAL_7_DOWN:
                    parent.Deal(Visibility.DOWN);
                    break;
                case (int)States.BET_5:
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case (int)States.SHOWDOWN:
                    parent.Showdown(ShowdownType.HI_LO);
                    break;
                case (int)States.END:
                    parent.HandOver();
                    break;
            }
        }
    }
}
