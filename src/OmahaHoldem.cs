/*
 * Runs one hand of Omaha as a fixed script. Each NextState call advances currentState by one and
 * asks the GameInterface host to perform the matching step. The script is blinds, four down deals,
 * and a bet from the blind's left. Then come three community cards, one card, and one more, each
 * set after a burn and followed by a dealer-left bet. It ends with an Omaha showdown and the hand
 * cleanup. The constructor registers the wild cards with the host before any step runs, and steps
 * are not awaited here, so whatever calls NextState sets the pace.
 */
namespace PokerNight
{
    //*************************************************************************
    public class OmahaHoldem: BaseGame
    {
        //*********************************************************************
        public OmahaHoldem(GameInterface newParent, params Card[] wilds) : base(newParent)
        { parent.SetWilds(wilds); }
        //*********************************************************************
        public override void NextState()
        {
            // The counter is incremented before the switch, so each call runs exactly one step and
            // never repeats the previous one.
            switch (++currentState)
            {
                // This case is reached only when currentState was -1 before the call, because the
                // switch tests the incremented value.
                case 0:
                    parent.Ante(AnteType.BLINDS);
                    break;

                // Cases 1 to 4 each call Deal with DOWN, so the down deal happens four times
                // before any betting.
                case 1:
                    parent.Deal(Visibility.DOWN);
                    break;

                case 2:
                    parent.Deal(Visibility.DOWN);
                    break;

                case 3:
                    parent.Deal(Visibility.DOWN);
                    break;

                case 4:
                    parent.Deal(Visibility.DOWN);
                    break;

                // The first betting round starts from the blind's left, because case 0 posted
                // blinds rather than antes.
                case 5:
                    parent.Bet(BetType.BLIND_LEFT, false);
                    break;

                // Every later community step is preceded by a burn, in cases 6, 11 and 14.
                case 6:
                    // Burn a Card.
                    parent.BurnCard();
                    break;

                // Three community deals run in a row with no bet between them, which forms the
                // flop before the first dealer-left bet.
                case 7:
                    parent.DealCommunity();
                    break;

                case 8:
                    parent.DealCommunity();
                    break;

                case 9:
                    parent.DealCommunity();
                    break;

                // Betting rounds after the first start from the dealer's left, here and in cases
                // 13 and 16.
                case 10:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;

                case 11:
                    // Burn a Card.
                    parent.BurnCard();
                    break;

                // A single community card between a burn and a bet gives the turn; cases 14 to 16
                // repeat this pattern for the river.
                case 12:
                    parent.DealCommunity();
                    break;

                case 13:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;

                case 14:
                    // Burn a Card.
                    parent.BurnCard();
                    break;

                case 15:
                    parent.DealCommunity();
                    break;

                case 16:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;

                // OMAHA tells the host to judge hands by its Omaha rules, not the plain HIGH
                // showdown.
                case 17:
                    parent.Showdown(ShowdownType.OMAHA);
                    break;

                // This is the final step. Any later call increments past 18, matches no case and
                // does nothing.
                case 18:
                    parent.HandOver();
                    break;
            }
        }
    }
}
