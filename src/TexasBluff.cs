/*
 * Runs one hand of a hold'em-style game whose hole cards are dealt with BLIND visibility. Each
 * NextState call increments currentState and asks the GameInterface host for one step. The
 * sequence is blinds, two blind deals, and a bet from the blind's left. Then come a burn and three
 * community cards, a burn and one, and a burn and one, each followed by a dealer-left bet. It ends
 * with a HIGH showdown and the hand cleanup. It matches OmahaHoldem's script except for two
 * hole-card deals instead of four, BLIND instead of DOWN, and a HIGH showdown.
 */
namespace PokerNight
{
    //*************************************************************************
    public class TexasBluff : BaseGame
    {
        //*********************************************************************
        public TexasBluff(GameInterface newParent, params Card[] wilds)
            : base(newParent)
        { parent.SetWilds(wilds); }
        //*********************************************************************
        public override void NextState()
        {
            // The counter is pre-incremented, so each call advances it and then runs exactly one
            // case; the first step needs currentState at -1 beforehand.
            switch (++currentState)
            {
                case 0:
                    parent.Ante(AnteType.BLINDS);
                    break;

                // Two BLIND deals replace Omaha's four DOWN deals; how BLIND cards are shown is
                // decided by the host.
                case 1:
                    parent.Deal(Visibility.BLIND);
                    break;

                case 2:
                    parent.Deal(Visibility.BLIND);
                    break;

                case 3:
                    parent.Bet(BetType.BLIND_LEFT, false);
                    break;

                case 4:
                    // Burn a Card.
                    parent.BurnCard();
                    break;

                // Three consecutive community deals with no bet between them form the flop.
                case 5:
                    parent.DealCommunity();
                    break;

                case 6:
                    parent.DealCommunity();
                    break;

                case 7:
                    parent.DealCommunity();
                    break;

                case 8:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;

                case 9:
                    // Burn a Card.
                    parent.BurnCard();
                    break;

                case 10:
                    parent.DealCommunity();
                    break;

                case 11:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;

                case 12:
                    // Burn a Card.
                    parent.BurnCard();
                    break;

                case 13:
                    parent.DealCommunity();
                    break;

                case 14:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;

                case 15:
                    parent.Showdown(ShowdownType.HIGH);
                    break;

                // This is the final step. Any later call moves past 16, matches no case and does
                // nothing.
                case 16:
                    parent.HandOver();
                    break;
            }
        }
    }
}
