/*
 * Runs one hand as a fixed sequence of steps, with each NextState call advancing currentState and
 * asking the parent to perform exactly one action. The constructor passes any wild cards to the
 * parent.
 */
namespace PokerNight
{
    public class OmahaHiLo : BaseGame
    {
        // Omaha Hi-Lo: 4 hole cards and 5 community cards, with a hi/lo showdown
        // that splits the pot.
        public OmahaHiLo(GameInterface newParent, params Card[] wilds) : base(newParent)
        {
            parent.SetWilds(wilds);
        }

        public override void NextState() {
            // The pre-increment advances before matching, so the ante runs only if currentState is
            // -1 beforehand; past 18, no case matches and calls do nothing.
            switch (++currentState)
            {
                case 0: parent.Ante(AnteType.BLINDS);           break;
                // Cases 1 to 4 call Deal four times, once per hole card.
                case 1: parent.Deal(Visibility.DOWN);           break;
                case 2: parent.Deal(Visibility.DOWN);           break;
                case 3: parent.Deal(Visibility.DOWN);           break;
                case 4: parent.Deal(Visibility.DOWN);           break;
                // Only this first betting round uses BLIND_LEFT; later rounds use DEALER_LEFT.
                case 5: parent.Bet(BetType.BLIND_LEFT, false);  break;
                // A burn precedes each community group: three cards (7 to 9), then one (12), then
                // one (15).
                case 6: parent.BurnCard();                      break;
                case 7: parent.DealCommunity();                 break;
                case 8: parent.DealCommunity();                 break;
                case 9: parent.DealCommunity();                 break;
                case 10: parent.Bet(BetType.DEALER_LEFT, false); break;
                case 11: parent.BurnCard();                     break;
                case 12: parent.DealCommunity();                break;
                case 13: parent.Bet(BetType.DEALER_LEFT, false); break;
                case 14: parent.BurnCard();                     break;
                case 15: parent.DealCommunity();                break;
                case 16: parent.Bet(BetType.DEALER_LEFT, false); break;
                case 17: parent.Showdown(ShowdownType.HI_LO);   break;
                // Step 18 is the last defined step.
                case 18: parent.HandOver();                     break;
            }
        }
    }
}
