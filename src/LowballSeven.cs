/*
 * Steps one hand of seven card stud for the lowball showdown, one parent call per NextState call.
 * The deal runs two down cards and one up card, a bet, then three more up cards each followed by a
 * bet, and a last down card with a fifth bet, then the showdown and the hand's close.
 */
namespace PokerNight
{
    /// <summary>
    /// Seven card stud for the worst hand. The highest up card opens the first round, the lowest up
    /// hand the others.
    /// </summary>
    public class LowballSeven : BaseGame
    {
        public LowballSeven(GameInterface newParent, params Card[] wilds)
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
                case 2:
                    parent.Deal(Visibility.DOWN);
                    break;
                case 3:
                    parent.Deal(Visibility.UP);
                    break;
                case 4:
                    // The opening round is the only one run as HIGH_HAND with true; the four after
                    // it use LOW_HAND with false.
                    parent.Bet(BetType.HIGH_HAND, true);
                    break;
                case 5:
                    parent.Deal(Visibility.UP);
                    break;
                case 6:
                    parent.Bet(BetType.LOW_HAND, false);
                    break;
                case 7:
                    parent.Deal(Visibility.UP);
                    break;
                case 8:
                    parent.Bet(BetType.LOW_HAND, false);
                    break;
                case 9:
                    parent.Deal(Visibility.UP);
                    break;
                case 10:
                    parent.Bet(BetType.LOW_HAND, false);
                    break;
                case 11:
                    // The seventh card goes down like the first two, so at the showdown each hand
                    // holds three down and four up cards.
                    parent.Deal(Visibility.DOWN);
                    break;
                case 12:
                    parent.Bet(BetType.LOW_HAND, false);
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
