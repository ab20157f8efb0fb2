/*
 * Runs one hand of Crazy Pineapple as a fixed run of steps, one per NextState call, each handing a
 * single action to the parent interface. Each player gets three down cards and bets from the
 * blinds, then sees three community cards after a burn and bets again before discarding one down
 * card. A turn and a river, each after a burn, each bring another bet before the high showdown.
 */
namespace PokerNight
{
    /// <summary>
    /// Pineapple with the discard of one down card moved after the second betting round.
    /// </summary>
    public class CrazyPineapple : BaseGame
    {
        public CrazyPineapple(GameInterface newParent, params Card[] wilds)
            : base(newParent)
        {
            parent.SetWilds(wilds);
            doneDiscarding = false;
        }

        public override void NextState()
        {
            // The step counter moves on before the switch, so every call runs the step after the
            // last one; values past 18 match no case and do nothing.
            switch (++currentState)
            {
                case 0:
                    parent.Ante(AnteType.BLINDS);
                    break;
                case 1:
                case 2:
                case 3:
                    parent.Deal(Visibility.DOWN);
                    break;
                case 4:
                    parent.Bet(BetType.BLIND_LEFT, false);
                    break;
                case 5:
                    parent.BurnCard();
                    break;
                case 6:
                case 7:
                case 8:
                    parent.DealCommunity();
                    break;
                case 9:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 10:
                    // With both bounds at 1, each player discards exactly one of the three down
                    // cards, keeping two.
                    parent.PickCard(SelectionType.DISCARD, 1, 1);
                    doneDiscarding = true;
                    break;
                case 11:
                    parent.BurnCard();
                    break;
                case 12:
                    parent.DealCommunity();
                    break;
                case 13:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 14:
                    parent.BurnCard();
                    break;
                case 15:
                    parent.DealCommunity();
                    break;
                case 16:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 17:
                    parent.Showdown(ShowdownType.HIGH);
                    break;
                case 18:
                    parent.HandOver();
                    break;
            }
        }
    }
}
