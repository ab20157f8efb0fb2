/*
 * Runs one hand of a Pai Gow style game as a fixed sequence of steps driven by the parent
 * interface. The constructor registers the wild cards with the parent. Each NextState call
 * advances the step counter and issues one request: an ante, three down cards, a betting round,
 * two more down cards, a second betting round, a choice of two cards for the low hand, a Pai Gow
 * showdown, then hand over.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PokerNight
{
    public class MiniPaiGow : BaseGame
    {
        public MiniPaiGow(GameInterface newParent, params Card[] wilds):base(newParent)
        {
            parent.SetWilds(wilds);
            doneDiscarding = false;
        }

        public override void NextState()
        {
            // The counter is raised before the switch, so the ante at case 0 runs only if
            // currentState was -1 before the call; values past 10 do nothing.
            currentState++;
            switch (currentState)
            {
                case 0:
                    parent.Ante(AnteType.ANTE);
                     break;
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
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 5:
                    parent.Deal(Visibility.DOWN);
                    break;
                case 6:
                    parent.Deal(Visibility.DOWN);
                    break;
                case 7:
                    parent.Bet(BetType.DEALER_LEFT, false);
                    break;
                case 8:
                    parent.PickCard(SelectionType.LOW_HAND, 2, 2);
                    // The flag is set in the same call that asks players to pick their two
                    // low-hand cards.
                    doneDiscarding = true;
                    break;
                case 9:
                    parent.Showdown(ShowdownType.PAI_GOW);
                    break;
                case 10:
                    parent.HandOver();
                    break;
            }
        }
    }
}
