namespace PokerNight
{
    /// <summary>
    /// Pai Gow Poker: five cards down and a bet, two more down and a bet, then each player splits
    /// the seven cards into a 2-card hand and a higher 5-card hand.
    /// </summary>
    public class PaiGow : BaseGame
    {
        public PaiGow(GameInterface newParent, params Card[] wilds)
            : base(newParent)
        {
            parent.SetWilds(wilds);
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
                case 8:
                    parent.Deal(Visibility.DOWN);
                    break;
                case 9:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 10:
                    parent.PickCard(SelectionType.LOW_HAND, 2, 2);
                    doneDiscarding = true;
                    break;
                case 11:
                    parent.Showdown(ShowdownType.PAI_GOW);
                    break;
                case 12:
                    parent.HandOver();
                    break;
            }
        }
    }
}
