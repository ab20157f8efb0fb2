/*
 * Plays one hand as a fixed script, one parent request per NextState call. The hand runs: blinds,
 * four down cards and a BLIND_LEFT bet. Then come five rounds, each of a burn, one community card
 * and a DEALER_LEFT bet. It ends with a HIGH showdown and HandOver at state 22.
 */
namespace PokerNight
{
	public class Cincinnati : BaseGame
	{
		public Cincinnati(GameInterface newParent, params Card[] wilds)
			: base(newParent)
		{
			parent.SetWilds(wilds);
		}

		public override void NextState()
		{
			switch (++currentState)
			{
				case 0:
					parent.Ante(AnteType.BLINDS);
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
					parent.Deal(Visibility.DOWN);
					break;
				case 5:
					// Only this first round, before any community card, passes BLIND_LEFT; each
					// later round passes DEALER_LEFT.
					parent.Bet(BetType.BLIND_LEFT, false);
					break;
				case 6:
					parent.BurnCard();
					break;
				case 7:
					parent.DealCommunity(); 
					break;
				case 8:
					parent.Bet(BetType.DEALER_LEFT, false);
					break;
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
				case 14:
					parent.Bet(BetType.DEALER_LEFT, false);
					break;
				case 15:
					parent.BurnCard();
					break;
				case 16:
					parent.DealCommunity();
					break;
				case 17:
					parent.Bet(BetType.DEALER_LEFT, false);
					break;
				case 18:
					parent.BurnCard();
					break;
				case 19:
					parent.DealCommunity();
					break;
				case 20:
					parent.Bet(BetType.DEALER_LEFT, false);
					break;
				case 21:
					parent.Showdown(ShowdownType.HIGH);
					break;
				// NextState calls after state 22 fall through the switch without making any
				// request.
				case 22:
					parent.HandOver();
					break;
			}
		}
	}
}
