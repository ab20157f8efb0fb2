/*
 * Steps one hand of five card stud dealt all face down: an ante, three down cards, a bet, two more
 * down cards, a last bet, then a high showdown and the hand's close.
 */
namespace PokerNight
{
    /// <summary>
    /// 5 Card Stud (Down): three cards down and a bet, then two more cards down and a last bet.
    /// </summary>
    public class FiveCardStudBlind : BaseGame
    {
        public FiveCardStudBlind(GameInterface newParent, params Card[] wilds)
            : base(newParent)
        {
            parent.SetWilds(wilds);
        }

        public override void NextState()
        {
            // currentState is raised before it is matched, so each call runs the next step; once
            // it passes 9 the calls match no case and do nothing.
            switch (++currentState)
            {
                case 0:
                    parent.Ante(AnteType.ANTE);
                    break;
                case 1:
                case 2:
                case 3:
                    parent.Deal(Visibility.DOWN);
                    break;
                case 4:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 5:
                case 6:
                    parent.Deal(Visibility.DOWN);
                    break;
                case 7:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 8:
                    parent.Showdown(ShowdownType.HIGH);
                    break;
                case 9:
                    parent.HandOver();
                    break;
            }
        }
    }
}
