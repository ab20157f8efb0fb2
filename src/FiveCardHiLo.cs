/*
 * Scripts one hand of five-card Hi-Lo stud. Each NextState call advances currentState and has the
 * parent ante, deal one card down, then deal four cards up with a bet after each. The hand is
 * settled with a Hi-Lo showdown and then ended. Wilds from the constructor are handed to the
 * parent first.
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
    public class FiveCardHiLo : BaseGame
    {
        public FiveCardHiLo(GameInterface newParent, params Card[] wilds) : base(newParent)
        {
            parent.SetWilds(wilds);
        }

        public override void NextState()
        {
            // The state is incremented before the switch, so each call performs the next step;
            // numbers past 11 do nothing.
            switch (++currentState)
            {
                case 0: //ante
                    parent.Ante(AnteType.ANTE);
                    break;
                case 1: //deal down
                    parent.Deal(Visibility.DOWN);
                    break;
                case 2: //deal up
                    parent.Deal(Visibility.UP);
                    break;
                case 3: //bet
                    // Only the first round, after two cards, is ordered by LOW_HAND and passes
                    // true; the three later rounds use HIGH_HAND with false.
                    parent.Bet(BetType.LOW_HAND, true);
                    break;
                case 4: //deal up
                    parent.Deal(Visibility.UP);
                    break;
                case 5: //bet
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case 6: //deal up
                    parent.Deal(Visibility.UP);
                    break;
                case 7: //bet
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case 8: //deal up
                    parent.Deal(Visibility.UP);
                    break;
                case 9: //bet
                    parent.Bet(BetType.HIGH_HAND, false);
                    break;
                case 10: //showdown
                    parent.Showdown(ShowdownType.HI_LO);
                    break;
                case 11: //hand over
                    parent.HandOver();
                    break;
            }
        }
    }
}
