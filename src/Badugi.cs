/*
 * Runs one hand of Badugi as a fixed script. Each NextState call advances currentState by one and
 * asks the parent GameInterface to perform that step: blinds, four single down deals, alternating
 * bets and three draws, then a Badugi showdown and the hand reset. Wild cards passed to the
 * constructor are handed to the parent before play.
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
    public class Badugi : BaseGame
    {
        public Badugi(GameInterface newParent, params Card[] wilds) : base(newParent)
        {
            parent.SetWilds(wilds);
            // Starts false and becomes true only in step 10, when the third and last draw is
            // requested.
            doneDiscarding = false;
        }

        public override void NextState()
        {
            // Pre-increment: the state is advanced before dispatch, so each call runs the step
            // numbered by the new value; values past 13 match no case and do nothing.
            switch (++currentState)
            {
                case 0:
                    parent.Ante(AnteType.BLINDS);
                    break;
                case 1: //deal 4 cards down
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
                case 5: //bet
                    // Only this first betting round uses BLIND_LEFT; the three later rounds use
                    // DEALER_LEFT.
                    parent.Bet(BetType.BLIND_LEFT, false);
                    break;
                case 6: //draw cards
                    // The same REPLACE call with 0 and 4 is used for all three draws, in steps 6,
                    // 8 and 10.
                    parent.PickCard(SelectionType.REPLACE, 0, 4);
                    break;
                case 7: //bet
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 8:
                    parent.PickCard(SelectionType.REPLACE, 0, 4);
                    break;
                case 9: //bet
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 10:
                    parent.PickCard(SelectionType.REPLACE, 0, 4);
                    doneDiscarding = true;
                    break;
                case 11: //bet
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 12: //showdown
                    parent.Showdown(ShowdownType.BADUGI);
                    break;
                case 13:
                    //reset for next round
                    parent.HandOver();
                    break;
            }
        }
    }
}
