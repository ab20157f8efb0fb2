/*
 * Scripts one hand of Texas Hold'em. Each NextState call advances currentState and tells the
 * parent to post blinds, deal two cards down, then burn and deal the flop, turn and river as
 * community cards. A betting round follows each stage, and the hand ends with a high-hand showdown
 * and reset. Wilds from the constructor go to the parent first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Net;
using Microsoft.Xna.Framework.Storage;

namespace PokerNight
{
    public class TexasHoldem : BaseGame
    {
        public TexasHoldem(GameInterface newParent, params Card[] wilds) : base(newParent)
        {
            parent.SetWilds(wilds);
        }

        public override void NextState()
        {
            // Pre-increment means each call performs the step for the new state value; any value
            // above 16 matches no case.
            switch (++currentState)
            {
                case 0: //ante/blinds
                    parent.Ante(AnteType.BLINDS);
                    break;
                case 1: //deal first card down
                    parent.Deal(Visibility.DOWN);
                    break;
                case 2: //deal second card down
                    parent.Deal(Visibility.DOWN);
                    break;
                case 3: //bet after pre flop
                    // Pre-flop betting starts left of the blinds; every later round uses
                    // DEALER_LEFT.
                    parent.Bet(BetType.BLIND_LEFT, false);
                    break;
                case 4: //burn card
                    parent.BurnCard();
                    break;
                case 5: //flop
                    parent.DealCommunity();
                    break;
                // Steps 5 to 7 make up the flop with three DealCommunity calls.
                case 6:
                    parent.DealCommunity();
                    break;
                case 7:
                    parent.DealCommunity();
                    break;
                case 8: //bet after flop
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                // Burn, turn card and bet for the turn, a pattern repeated in steps 12 to 14 for
                // the river.
                case 9:
                    parent.BurnCard();
                    break;
                case 10:
                    parent.DealCommunity();
                    break;
                case 11:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 12:
                    parent.BurnCard();
                    break;
                case 13:
                    parent.DealCommunity();
                    break;
                case 14: //River and betting
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 15: //showdown
                    parent.Showdown(ShowdownType.HIGH);
                    break;
                case 16: //hand over
                    parent.HandOver();
                    break;
            }
        }
    }
}
